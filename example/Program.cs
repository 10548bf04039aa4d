// The start: loads the boot level (or the level named as argument) and plays commands from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HorrorGame");
        Directory.CreateDirectory(data);
        Host.PersistentDataPath = data;
        if (args.Contains("--android"))
        {
            Host.Platform = RuntimePlatform.Android;
        }
        Levels.Register();

        string level = args.FirstOrDefault(a => !a.StartsWith("--"));
        if (level != null && !Levels.Names.Contains(level))
        {
            Console.WriteLine("unknown level: " + level + " (levels: " + string.Join(", ", Levels.Names) + ")");
            return;
        }
        Start(level);

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            try
            {
                if (!Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }
        PlayerPrefs.Save();
    }

    // Loads the boot level, or the named one as the editor plays an open level: then the
    // SoundManager of !FirstLoadScene comes first.
    public static void Start(string level)
    {
        if (level == null)
        {
            Application.LoadLevel(Levels.Boot);
        }
        else
        {
            Levels.SoundManager();
            Host.Frame();
            Application.LoadLevel(level);
        }
        // The level is built at the end of this frame; its scripts start in the next.
        Host.Frame();
        Host.Frame();
    }

    // One command; false ends the run.
    static bool Run(string[] w)
    {
        string cmd = w[0];
        int n = w.Length;
        if (cmd == "quit")
        {
            return false;
        }
        if (cmd == "wait" && n == 2)
        {
            Wait(Number(w[1]));
            return true;
        }
        KeyCode key;
        if (cmd == "key" && n == 2 && Enum.TryParse(w[1], true, out key))
        {
            Host.PressKey(key);
            Host.Frame();
            return true;
        }
        if (cmd == "tap" && n == 3)
        {
            Host.Tap(new Vector2(Number(w[1]), Number(w[2])));
            Frames(3);
            return true;
        }
        if ((cmd == "click" && n == 2) || (cmd == "drag" && n == 5) || (cmd == "send" && n >= 3) || (cmd == "show" && n == 2))
        {
            GameObject go = Find(w[1]);
            if (go == null)
            {
                Console.WriteLine("unknown object: " + w[1]);
                return true;
            }
            if (cmd == "show")
            {
                Show(go);
            }
            else if (cmd == "send")
            {
                Send(go, w[2], n > 3 ? string.Join(" ", w.Skip(3)) : null);
            }
            else
            {
                var item = go.GetComponent<tk2dUIItem>();
                if (item == null)
                {
                    Console.WriteLine("no tk2dUIItem on " + w[1]);
                }
                else if (cmd == "click")
                {
                    item.SimulateClick();
                    Host.Frame();
                }
                else
                {
                    Drag(item, new Vector2(Number(w[2]), Number(w[3])), Number(w[4]));
                }
            }
            return true;
        }
        Console.WriteLine("unknown command: " + string.Join(" ", w));
        return true;
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // Host.Run's frames, paced at 60 a second as a player sees them, so that real requests (WWW) can
    // answer while the game waits.
    static void Wait(float seconds)
    {
        var clock = Stopwatch.StartNew();
        int frames = (int)Math.Round(seconds * 60);
        for (int i = 1; i <= frames && !Host.QuitRequested; i++)
        {
            Host.Frame();
            long ahead = i * 1000L / 60 - clock.ElapsedMilliseconds;
            if (ahead > 0)
            {
                Thread.Sleep((int)ahead);
            }
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
        }
    }

    // A name or an A/B path; a root of that name wins over other objects, "#N" is the N-th child.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        var all = Object.FindObjectsOfType(typeof(Transform)) as Transform[];
        Transform t = all.Where(x => x.name == parts[0]).OrderBy(x => x.parent == null ? 0 : 1).FirstOrDefault();
        for (int i = 1; t != null && i < parts.Length; i++)
        {
            if (parts[i].StartsWith("#"))
            {
                int index = int.Parse(parts[i].Substring(1));
                t = index < t.childCount ? t.GetChild(index) : null;
            }
            else
            {
                t = t.Find(parts[i]);
            }
        }
        return t == null ? null : t.gameObject;
    }

    // A finger pressed on the item, moved to the screen point over that time, then lifted.
    static void Drag(tk2dUIItem item, Vector2 to, float seconds)
    {
        Camera cam = tk2dUIManager.Instance.GetUICameraForControl(item.gameObject);
        Vector3 p = cam.WorldToScreenPoint(item.transform.position);
        var from = new Vector2(p.x, p.y);
        item.SimulatePress(from);
        Host.Frame();
        int frames = Math.Max(1, (int)(seconds * 60));
        for (int i = 1; i <= frames; i++)
        {
            float k = (float)i / frames;
            item.SimulateDrag(new Vector2(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k));
            Host.Frame();
        }
        item.SimulateRelease();
        Host.Frame();
    }

    // What an FSM action or an animation event does: a method of one of the object's components.
    static void Send(GameObject go, string method, string arg)
    {
        int count = arg == null ? 0 : 1;
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m == null)
            {
                continue;
            }
            object[] values = count == 0 ? new object[0] : new[] { Arg(arg, m.GetParameters()[0].ParameterType) };
            object result = m.Invoke(c, values);
            if (m.ReturnType != typeof(void))
            {
                Console.WriteLine("-> " + (result ?? "null"));
            }
            Host.Frame();
            return;
        }
        Console.WriteLine("no method " + method + "(" + (count == 0 ? "" : "arg") + ") on " + go.name);
    }

    static object Arg(string s, Type type)
    {
        if (type == typeof(GameObject))
        {
            GameObject go = Find(s);
            if (go == null)
            {
                Console.WriteLine("unknown object: " + s + " (passed as null)");
            }
            return go;
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, s, true);
        }
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + V(go.transform.position) + ", rotation " + V(go.transform.eulerAngles));
        int empty = 0;
        foreach (var text in go.GetComponentsInChildren<tk2dTextMesh>(true))
        {
            if (text.text.Length == 0)
            {
                empty++;
                continue;
            }
            Console.WriteLine("  " + Rel(text.transform, go) + Off(text.gameObject) + " text \"" + text.text + "\" colour " + C(text.color));
        }
        if (empty > 0)
        {
            Console.WriteLine("  and " + empty + " empty text(s)");
        }
        foreach (var sprite in go.GetComponentsInChildren<tk2dSprite>(true))
        {
            Console.WriteLine("  " + Rel(sprite.transform, go) + Off(sprite.gameObject) + " sprite " + sprite.spriteName + " colour " + C(sprite.color));
        }
        foreach (var source in go.GetComponentsInChildren<AudioSource>(true))
        {
            Console.WriteLine("  " + Rel(source.transform, go) + Off(source.gameObject) + " sound " + (source.clip == null ? "-" : source.clip.name)
                + (source.isPlaying ? " playing" : " stopped") + " volume " + source.volume.ToString("0.##", CultureInfo.InvariantCulture));
        }
        foreach (var box in go.GetComponentsInChildren<BoxCollider>(true))
        {
            Console.WriteLine("  " + Rel(box.transform, go) + " collider " + (box.enabled ? "on" : "off") + (box.GetComponent<Rigidbody>() != null ? ", rigidbody kinematic " + box.GetComponent<Rigidbody>().isKinematic : ""));
        }
        var light = go.GetComponent<Light>();
        if (light != null)
        {
            Console.WriteLine("  light intensity " + light.intensity.ToString("0.##", CultureInfo.InvariantCulture));
        }
        var particles = go.GetComponent<ParticleSystem>();
        if (particles != null)
        {
            Console.WriteLine("  particles playing " + particles.isPlaying);
        }
    }

    // The path below root; a child whose name its siblings share is named by its index ("#3").
    static string Rel(Transform t, GameObject root)
    {
        if (t == root.transform)
        {
            return ".";
        }
        int index = 0, same = 0;
        for (int i = 0; i < t.parent.childCount; i++)
        {
            if (t.parent.GetChild(i) == t)
            {
                index = i;
            }
            if (t.parent.GetChild(i).name == t.name)
            {
                same++;
            }
        }
        string name = same > 1 ? "#" + index : t.name;
        return t.parent == root.transform ? name : Rel(t.parent, root) + "/" + name;
    }

    static string Off(GameObject go)
    {
        return go.activeInHierarchy ? "" : " (inactive)";
    }

    static string V(Vector3 v)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
    }

    static string C(Color c)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", c.r, c.g, c.b, c.a);
    }
}
