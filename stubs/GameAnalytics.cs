// Stand-in for the GameAnalytics analytics service: it sends nothing and prints each event.
using System;

namespace GameAnalyticsSDK
{
    public class GameAnalytics
    {
        public static void NewDesignEvent(string eventName) => Console.WriteLine("Analytics: " + eventName);
    }
}
