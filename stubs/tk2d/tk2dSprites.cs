// Stand-in for 2D Toolkit (tk2d): text mesh, sprite and the platform setting.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
    string _text = "";
    public Color color = Color.white;

    public string text
    {
        get { return _text; }
        set { _text = value ?? ""; Commit(); }
    }

    // Bounds stand for the drawn text: 0.1 units per character wide, 0.2 per line high, centred.
    public void Commit()
    {
        float w = 0;
        string[] lines = _text.Split('\n');
        foreach (string l in lines) w = Mathf.Max(w, 0.1f * l.Length);
        float h = _text.Length == 0 ? 0 : 0.2f * lines.Length;
        GetComponent<Renderer>().bounds = new Bounds(transform.position, new Vector3(w, h, 0));
    }

    // Keeps the bounds on the transform after it moves.
    void LateUpdate() { Commit(); }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName { get; private set; }

    public void SetSprite(string name) { spriteName = name; }
}

public static class tk2dSystem
{
    public static string CurrentPlatform = "1x";
}
