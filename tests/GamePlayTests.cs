/*
 * Starts level 1 from the menu and checks, on game time, the opening cutscene's dive, fades and
 * hand-over, and the fish label's text, screen point and hiding.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
    /// <summary>
    /// The frame that runs after l_Next loads Game Play and runs its Awake and Start, so each test
    /// begins at the start of the cutscene.
    /// </summary>
    public GamePlayTests() => Do("LoadLevel 1", "l_Next");

    static float Alpha => LevelManager.instance.fadeOverlay.alpha;

    [Fact]
    public void OpeningCutsceneDivesFadesAndHandsOverToThePlayer()
    {
        var diver = GameObject.Find("Scuba Diver");
        var body = diver.GetComponent<Rigidbody>();
        var animator = diver.GetComponent<Animator>().bools;
        Do("wait 2");
        Assert.Equal("True (0, -4.2, 5.6)", animator["Dive"] + " " + body.velocity);
        Do("wait 1.35");
        Assert.Equal("False+", body.useGravity + Shown("Scuba Path"));
        Do("wait 0.7");
        Assert.Equal("False++-+", diver.GetComponent<Collider>().enabled + Shown("Water Effect", "Underwater Environment", "Cutscene Camera 1", "Cutscene Camera 2"));
        Assert.Equal(1 - 0.7f / 14, Alpha, 3);
        // The 1 s fade to black takes over from the 14 s one, which is still running.
        Do("wait 4.5");
        // By now the 1 s fade-in has run for 0.5 s. It started from the alpha the 14 s fade-out
        // had reached after 4.7 s, so the alpha sits halfway between that value and 1.
        Assert.Equal((1 - 4.7f / 14 + 1) / 2, Alpha, 3);
        Do("wait 0.5");
        Assert.Equal(1, Alpha, 3);
        Assert.Equal("(0, -10, 0) True False", $"{GameObject.Find("Player").transform.position} {LevelManager.instance.timerFlag} {animator["Dive"]}");
        Assert.Equal("+--", Shown("Game Controls", "Scuba Diver", "Cutscene Camera 2"));
        Do("wait 5");
        Assert.Equal(0, Alpha);
    }

    [Fact]
    public void FishLabelShowsTheFishNameAtItsScreenPointAndFollowsIt()
    {
        Do("SetTarget Grouper");
        var label = GameObject.Find("Fish Label");
        var grouper = GameObject.Find("Grouper").transform;
        Assert.Equal("Giant Grouper", label.GetComponent<Text>().text);
        grouper.position = new Vector3(2, 1, 12);
        // A bare frame, with no command, lets the label's script follow the moved fish.
        PlayerLoop.Frame();
        Assert.Equal(Camera.main.WorldToScreenPoint(grouper.position), label.transform.position);
        Do("SetTarget Snapper");
        Assert.Equal("Red Snapper", label.GetComponent<Text>().text);
        Assert.Equal(Camera.main.WorldToScreenPoint(GameObject.Find("Snapper").transform.position), label.transform.position);
    }

    [Fact]
    public void FishLabelHidesThreeSecondsAfterTheCallOrAtOnceWhenItsFishIsCaught()
    {
        Do("SetTarget Grouper", "wait 2.9");
        Assert.Equal("+", Shown("Fish Label"));
        Do("wait 0.1");
        Assert.Equal("-", Shown("Fish Label"));
        Do("SetTarget Snapper", "destroy Snapper");
        Assert.Equal("-", Shown("Fish Label"));
    }
}
