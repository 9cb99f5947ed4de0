// Stand-in for Unity's UI: a text and a button that draw nothing.
namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text;
}

public class Button : Behaviour
{
    public bool interactable = true;
}
