// The console host: it does the engine's part for the game's scripts. It builds the scenes (Scenes.cs),
// runs the frame loop, delivers the commands typed on standard input and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// With no argument the run starts at 01.Intro; the exit code is 0 however the run ends.
    /// </summary>
    public static int Main(string[] args)
    {
        Run(args.Length > 0 ? args[0] : "01.Intro", Console.In);
        return 0;
    }

    /// <summary>Starts at the scene and runs each line of input until its end or a quit.</summary>
    public static void Run(string sScene, TextReader input)
    {
        Start(sScene);
        string sLine;
        while (!Engine.bQuit && (sLine = input.ReadLine()) != null) Execute(sLine);
        if (!Engine.bQuit) Engine.Pause(true);
    }

    /// <summary>
    /// Engine state and Singleton.instance are cleared before the scenes are registered, and the 60
    /// frames after the load let the new scene's scripts run before the first command.
    /// </summary>
    public static void Start(string sScene)
    {
        Engine.Reset();
        Singleton.instance = null;
        Scenes.Register();
        SceneManager.LoadScene(sScene);
        Frames(60);
    }

    public static void Frames(int iCount)
    {
        for (int i = 0; i < iCount && !Engine.bQuit; ++i) Engine.Frame();
    }

    /// <summary>Runs one command, then one second of frames.</summary>
    public static void Execute(string sLine)
    {
        // Splits off the first word as the command and keeps the rest whole, so set can take a
        // value that contains spaces.
        string[] a = sLine.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        string sArg = a.Length > 1 ? a[1] : "";
        switch (a[0])
        {
            case "click":
                // Takes the first active object of that name, in draw order, that has a Button.
                Button b = Find<Button>(sArg);
                if (b == null) Console.WriteLine("no button " + sArg);
                else Engine.Call(() => b.onClick.Invoke());
                break;
            case "key":
                if (Enum.TryParse(sArg, out KeyCode k)) Input.Press(k);
                else Console.WriteLine("no key " + sArg);
                break;
            case "drag":
                // Expects four numbers, from x, from y, to x, to y, read with the invariant
                // culture: drag 100 200 300 400 moves from (100, 200) to (300, 400).
                float[] f = sArg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Drag(new Vector3(f[0], f[1]), new Vector3(f[2], f[3]));
                break;
            case "set":
                // The first word is the object's name; everything after it is the value.
                string[] p = sArg.Split(' ', 2);
                Set(p[0], p.Length > 1 ? p[1] : "");
                break;
            case "wait":
                // Seconds become frames at 60 per second: wait 0.5 runs 30 frames, then the usual
                // 60 after the command, 90 in all.
                Frames((int)Math.Round(float.Parse(sArg, CultureInfo.InvariantCulture) * 60f));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + a[0]);
                return;
        }
        // Every known command gets a second of frames, even when its lookup failed; an unknown one
        // returned above and gets none.
        Frames(60);
    }

    /// <summary>Press, a few moves with a frame between each, release: as Unity's event trigger calls the touch area.</summary>
    private static void Drag(Vector3 vFrom, Vector3 vTo)
    {
        // With a null name Find takes the first touch area in draw order.
        DragDropController dd = Find<DragDropController>(null);
        if (dd == null) { Console.WriteLine("no touch area"); return; }
        Input.mousePosition = vFrom;
        Engine.Call(dd.OnPointerDown);
        Engine.Call(dd.OnDragBegin);
        for (int i = 1; i <= 4; ++i)
        {
            Engine.Frame();
            // i / 4 runs 0.25, 0.5, 0.75 and 1, so the last move lands exactly on vTo.
            Input.mousePosition = Vector3.Lerp(vFrom, vTo, i / 4f);
            Engine.Call(dd.OnDrag);
        }
        Engine.Frame();
        Engine.Call(dd.OnPointerUp);
    }

    private static void Set(string sName, string sValue)
    {
        // Text wins over Slider, and Slider over Dropdown, when one object has more than one; a
        // missing object falls through to the last branch.
        GameObject go = Walk().Select(w => w.Item1).FirstOrDefault(o => o.name == sName);
        if (go?.GetComponent<Text>() != null) go.GetComponent<Text>().text = sValue;
        else if (go?.GetComponent<Slider>() != null) Engine.Call(() => go.GetComponent<Slider>().value = float.Parse(sValue, CultureInfo.InvariantCulture));
        else if (go?.GetComponent<Dropdown>() != null) Engine.Call(() => go.GetComponent<Dropdown>().value = int.Parse(sValue));
        else Console.WriteLine("no field " + sName);
    }

    /// <summary>Every active object in draw order, with its depth.</summary>
    private static IEnumerable<(GameObject, int)> Walk()
    {
        // Reversing the roots and pushing children last to first makes the stack pop in hierarchy
        // order, depth first: A with children B and C yields A at depth 0, then B and its subtree,
        // then C at 1.
        Stack<(Transform, int)> S = new Stack<(Transform, int)>(SceneManager.GetActiveScene().GetRootGameObjects().Reverse().Select(go => (go.transform, 0)));
        while (S.Count > 0)
        {
            (Transform t, int iDepth) = S.Pop();
            // An inactive object is skipped with its whole subtree, since its children are never
            // pushed.
            if (!t.gameObject.activeSelf) continue;
            yield return (t.gameObject, iDepth);
            for (int i = t.childCount - 1; i >= 0; --i) S.Push((t.GetChild(i), iDepth + 1));
        }
    }

    private static T Find<T>(string sName) where T : Component =>
        Walk().Select(w => w.Item1).Where(go => sName == null || go.name == sName).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    private static void Show()
    {
        Console.WriteLine("[screen] " + SceneManager.GetActiveScene().name);
        foreach ((GameObject go, int iDepth) in Walk())
        {
            string s = new string(' ', 2 * iDepth) + go.name;
            Text txt = go.GetComponent<Text>();
            Image img = go.GetComponent<Image>();
            // Line breaks are escaped so each object stays on one output line.
            if (txt != null) s += " \"" + txt.text.Replace("\n", "\\n") + "\"";
            if (img?.sprite != null) s += " sprite=" + img.sprite.name + " size=" + go.GetComponent<RectTransform>().sizeDelta.x + "x" + go.GetComponent<RectTransform>().sizeDelta.y;
            // Colour is printed only when it isn't white; alpha is left out of the test but
            // written in the hex.
            if (img != null && (img.color.r != 1f || img.color.g != 1f || img.color.b != 1f)) s += " color=" + Hex(img.color);
            if (go.GetComponent<Animator>()?.runtimeAnimatorController != null) s += " controller=" + go.GetComponent<Animator>().runtimeAnimatorController.name;
            if (go.GetComponent<Slider>() != null) s += " value=" + go.GetComponent<Slider>().value.ToString(CultureInfo.InvariantCulture);
            if (go.GetComponent<Dropdown>() != null) s += " value=" + go.GetComponent<Dropdown>().value;
            if (go.GetComponent<BoxCollider2D>() != null) s += " at (" + go.transform.position.x + ", " + go.transform.position.y + ")";
            Console.WriteLine(s);
        }
    }

    /// <summary>
    /// Each channel is scaled to 0..255, rounded and written as two hex digits: (1, 0.5, 0, 1)
    /// gives 127.5 for green, rounded to even as 128, so #FF8000FF.
    /// </summary>
    public static string Hex(Color c) =>
        "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(f => ((int)Math.Round(f * 255f)).ToString("X2")));
}
