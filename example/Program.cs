/*
 * Reads commands from standard input, one per line, and turns them into engine input, frames and
 * printed screen summaries. Main builds the scene and runs one frame, then dispatches on each
 * line's first word. `click` and `key` run a frame straight after, `axis` and `touch` only set
 * input that later frames read, and `wait` advances whole frames. Click finds a method by
 * reflection on the named object's components. Show prints the camera, the ship and every active
 * root or UI object. The loop ends at end of input, on `quit`, or when Application.quitting sets
 * the shared flag.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: builds the scene, runs frames and passes a player's typed actions in, one a
/// line, until the input ends, `quit` or Application.Quit.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Invariant culture keeps the "0.##" output and every parse on a dot decimal, whatever the
        // host's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        bool Quit = false;
        // The handler sets the local flag, so an Application.Quit call made during a frame stops
        // the loop before another line is read.
        Application.quitting += () => Quit = true;
        Scene.Build();
        // This first frame runs Awake and Start for the built scene before any command arrives.
        Engine.Frame();
        string Line;
        while (!Quit && (Line = Console.ReadLine()) != null)
        {
            // A blank line gives an empty array, so FirstOrDefault returns null and no case
            // matches.
            string[] w = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (w.FirstOrDefault())
            {
                case "click":
                    Click(GameObject.Find(w[1]), w[2], w.Skip(3).ToArray());
                    Engine.Frame();
                    break;
                case "key":
                    // Enum.Parse throws for names outside KeyCode. The press counts as down only
                    // during the frame run just after it.
                    Input.Press(Enum.Parse<KeyCode>(w[1]));
                    Engine.Frame();
                    break;
                case "axis":
                    // No frame is run here. The value stays until it is set again.
                    Input.SetAxis(w[1], Number(w[2]));
                    break;
                // This guarded case must come before the plain `touch` case, which would otherwise
                // take `touch up`.
                case "touch" when w[1] == "up":
                    Input.EndTouch();
                    break;
                case "touch":
                    Input.SetTouch(new Vector2(Number(w[1]), Number(w[2])));
                    break;
                case "wait":
                    // Whole frames of 1/60 s are run. For example, `wait 0.5` runs 30 frames.
                    Engine.Wait(Number(w[1]));
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Quit = true;
                    break;
            }
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// What a UI button's On Click does: SetActive, or a public method of one of the object's
    /// components, with its arguments; a coroutine is started on its component.
    /// </summary>
    public static void Click(GameObject o, string Method, params string[] Args)
    {
        // GameObject.SetActive is handled apart because the search below only looks through
        // components.
        if (Method == "SetActive")
        {
            o.SetActive(bool.Parse(Args[0]));
            return;
        }
        foreach (Component c in o.GetComponents<Component>())
        {
            // The first component with a public method of that name and argument count wins.
            // Overloads with the same count are told apart only by GetMethods order.
            MethodInfo m = c.GetType().GetMethods().FirstOrDefault(m => m.Name == Method && m.GetParameters().Length == Args.Length);
            if (m != null)
            {
                // Each word is converted to its parameter's type. For example, "5" becomes an int.
                object[] Values = m.GetParameters().Select((p, i) => Convert.ChangeType(Args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                object Result = m.Invoke(c, Values);
                // A method returning IEnumerator does nothing when invoked, so its iterator has to
                // be started as a coroutine on that component.
                if (Result is IEnumerator Routine)
                {
                    ((MonoBehaviour)c).StartCoroutine(Routine);
                }
                return;
            }
        }
    }

    // What the screen shows
    static void Show()
    {
        GameObject Player = GameManager.instance.Player;
        Camera Cam = Camera.main;
        Console.WriteLine("camera " + Cam.orthographicSize.ToString("0.##") + " at " + Where(Cam.transform));
        Console.WriteLine("ship at " + Where(Player.transform));
        // Nested world objects and inactive ones are skipped, but every active UI object is
        // listed. Each object prints its text, its slider value or only its name.
        var Lines = Engine.Objects.Where(o => o.activeInHierarchy && o != Player && o != Cam.gameObject && (o.transform is RectTransform || o.transform.parent == null)).Select(o =>
            o.GetComponent<Text>() != null ? o.name + ": " + o.GetComponent<Text>().text
            : o.GetComponent<Slider>() != null ? o.name + " = " + o.GetComponent<Slider>().value.ToString("0.##")
            : o.name);
        // Identical lines are merged with a count. For example, three falling enemies print "Enemy
        // x3".
        foreach (var Group in Lines.GroupBy(l => l))
        {
            Console.WriteLine(Group.Key + (Group.Count() > 1 ? " x" + Group.Count() : ""));
        }
    }

    static string Where(Transform t) => "(" + t.position.x.ToString("0.##") + ", " + t.position.y.ToString("0.##") + ")";
}
