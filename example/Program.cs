// The host's part, done by the Unity player in the game: builds what the scene holds (blank art) as
// scene 0, runs the player loop, and turns typed commands into button calls, taps, drags and keys.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public static class Scene
{
    static GameObject make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }
    /// <summary>
    /// Adds a component of type T and, for text components, sets its text, so a null text leaves
    /// the text null rather than the component's empty default.
    /// </summary>
    static T add<T>(GameObject g, string text = null) where T : Component, new()
    {
        var c = g.AddComponent<T>();
        if (c is Text ui)
            ui.text = text;
        if (c is TextMesh mesh)
            mesh.text = text;
        // NameToLayer numbers a name the first time it is asked, so every BoxCollider object
        // shares one layer that a Physics.Raycast mask can select.
        if (c is BoxCollider)
            g.layer = LayerMask.NameToLayer("touch");
        return c;
    }
    /// <summary>
    /// A 2D collider is a unit box scaled by localScale, so scale sets the prop's overlap area:
    /// scale 2 gives a 2 by 2 box.
    /// </summary>
    static GameObject prop(Transform level, float x, float y, float scale)
    {
        var g = make("prop", level, x, y);
        add<Prop>(g);
        add<BoxCollider2D>(g);
        g.transform.localScale = new Vector3(scale, scale, 1);
        return g;
    }

    public static void build(bool test)
    {
        add<Camera>(make("Main Camera", null)).gameObject.tag = "MainCamera";
        var cav = make("Canvas", null).transform;
        var playing = make("playing", cav).transform;
        make("bts", playing);
        make("bt1_l0", playing);
        var help = make("help", cav).transform;
        var info = make("info", help, 0, 0, false).transform;
        var start_text = add<Text>(make("text", info), "");
        make("title", info).transform.localScale = new Vector3(1, 0, 1);
        make("info1", help, -1200, 0, false);
        var end = make("end", cav, 1200);
        foreach (var name in new[] { "ad", "reStart", "redo", "gameCenter", "rate", "share" })
            make(name, end.transform);
        add<Text>(make("Text", end.transform.Find("reStart")), "重新开始");
        var win = make("win", cav, 0, 0, false);
        add<Text>(make("Text", make("next", win.transform).transform), "下一关");
        make("smile", cav, 0, 0, false);
        foreach (var name in new[] { "tipBc", "url", "pic_url", "start1", "0", "1", "2" })
            make(name, cav);
        make("shareItems", null, 0, -1.1f).tag = "shareItems";
        make("startBts", null, 0, -3.475f).tag = "startBts";

        var main = make("Main", null);
        var game = add<Game>(main);
        var gui = add<Gui>(main);
        add<InputManager>(main);
        var sound = add<Sound>(main);
        add<Share>(main);
        add<GameCenter>(main);
        // Each clip is 44100 samples at 44100 Hz, so it is 1 s long, and an AudioSource playing
        // one reports isPlaying for 50 steps.
        sound.sounds = Enumerable.Range(0, 60).Select(i => AudioClip.Create("sound" + i, 44100, 1, 44100, false)).ToArray();
        sound.auSources = new[] { "audio0", "audio1" }.Select(name => add<AudioSource>(make(name, main.transform))).ToArray();

        // Templates stay inactive, so no Start or FixedUpdate reaches their scripts;
        // Game.loadLevel plays an activated copy in player.level.
        var levels = Enumerable.Range(0, 7).Select(i => make("level" + i, null, 0, 0, false).transform).ToArray();
        make("bt_l0", levels[0]);
        make("bt_l1", levels[1]);
        make("g0", levels[1], -1, -6);
        make("g1", levels[1], 2, -6);
        add<BoxCollider2D>(make("water", levels[1], 0, -20));
        prop(levels[1], 1, -6, 1);
        var f = make("f", levels[2]).transform;
        make("f0", f, -1);
        make("f1", f, 1);
        make("hand", f, 0, 0, false);
        make("face", f);
        var bt_l3 = make("bt_l3", levels[3], 0, 3);
        add<BoxCollider>(bt_l3);
        add<TextMesh>(bt_l3, "别点我");
        add<BoxCollider2D>(make("wood", levels[3])).enabled = false;
        add<BoxCollider2D>(make("p0", levels[3], -5));
        add<BoxCollider2D>(make("p1", levels[3], 8));
        prop(levels[3], -5, 0, 2);
        make("m2", levels[4], 0, 0, false);
        add<BoxCollider>(make("m0_bt", levels[6]));
        // my_ goes in level 2 and the lau lines in level 6, hidden, each with its own name in
        // brackets as text so that show prints which line appears.
        foreach (var name in new[] { "my_", "lau4", "lau5", "lau6", "lau7" })
            add<TextMesh>(make(name, levels[name == "my_" ? 2 : 6], 0, 2, false), "[" + name + "]");
        make("m0", levels[6], 0, 0, false);
        add<SpriteRenderer>(make("car", levels[6], -12, -3, false));
        add<Rigidbody2D>(make("coin", levels[6], 0, -3, false)).transform.localScale = Vector3.zero;

        game.test = test;
        game.player = add<Player>(make("player", null));
        game.cav = cav.gameObject;
        game.win_obj = win;
        game.pic_url = add<Text>(cav.Find("pic_url").gameObject, "https://example.com/pic.png");
        game.levels = levels.Select(l => l.gameObject).ToArray();
        gui.endObj = end;
        gui.start_text = start_text;
        gui.uiCanvas = cav.gameObject;
    }

    // Registers the scene as scene 0, builds it, and runs the first step, where every Start runs.
    public static void start(bool test)
    {
        Engine.scenes[0] = () => build(test);
        Engine.load(0);
        Engine.Tick();
    }

    // A level object's name (or path in the level), else a path from a root; hidden objects too.
    public static GameObject find(string path)
    {
        // Game.instance is set in Game.Start, so this works only after the first Tick, which
        // Scene.start runs.
        var player = Game.instance.player;
        var found = player.level ? player.getLevelObj(path) : null;
        var parts = path.Split('/', 2);
        // Roots are tried only when the level gave nothing; unlike GameObject.Find, inactive roots
        // and children count.
        foreach (var g in Engine.objects.Where(g => !found && !g.transform.parent && g.name == parts[0]).ToList())
            found = (parts.Length == 1 ? g.transform : g.transform.Find(parts[1]))?.gameObject;
        return found ? found : throw new ArgumentException("nothing is at " + path);
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        // Every argument but test must be an integer, or int.Parse throws before the scene exists;
        // exactly two numbers, as in 1920 1080, set the screen.
        var size = args.Where(a => a != "test").Select(int.Parse).ToArray();
        if (size.Length == 2)
            (Screen.width, Screen.height) = (size[0], size[1]);
        // With ready set, Advertisement.Show reports Finished, so a rewarded ad always pays out.
        Advertisement.ready = true;
        Scene.start(args.Contains("test"));
        // Touches are cleared after every line, so one set by touch or drag is seen only by the
        // Tick that ends that command.
        for (string line; (line = Console.ReadLine()) != null; Input.touches = new Touch[0])
        {
            try
            {
                // The trailing empty word lets a blank line reach case "" and lets call without an
                // argument read w[2] as empty.
                run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray());
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void run(string[] w)
    {
        switch (w[0])
        {
            // Blank lines and unknown commands return before the Tick below, so they take no game
            // time.
            case "":
                return;
            case "call":
                var method = typeof(Gui).GetMethod(w[1]) ?? throw new ArgumentException("Gui has no method " + w[1]);
                // Without an argument every parameter takes its default; with one, every parameter
                // gets that same word converted, so call M false passes false to a bool parameter,
                // and a Transform parameter gets the object at that path.
                var args = method.GetParameters().Select(p => w[2] == "" ? p.DefaultValue
                    : p.ParameterType == typeof(Transform) ? Scene.find(w[2]).transform : Convert.ChangeType(w[2], p.ParameterType));
                // DoNotWrapExceptions lets the method's own exception reach Main, so the error
                // line shows its message rather than a TargetInvocationException's.
                method.Invoke(Gui.instance, BindingFlags.DoNotWrapExceptions, null, args.ToArray(), null);
                break;
            case "click":
                InputManager.instance.onClick(Scene.find(w[1]));
                break;
            case "drag":
                // A drag is one Moved touch with a horizontal delta only; onDrag runs at once and
                // the touch stays for the Tick after.
                Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(float.Parse(w[2]), 0) } };
                InputManager.instance.onDrag(Scene.find(w[1]));
                break;
            case "touch":
                // Nothing is called here: the Began touch, in screen pixels, waits for scripts to
                // read it through Input in the Tick below.
                Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) } };
                break;
            case "key":
                // KeyCode has only T, so other names throw; Tick clears Input.keys, so the key is
                // down for one step.
                Input.keys.Add(Enum.Parse<KeyCode>(w[1]));
                break;
            case "wait":
                // The loop stops one short because the Tick below adds the last step: wait 0.5
                // gives 25 steps, 24 here and 1 after, and wait 0.01 rounds to 0 yet still gets
                // one.
                for (int i = Engine.stepsFor(float.Parse(w[1])); i > 1; i--)
                    Engine.Tick();
                break;
            case "show":
                foreach (var g in Engine.objects.Where(g => !g.transform.parent).ToList())
                    show(g.transform, g.name);
                break;
            default:
                Console.WriteLine("commands: call METHOD [ARG], click PATH, drag PATH DX, touch X Y, key T, wait SECONDS, show");
                return;
        }
        Engine.Tick();
    }

    // The stand-in screen: each active object with its position, scale and text.
    static void show(Transform t, string path)
    {
        // An inactive object hides its whole subtree, since children are reached only through this
        // call.
        if (!t.gameObject.activeSelf)
            return;
        var text = t.GetComponent<Text>()?.text ?? t.GetComponent<TextMesh>()?.text;
        // A Text wins over a TextMesh; newlines are escaped so each object stays on one output
        // line.
        Console.WriteLine(path + " at " + t.position + " scale " + t.localScale + (text == null ? "" : " \"" + text.Replace("\n", "\\n") + "\""));
        for (int i = 0; i < t.childCount; i++)
            show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
