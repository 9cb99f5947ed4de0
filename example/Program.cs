// The start: does Unity's part. It loads "Main Menu", runs the player loop and turns each typed
// command into a button click, a key press, a wait or a destroy, then prints the scene.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("Main Menu");
        PlayerLoop.Frame();
        Show();
        for (string line; !Application.isQuitting && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Do(line.Trim());
            Show();
        }
    }

    // Runs one typed command, then a frame (or, for wait, as many as that time takes).
    public static void Do(string command)
    {
        string[] words = command.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : null;
        if (words[0] == "wait")
        {
            PlayerLoop.Wait(float.Parse(arg, CultureInfo.InvariantCulture));
            return;
        }
        if (words[0] == "Escape") Input.held.Add(KeyCode.Escape);
        else if (words[0] == "destroy") UnityEngine.Object.Destroy(GameObject.Find(arg));
        else Click(words[0], arg);
        PlayerLoop.Frame();
        Input.held.Clear();
    }

    // Calls the public method of a script in the scene, as a Button's OnClick does.
    static void Click(string name, string arg)
    {
        foreach (var b in MonoBehaviour.all.ToArray())
        {
            var method = b ? b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
            if (method == null) continue;
            method.Invoke(b, method.GetParameters().Select(p => p.ParameterType == typeof(Transform)
                ? GameObject.Find(arg).transform
                : Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            return;
        }
        Console.WriteLine("No button calls " + name);
    }

    // Prints the active objects as a player would see them.
    static void Show()
    {
        foreach (var g in GameObject.all.Where(g => g.activeInHierarchy)) Console.WriteLine(Shows(g));
    }

    static string Shows(GameObject g)
    {
        string s = g.name;
        if (g.GetComponent<Text>() is Text t) s += ": " + t.text;
        if (g.GetComponent<Button>() is Button button) s += button.interactable ? " [open]" : " [locked]";
        if (g.transform.localScale.x != 1) s += " bar " + g.transform.localScale.x;
        if (g.GetComponent<CanvasGroup>() is CanvasGroup c) s += " alpha " + c.alpha.ToString("0.00");
        if (!Equals(g.transform.position, new Vector3())) s += " at " + g.transform.position;
        if (g.GetComponent<Rigidbody>() is Rigidbody r) s += ", velocity " + r.velocity + (r.useGravity ? "" : ", no gravity");
        return s;
    }
}
