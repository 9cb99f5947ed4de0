/*
 * Tags a fish object with the name its on-screen label shows.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public string fishName;
}
