// Stand-in for Unity's scene loading: a scene is a builder that the start registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The start registers each scene's builder here under its name.
    public static Dictionary<string, Action> scenes = new();
    static string next;

    // As in Unity, the scene loads at the start of the next frame.
    public static void LoadScene(string name) => next = name;

    internal static void LoadPending()
    {
        if (next == null) return;
        foreach (var g in GameObject.all.ToArray())
            if (!g.kept && g.transform.parent == null) Object.Destroy(g);
        string name = next;
        next = null;
        scenes[name]();
    }
}
