// The host: does Unity's part. It registers the three scene builders, loads scene 0, runs the
// frame loop at a fixed step and takes a player's input as commands, one a line.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame is 0.02 seconds, so 50 frames a second.
    /// </summary>
    public const float Step = 0.02f;
    // Real time: sleep to keep pace, as Unity does. Tests may step without sleeping.
    public static bool RealTime = true;

    /// <summary>
    /// Engine.Reset comes first. The save folder is set and created before any scene loads, so Save
    /// finds it; CreateDirectory does nothing if the folder already exists.
    /// </summary>
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = saveFolder;
        Directory.CreateDirectory(saveFolder);
        // Builder index matches build index: 0 is the city, 1 the battle, 2 the tutorial.
        SceneManager.builders[0] = Scene0.Build;
        SceneManager.builders[1] = Scene1.Build;
        SceneManager.builders[2] = Scene2.Build;
        SceneManager.LoadNow(0);
    }

    public static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Always at least one frame: 0.5 s runs 25 frames, and 0.001 s still runs 1.
        int frames = Math.Max(1, (int)Math.Round(seconds / Step));
        for (int i = 1; i <= frames; i++)
        {
            Engine.Step(Step);
            if (RealTime)
            {
                // Frame i should end i × 20 ms after the start. At i = 10 with 150 ms gone, it
                // sleeps 50 ms. A late frame does not sleep, and no frame is skipped.
                int ahead = (int)(i * Step * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                    Thread.Sleep(ahead);
            }
        }
    }

    // NAME#N: the Nth active object of that name (from 1), e.g. the hand's second card "Card(Clone)#2".
    public static GameObject Find(string name)
    {
        // Only a '#' after the first character, followed by a number, selects by count:
        // "Card(Clone)#2" takes the second match. Otherwise the whole string goes to
        // GameObject.Find. A count of 0 or past the end finds nothing and throws.
        int n = name.LastIndexOf('#');
        GameObject g = n > 0 && int.TryParse(name.Substring(n + 1), out int i)
            ? UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(o => o.name == name.Substring(0, n)).ElementAtOrDefault(i - 1)
            : GameObject.Find(name);
        return g ?? throw new ArgumentException("no active object named " + name);
    }

    // A point on the screen: UI objects sit in screen pixels, world objects go through the camera.
    public static Vector2 ScreenPoint(GameObject g) =>
        g.GetComponentInParent<Canvas>() != null ? (Vector2)g.transform.position : (Vector2)Camera.main.WorldToScreenPoint(g.transform.position);

    public static void Execute(string line)
    {
        // Splits into at most three parts, so "type" keeps the spaces in its text. Lines starting
        // with '#' are comments.
        string[] p = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0 || p[0].StartsWith("#"))
            return;
        // Invariant culture, so "0.5" parses the same on any locale.
        float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
        switch (p[0])
        {
            case "wait":
                Wait(F(1));
                break;
            case "key":
                // Key names are case-insensitive. The key is held for the given seconds, then
                // released with one more frame.
                KeyCode key = Enum.Parse<KeyCode>(p[1], true);
                Input.SetKey(key, true);
                Wait(F(2));
                Input.SetKey(key, false);
                Wait(Step);
                break;
            case "click":
                Button b = Find(p[1]).GetComponent<Button>() ?? throw new ArgumentException(p[1] + " is no button");
                // A hidden or disabled button is found but not clicked; one frame passes either
                // way.
                if (b.isActiveAndEnabled)
                    b.OnPointerClick(new PointerEventData());
                Wait(Step);
                break;
            case "type":
                // Sets the text directly without raising any event; a missing text clears it.
                Find(p[1]).GetComponent<Text>().text = p.Length > 2 ? p[2] : "";
                break;
            case "press":
                Press(Find(p[1]), F(2));
                break;
            case "drag":
                Drag(Find(p[1]), p[2]);
                break;
            case "screen":
                Screen();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    public static void Press(GameObject g, float seconds)
    {
        // Down and up share one event at the object's screen point.
        PointerEventData e = new PointerEventData { position = ScreenPoint(g), pressPosition = ScreenPoint(g) };
        ExecuteEvents.Execute<IPointerDownHandler>(g, h => h.OnPointerDown(e));
        Wait(seconds);
        ExecuteEvents.Execute<IPointerUpHandler>(g, h => h.OnPointerUp(e));
        Wait(Step);
    }

    // Drags a UI object onto the screen point of the object named target, in ten moves.
    public static void Drag(GameObject g, string target)
    {
        Vector2 from = ScreenPoint(g), to = ScreenPoint(Find(target));
        PointerEventData e = new PointerEventData { position = from, pressPosition = from, pointerDrag = g };
        ExecuteEvents.Execute<IPointerDownHandler>(g, h => h.OnPointerDown(e));
        ExecuteEvents.Execute<IBeginDragHandler>(g, h => h.OnBeginDrag(e));
        for (int i = 1; i <= 10; i++)
        {
            // Each of the ten moves covers a tenth of the way: from (0,0) to (100,0) the positions
            // are 10, 20, … 100, each with delta 10.
            Vector2 next = from + (to - from) * (i / 10f);
            e.delta = next - e.position;
            e.position = next;
            ExecuteEvents.Execute<IDragHandler>(g, h => h.OnDrag(e));
            Wait(Step);
        }
        // A 0.1 s pause at the target before the drag ends.
        Wait(0.1f);
        ExecuteEvents.Execute<IEndDragHandler>(g, h => h.OnEndDrag(e));
        ExecuteEvents.Execute<IPointerUpHandler>(g, h => h.OnPointerUp(e));
        Wait(Step);
    }

    public static void Screen()
    {
        // Prints the scene index, each non-empty Text with line breaks shown as " / ", and the
        // player's position.
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (!string.IsNullOrEmpty(t.text))
                Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
            Console.WriteLine("player at " + player.transform.position);
    }
}

public static class Program
{
    // dotnet run --project example [save folder]: commands on standard input, one a line.
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Host.Start(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "save"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is echoed with "> " before it runs.
            Console.WriteLine("> " + line);
            try
            {
                Host.Execute(line);
            }
            catch (ArgumentException e)
            {
                // Only ArgumentException is caught, which covers unknown objects, non-buttons and
                // bad key names; the loop then goes on to the next line.
                Console.WriteLine(e.Message);
            }
        }
    }
}
