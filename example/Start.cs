/*
 * Drives the game without a player. Boot resets the game's static fields, the log hook, the prefs
 * file, the Play Games sign-in state and the network proxy, then loads the first scene and runs
 * one frame. Command splits a typed line into words, finds objects by name or path across the
 * whole hierarchy, and turns the words into engine calls: frames, key presses, mouse moves and
 * direct calls to event-system handlers. Both clear the shared output buffer first, so each
 * returns only the lines emitted since it began; log messages reach that buffer through OnLog. A
 * loopback TCP responder, started once on a background thread, answers the game's web requests.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The Unity player's part: boots the game at a scene, runs frames and hands typed commands (taps,
// keys, pointer events, messages) to the scripts. Every line printed goes to Print and into the
// text Command returns.
public static class Start
{
    /// <summary>
    /// Optional echo of each emitted line; when null, lines only go into the returned text.
    /// </summary>
    public static Action<string> Print;
    /// <summary>
    /// Set only by the quit command, after the preferences are saved; Boot clears it.
    /// </summary>
    public static bool Quit;
    static StringBuilder output = new StringBuilder();
    static TcpListener responder;
    /// <summary>
    /// responderPort is the listening responder; closedPort was free when probed and is left with
    /// no listener.
    /// </summary>
    static int responderPort, closedPort;

    const string Help =
        "scene NAME            load a scene\n" +
        "frames N              run N frames\n" +
        "wait SECONDS          run frames until that much time has passed\n" +
        "key KEY [KEY...]      press keys (KeyCode names: Space, A, Escape, Alpha1, F2...) for one frame\n" +
        "click NAME            tap a UI button or flip a toggle\n" +
        "tap NAME              press and release the mouse over an object\n" +
        "hold NAME SECONDS     press the mouse over an object, hold, release\n" +
        "press NAME            pointer down on an object\n" +
        "release NAME          pointer up on an object\n" +
        "drag NAME DX DY       press, drag by DX DY screen pixels, release\n" +
        "send NAME METHOD [ARG] SendMessage to an object\n" +
        "show NAME             active state, position, texts, sprites, colours of it and its children\n" +
        "help                  this list\n" +
        "quit                  save the preferences and stop\n" +
        "NAME: an object's name, a path a/b, or \"a name with spaces\"";

    // Returns what the first frame printed.
    public static string Boot(bool offline, bool signedIn, string prefsFile, string firstScene = "SplashScreen")
    {
        EngineHost.Reset();
        output.Clear();
        // Statics go back to their recorded values before the first scene loads, so no script
        // starts from a previous run's state.
        ResetGameStatics();
        Quit = false;
        // Removing before adding keeps exactly one subscription however many times Boot runs.
        Application.logMessageReceived -= OnLog;
        Application.logMessageReceived += OnLog;
        // The responder starts only on the first Boot; later calls return at once and reuse the
        // same ports.
        StartResponder();
        // The prefs path is set before any scene runs, so every read and the quit command's Save
        // use this file.
        PlayerPrefs.FilePath = prefsFile;
        PlayGamesPlatform.HostReset(true);   // a new run is signed out; the cloud keeps its saves
        PlayGamesPlatform.HostSignInAccepted = signedIn;
        // Offline runs point the proxy at closedPort, where nothing listens, so requests through
        // it fail; online runs reach the responder.
        WWW.Proxy = "http://127.0.0.1:" + (offline ? closedPort : responderPort);
        // Registration comes before the first LoadScene by name.
        Registry.RegisterAll();
        SceneManager.LoadScene(firstScene);
        EngineHost.Frame();
        return output.ToString();
    }

    public static string Command(string line)
    {
        // Clearing first makes the return value hold only this command's lines.
        output.Clear();
        try
        {
            Run(Split(line));
        }
        catch (Exception e)
        {
            // A failing command becomes one line: "frames x", for example, gives "error:
            // FormatException: " followed by the message.
            Emit("error: " + e.GetType().Name + ": " + e.Message);
        }
        return output.ToString();
    }

    static void Emit(string s)
    {
        output.AppendLine(s);
        if (Print != null) Print(s);
    }

    static void OnLog(string condition, string stackTrace, LogType type)
    {
        // Plain logs pass through unchanged; warnings, errors and exceptions get a location
        // appended.
        if (type == LogType.Log) { Emit(condition); return; }
        // Errors show where they happened: the first line of the stack trace.
        string at = (stackTrace ?? "").Trim().Split('\n')[0].Trim();
        int slash = at.LastIndexOf('/');
        // Take a trace line like "at Foo.Bar () [0x0] in /src/Foo.cs:12". The part from " in "
        // onward is replaced by the file name after the last slash, giving "at Foo.Bar () [0x0]
        // (Foo.cs:12)". An empty trace adds nothing.
        if (slash >= 0 && at.Contains(" in ")) at = at.Substring(0, at.IndexOf(" in ")) + " (" + at.Substring(slash + 1) + ")";
        Emit(type + ": " + condition + (at.Length > 0 ? " " + at : ""));
    }

    static void Run(List<string> t)
    {
        if (t.Count == 0) return;
        // Only the command word is case-insensitive; names and arguments keep their case.
        string c = t[0].ToLowerInvariant();
        // These commands need no object. The switch below handles those that look one up, and
        // anything matching neither falls through to the unknown-command line.
        switch (c)
        {
            case "help": Emit(Help); return;
            case "quit":
                PlayerPrefs.Save();
                Quit = true;
                return;
            case "scene":
                // The scene name is every word after "scene", joined with single spaces.
                SceneManager.LoadScene(Rest(t, 1, 0));
                EngineHost.Frame();
                return;
            case "frames": EngineHost.Frames(int.Parse(Arg(t, 1))); return;
            case "wait": EngineHost.Wait(Num(Arg(t, 1))); return;
            case "key":
                if (t.Count < 2) throw new ArgumentException("key KEY");
                // All keys are pressed before one shared frame, so they count as pressed together.
                for (int i = 1; i < t.Count; i++) EngineHost.PressKey(Key(t[i]));
                EngineHost.Frame();
                return;
        }
        GameObject g;
        switch (c)
        {
            case "click":
                g = Find(Rest(t, 1, 0), true);
                Button b = g.GetComponent<Button>();
                Toggle tg = g.GetComponent<Toggle>();
                if (b != null)
                {
                    // A disabled or non-interactable button is reported and no frame runs.
                    if (!b.interactable || !b.enabled) { Emit(g.name + " is not interactable"); return; }
                    b.onClick.Invoke();
                }
                else if (tg != null) tg.isOn = !tg.isOn;
                else { Emit(g.name + " is neither a button nor a toggle"); return; }
                EngineHost.Frame();
                return;
            case "tap":
            case "hold":
                // For hold the last word is the seconds, so "hold Stage 1 2.5" holds "Stage 1" for
                // 2.5 seconds.
                g = Find(Rest(t, 1, c == "hold" ? 1 : 0), true);
                // The mouse moves over the object a frame before it goes down, and it stays down
                // for a frame before release. Scripts that poll the mouse therefore see the
                // position, the press and the release in separate frames.
                EngineHost.SetMouse(ScreenPoint(g));
                EngineHost.Frame();
                EngineHost.SetMouseButton(0, true);
                EngineHost.Frame();
                if (c == "hold") EngineHost.Wait(Num(t[t.Count - 1]));
                EngineHost.SetMouseButton(0, false);
                EngineHost.Frame();
                return;
            case "press":
                g = Find(Rest(t, 1, 0), true);
                Pointer(g, true, Vector2.zero);
                EngineHost.Frame();
                return;
            case "release":
                g = Find(Rest(t, 1, 0), true);
                Pointer(g, false, Vector2.zero);
                EngineHost.Frame();
                return;
            case "drag":
                // The last two words are the offsets: "drag Stage 1 0 -300" drags "Stage 1" by (0,
                // -300).
                g = Find(Rest(t, 1, 2), true);
                Drag(g, new Vector2(Num(t[t.Count - 2]), Num(t[t.Count - 1])));
                return;
            case "send":
                // The object name here is one word, so a name with spaces needs quotes; everything
                // after the method is joined into one argument.
                g = Find(Arg(t, 1), false);
                string method = Arg(t, 2);
                if (t.Count > 3) g.SendMessage(method, Value(Rest(t, 3, 0)));
                else g.SendMessage(method);
                EngineHost.Frame();
                return;
            case "show":
                // show also accepts an inactive object and marks it as inactive.
                g = Find(Rest(t, 1, 0), false);
                Show(g.transform, "");
                return;
        }
        Emit("unknown command: " + t[0] + " (help lists the commands)");
    }

    // Words, with "double quotes" keeping spaces in one word.
    static List<string> Split(string line)
    {
        List<string> t = new List<string>();
        StringBuilder w = null;
        bool quoted = false;
        foreach (char ch in line ?? "")
        {
            // A quote toggles quoting and starts a word, so "" gives an empty word, and whitespace
            // inside quotes is kept: click "Stage 1" splits into click and Stage 1.
            if (ch == '"') { quoted = !quoted; w = w ?? new StringBuilder(); continue; }
            if (char.IsWhiteSpace(ch) && !quoted)
            {
                if (w != null) { t.Add(w.ToString()); w = null; }
                continue;
            }
            (w = w ?? new StringBuilder()).Append(ch);
        }
        // The last word has no trailing space to end it, so it is added here; an unclosed quote
        // runs to the end of the line.
        if (w != null) t.Add(w.ToString());
        return t;
    }

    static string Arg(List<string> t, int i)
    {
        if (i >= t.Count) throw new ArgumentException("missing argument (help lists the commands)");
        return t[i];
    }

    // The words from 'from', leaving 'tail' words at the end: a name may hold spaces.
    static string Rest(List<string> t, int from, int tail)
    {
        // With ["hold", "Stage", "1", "2"], from 1 and tail 1, two words are joined into "Stage
        // 1". If no word is left for the name, it throws.
        if (t.Count - tail <= from) throw new ArgumentException("missing argument (help lists the commands)");
        return string.Join(" ", t.GetRange(from, t.Count - tail - from));
    }

    static float Num(string s)
    {
        // Invariant culture makes "0.5" parse the same under any machine locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static object Value(string s)
    {
        int i;
        float f;
        // Integers are tried first: "3" becomes an int, "3.5" a float and "abc" stays a string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }

    static KeyCode Key(string s)
    {
        KeyCode k;
        // A lone digit means the top-row key, so "1" becomes Alpha1. Other names parse
        // case-insensitively, so "space" works.
        if (s.Length == 1 && char.IsDigit(s[0])) s = "Alpha" + s;
        if (!Enum.TryParse(s, true, out k)) throw new ArgumentException("no key " + s);
        return k;
    }

    // Every object of the scene and the kept ones, inactive ones included.
    static List<GameObject> All()
    {
        List<GameObject> all = new List<GameObject>();
        HashSet<Transform> roots = new HashSet<Transform>();
        // FindObjectsOfType returns only active objects, so inactive ones are reached by walking
        // whole trees down from the roots of those found.
        foreach (Transform tr in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Transform r = tr;
            while (r.parent != null) r = r.parent;
            // The set ensures each root's tree is walked once, however many of its transforms were
            // found.
            if (roots.Add(r)) Walk(r, all);
        }
        return all;
    }

    static void Walk(Transform t, List<GameObject> all)
    {
        all.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), all);
    }

    static string Path(Transform t)
    {
        // Builds the path from the root down as root/child/grandchild.
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    // By name, or by the end of its path (a/b); active objects first.
    static GameObject Find(string name, bool mustBeActive)
    {
        GameObject found = null;
        foreach (GameObject g in All())
        {
            // The leading slash keeps whole names: "a/b" matches the path x/a/b but not xa/b.
            bool match = name.Contains("/") ? ("/" + Path(g.transform)).EndsWith("/" + name) : g.name == name;
            if (!match) continue;
            // The first active match wins at once; the first inactive match is kept in case no
            // active one follows.
            if (g.activeInHierarchy) return g;
            if (found == null) found = g;
        }
        if (found == null) throw new ArgumentException("no object named " + name);
        // Only inactive matches exist at this point.
        if (mustBeActive) throw new ArgumentException(name + " is not active");
        return found;
    }

    static bool Under(Transform t, GameObject g)
    {
        for (; t != null; t = t.parent) if (t.gameObject == g) return true;
        return false;
    }

    // Where the object shows on the screen: an object on an overlay canvas at its UI position, any
    // other through the camera that sees it (the canvas camera, Camera.main, then the others),
    // preferring one whose ray hits it.
    static Vector3 ScreenPoint(GameObject g)
    {
        List<Camera> cams = new List<Camera>();
        Canvas canvas = g.GetComponentInParent<Canvas>();
        if (canvas != null && g.GetComponent<RectTransform>() != null)
        {
            // An overlay canvas draws in screen pixels, so its world position is already the
            // screen point.
            if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                Vector3 p = g.transform.position;
                return new Vector3(p.x, p.y, 0);
            }
            if (canvas.worldCamera != null) cams.Add(canvas.worldCamera);
        }
        if (Camera.main != null && !cams.Contains(Camera.main)) cams.Add(Camera.main);
        foreach (Camera cam in Camera.allCameras)
            if (!cams.Contains(cam) && cam.gameObject.activeInHierarchy) cams.Add(cam);
        Vector3 seen = Vector3.zero;
        bool any = false;
        foreach (Camera cam in cams)
        {
            Vector3 s = cam.WorldToScreenPoint(g.transform.position);
            s.z = 0;
            // Points off the screen are skipped for this camera.
            if (s.x < 0 || s.y < 0 || s.x > Screen.width || s.y > Screen.height) continue;
            RaycastHit hit;
            // A camera wins outright when its 3D raycast, up to 1000 units, hits a collider on the
            // object or one of its children.
            if (Physics.Raycast(cam.ScreenPointToRay(s), out hit, 1000f) && Under(hit.collider.transform, g)) return s;
            // The first camera that shows the object on screen is the fallback when no ray hits.
            if (!any) { seen = s; any = true; }
        }
        if (!any) throw new ArgumentException(g.name + " is not on the screen of any camera");
        return seen;
    }

    // The handlers on the object, else on the nearest parent that has one (as the event system does).
    static List<T> Handlers<T>(GameObject g) where T : class
    {
        List<T> l = new List<T>();
        // The loop stops at the first object with any matching handler, and every matching
        // component on that object is used.
        for (Transform t = g.transform; t != null && l.Count == 0; t = t.parent)
            foreach (MonoBehaviour m in t.gameObject.GetComponents<MonoBehaviour>())
                if (m is T h) l.Add(h);
        return l;
    }

    static PointerEventData Event(Vector3 p)
    {
        return new PointerEventData { position = new Vector2(p.x, p.y) };
    }

    // A press comes after a frame with the pointer resting on the object, as a mouse arrives.
    static void Pointer(GameObject g, bool down, Vector2 offset)
    {
        // offset shifts the point in screen pixels; every caller here passes zero.
        Vector3 p = ScreenPoint(g) + new Vector3(offset.x, offset.y, 0);
        EngineHost.SetMouse(p);
        // Up is sent without a leading frame, and neither direction runs a frame afterwards;
        // callers do that.
        if (down) EngineHost.Frame();
        EngineHost.SetMouseButton(0, down);
        if (down) foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(g)) h.OnPointerDown(Event(p));
        else foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(Event(p));
    }

    // Moves in five steps of 0.1 s (a hand's pace).
    static void Drag(GameObject g, Vector2 by)
    {
        Vector3 start = ScreenPoint(g);
        Pointer(g, true, Vector2.zero);
        // One frame after the press comes before BeginDrag, which is given the start point.
        EngineHost.Frame();
        foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(g)) h.OnBeginDrag(Event(start));
        const int steps = 5;
        Vector3 p = start;
        for (int i = 1; i <= steps; i++)
        {
            // Each step adds a fifth of the offset: dragging by (0, -300) moves through y offsets
            // -60, -120, -180, -240 and -300.
            p = start + new Vector3(by.x * i / steps, by.y * i / steps, 0);
            EngineHost.SetMouse(p);
            foreach (IDragHandler h in Handlers<IDragHandler>(g)) h.OnDrag(Event(p));
            EngineHost.Frames(6);
        }
        EngineHost.SetMouseButton(0, false);
        // Release comes before EndDrag, both at the final point, and then one frame runs.
        foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(g)) h.OnPointerUp(Event(p));
        foreach (IEndDragHandler h in Handlers<IEndDragHandler>(g)) h.OnEndDrag(Event(p));
        EngineHost.Frame();
    }

    static string F(float v)
    {
        // Up to two decimals with trailing zeros dropped: 1.234 gives "1.23" and 2 gives "2".
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Emits one line per object, then its children, indented two more spaces at each level down.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        GameObject g = t.gameObject;
        StringBuilder s = new StringBuilder(indent + g.name);
        if (!g.activeInHierarchy) s.Append(" (inactive)");
        Vector3 p = t.position;
        s.Append(" pos=(" + F(p.x) + "," + F(p.y) + "," + F(p.z) + ")");
        RectTransform rt = g.GetComponent<RectTransform>();
        if (rt != null) s.Append(" anchored=(" + F(rt.anchoredPosition.x) + "," + F(rt.anchoredPosition.y) + ")");
        Text text = g.GetComponent<Text>();
        if (text != null) s.Append(" text=\"" + text.text + "\"");
        TextMesh mesh = g.GetComponent<TextMesh>();
        if (mesh != null) s.Append(" text=\"" + mesh.text + "\"" + Colour(mesh.color));
        SpriteRenderer sr = g.GetComponent<SpriteRenderer>();
        if (sr != null) Art(s, sr.sprite, sr.color);
        MeshRenderer mr = g.GetComponent<MeshRenderer>();
        if (mr != null && mr.material.mainTexture != null) s.Append(" texture=" + mr.material.mainTexture.name);
        Image im = g.GetComponent<Image>();
        if (im != null) Art(s, im.sprite, im.color);
        // A disabled Image is still listed with its sprite and marked hidden.
        if (im != null && !im.enabled) s.Append(" hidden");
        Button b = g.GetComponent<Button>();
        if (b != null && (!b.interactable || !b.enabled)) s.Append(" not-interactable");
        Toggle tg = g.GetComponent<Toggle>();
        if (tg != null) s.Append(tg.isOn ? " on" : " off");
        Emit(s.ToString());
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }

    static void Art(StringBuilder s, Sprite sprite, Color c)
    {
        s.Append(" sprite=" + (sprite != null ? sprite.name : "none") + Colour(c));
    }

    static string Colour(Color c)
    {
        return " color=(" + F(c.r) + "," + F(c.g) + "," + F(c.b) + "," + F(c.a) + ")";
    }

    // A new run of the game starts with the game's static fields as a fresh process has them: their
    // values are taken once, before any run, and put back (arrays and lists copied) at each boot.
    static List<KeyValuePair<FieldInfo, object>> initial;

    static void ResetGameStatics()
    {
        // Values are recorded only on the first call; each later boot only writes them back.
        if (initial == null)
        {
            initial = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(StartGame).Assembly.GetTypes())
            {
                // Open generic types and compiler-generated types, whose names start with "<", are
                // skipped.
                if (type.ContainsGenericParameters || type.Name.StartsWith("<")) continue;
                // Running the static constructor first means the recorded values are those set by
                // field initialisers, not defaults.
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null))));
            }
        }
        // Each boot gets fresh copies, so a run that changes an array or list leaves the recorded
        // value untouched.
        foreach (KeyValuePair<FieldInfo, object> p in initial) p.Key.SetValue(null, Copy(p.Value));
    }

    static object Copy(object v)
    {
        // Copies are shallow: a cloned array or list shares its elements.
        if (v is Array a) return a.Clone();
        // A generic list is rebuilt through its type's constructor that takes the old list, which
        // keeps its type.
        if (v is System.Collections.IList && v.GetType().IsGenericType) return Activator.CreateInstance(v.GetType(), v);
        // Everything else is put back as the same value or reference.
        return v;
    }

    // Answers every request with 200 OK: what the connectivity check counts as connected. The
    // game's web requests reach it through the proxy setting; offline runs get a closed port.
    static void StartResponder()
    {
        if (responder != null) return;
        // Binding port 0 gets a free port from the system; stopping at once leaves a port with no
        // listener for offline runs to use.
        TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
        closed.Start();
        closedPort = ((IPEndPoint)closed.LocalEndpoint).Port;
        closed.Stop();
        responder = new TcpListener(IPAddress.Loopback, 0);
        responder.Start();
        responderPort = ((IPEndPoint)responder.LocalEndpoint).Port;
        // A background thread does not keep the process alive.
        Thread th = new Thread(Serve) { IsBackground = true };
        th.Start();
    }

    static void Serve()
    {
        // Content-Length 2 covers the two-byte body "OK".
        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK");
        while (true)
        {
            // Each accepted connection is answered on the thread pool, so the loop goes straight
            // back to accepting.
            TcpClient c = responder.AcceptTcpClient();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                // A failure on one connection is dropped, and the using block disposes the client
                // either way.
                try
                {
                    using (c)
                    {
                        NetworkStream s = c.GetStream();
                        byte[] buf = new byte[4096];
                        string head = "";
                        int n;
                        // Reads until the blank line that ends the headers or until the client
                        // closes; any request body is left unread.
                        while (!head.Contains("\r\n\r\n") && (n = s.Read(buf, 0, buf.Length)) > 0)
                            head += Encoding.ASCII.GetString(buf, 0, n);
                        s.Write(answer, 0, answer.Length);
                    }
                }
                catch (Exception) { }
            });
        }
    }
}
