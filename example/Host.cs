// The start: does the engine's part for the game's scripts (scene 0, the level scenes, the frame
// loop and touch input) and reads commands from standard input:
//   press X Y | move X Y | release | click NAME | wait SECONDS
// After each command it prints one status line. Sounds come out as "sound ..." lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Every button made by Button, keyed by its own name; click finds buttons only here, so of two
    /// buttons with one name only the later is reachable.
    /// </summary>
    public static Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    /// <summary>
    /// The object the current press hit, kept so the same object gets the release; null when the
    /// press hit nothing.
    /// </summary>
    static GameObject pressed;
    /// <summary>
    /// Prefabs made once in Boot: ring goes to every StartBlock as its spread, line to every
    /// level's ConnectCheck.
    /// </summary>
    static GameObject ring;
    static GameObject line;

    public static void Main()
    {
        // Boot builds scene 0 before any command is read; the loop ends when ReadLine gives null
        // at end of input.
        Boot();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            Run(command);
            Console.WriteLine(Status());
        }
    }

    // Scene 0 and the prefabs.
    public static void Boot()
    {
        // Set before anything else, so every later Application.LoadLevel(n) comes back to
        // BuildLevel(n).
        Application.sceneBuilder = BuildLevel;
        ring = Prefab("ring");
        ring.AddComponent<UISprite>();
        ring.AddComponent<StartRing>();
        line = Prefab("line");
        // AddLine looks for a child named "line" holding a LineManager, so this name must match.
        GameObject lineChild = Child(line, "line");
        lineChild.AddComponent<UIWidget>();
        lineChild.AddComponent<LineManager>();
        GameObject select = Prefab("SelectLevel");
        select.AddComponent<SelectLevel>().background = select.AddComponent<UISprite>();
        // ConnectCheck.NextLevel loads this path a second after a win.
        Resources.assets["Prefabs/SelectLevel"] = select;

        // Global, MainUI and StartMenu are filled while inactive: AddComponent runs Awake only on
        // an active object, so each script's Awake finds its fields already set when
        // SetActive(true) wakes it below.
        GameObject global = Inactive("Global");
        global.AddComponent<Global>();
        global.AddComponent<LevelManager>();
        SoundManager sounds = global.AddComponent<SoundManager>();
        sounds.sound = global.AddComponent<AudioSource>();
        sounds.backGround = global.AddComponent<AudioSource>();
        sounds.startSound = global.AddComponent<AudioSource>();
        sounds.button = global.AddComponent<AudioSource>();
        sounds.bgClip = Clip("music", 20);
        sounds.flop = Enumerable.Range(1, 3).Select(i => Clip("flop" + i, 0.3f)).ToList();
        sounds.add = Enumerable.Range(1, 10).Select(i => Clip("add" + i, 0.3f)).ToList();
        sounds.win = Enumerable.Range(1, 2).Select(i => Clip("win" + i, 1)).ToList();
        sounds.btnClip = Clip("button", 0.2f);
        sounds.start = Clip("start", 0.3f);
        sounds.remove = Clip("remove", 0.3f);
        sounds.tip = Clip("tip", 0.5f);
        sounds.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

        GameObject ui = Inactive("MainUI");
        // Everything under MainUI sits at z 500, so where a button and a block overlap, the press
        // ray from z -1000 meets the block at z 0 first.
        ui.transform.localPosition = new Vector3(0, 0, 500);
        MainUI main = ui.AddComponent<MainUI>();
        global.AddComponent<RayCast>().cam = Child(ui, "Camera").AddComponent<Camera>();
        main.setUp = Button(ui, "setUp");
        // With its collider off, click setUp does nothing until some script enables it.
        main.setUp.GetComponent<Collider>().enabled = false;
        main.funcGroup = Child(ui, "funcGroup");
        main.closeBtn = Button(main.funcGroup, "closeBtn");
        main.voice = Button(main.funcGroup, "voice");
        main.voice.AddComponent<UISprite>().spriteName = "voice01";
        main.leftBtn = Button(main.funcGroup, "leftBtn");
        main.rightBtn = Button(main.funcGroup, "rightBtn");
        main.testbtn = Button(main.funcGroup, "testbtn");
        main.allLevel = Child(main.funcGroup, "allLevel").AddComponent<UISprite>();
        main.allLevel.width = 400;
        main.currentLevel = Child(main.funcGroup, "currentLevel").AddComponent<UIProgressBar>();
        main.highLevel = Child(main.funcGroup, "highLevel").AddComponent<UIProgressBar>();

        GameObject menu = Inactive("StartMenu");
        StartMenu start = menu.AddComponent<StartMenu>();
        start.background = Child(menu, "background").AddComponent<UISprite>();
        start.background.color = new Color(0, 0, 0, 1);
        start.picture = Child(menu, "picture").AddComponent<UISprite>();
        start.picture.color = new Color(1, 1, 1, 0);

        // Awake runs in this order: Global's components as added, then MainUI, then StartMenu.
        global.SetActive(true);
        ui.SetActive(true);
        menu.SetActive(true);
    }

    // Level n: LevelNum[n] blocks 90 apart, in rows that turn back, the start block first at (0,0).
    public static void BuildLevel(int n)
    {
        ConnectCheck check = NewLevel();
        int count = LevelManager.LevelNum[n];
        int width = (int)Math.Ceiling(Math.Sqrt(count));
        AddBlock<StartBlock>(check, 0, 0);
        for (int i = 1; i < count; i++)
        {
            // Example for 10 blocks: width is ceil(sqrt 10) = 4; i = 1..3 fill row 0 at x 90..270,
            // row 1 runs back from i = 4 at x 270 to i = 7 at x 0, and i = 8, 9 sit at x 0, 90 in
            // row 2. Consecutive blocks are always neighbours 90 apart, so taking them in order
            // connects the level.
            int column = i / width % 2 == 0 ? i % width : width - 1 - i % width;
            AddBlock<NormalBlock>(check, column * 90, i / width * 90);
        }
    }

    public static ConnectCheck NewLevel()
    {
        GameObject go = Inactive("ConnectCheck");
        ConnectCheck check = go.AddComponent<ConnectCheck>();
        check.line = line;
        go.SetActive(true);
        return check;
    }

    // A block as a scene holds it: an 84-unit collider, a child sprite, hidden until the start wave.
    public static T AddBlock<T>(ConnectCheck check, float x, float y, string child = "sprite") where T : BaseBlock, new()
    {
        // The name comes from the count before adding, so it matches the block's index in
        // check.blocks.
        GameObject go = Inactive("block" + check.blocks.Count);
        go.AddComponent<BoxCollider>().size = new Vector3(84, 84, 84);
        Child(go, child).AddComponent<UISprite>().spriteName = "block";
        T block = go.AddComponent<T>();
        if (block is StartBlock)
        {
            (block as StartBlock).spread = ring;
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        // ConnectCheck's ShowBlock later tweens this scale from zero to one.
        go.transform.localScale = Vector3.zero;
        // The first block added, the start block in BuildLevel, becomes blocks[0], the point
        // PlayStartAnim measures its rings from.
        check.blocks.Add(go.transform);
        go.SetActive(true);
        return block;
    }

    public static void Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "press":
                Input.touchCount = 1;
                Input.mousePosition = Point(words);
                RaycastHit hit;
                // A ray from z -1000 straight along +z, 2000 long: the nearest active, enabled box
                // under (X, Y) between z -1000 and 1000 is hit.
                if (Physics.Raycast(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -1000), new Vector3(0, 0, 1), out hit, 2000))
                {
                    pressed = hit.collider.gameObject;
                    Press(pressed, true);
                }
                break;
            case "move":
                // Only the position changes; no new raycast is made, so pressed stays the object
                // first hit.
                Input.mousePosition = Point(words);
                break;
            case "release":
                Input.touchCount = 0;
                // Press ignores a null object, so a release after a press that hit nothing only
                // clears touchCount.
                Press(pressed, false);
                pressed = null;
                break;
            case "click":
                GameObject go = buttons[words[1]];
                // click does not raycast: it acts only on a button active in the hierarchy with
                // its collider enabled, then sends press, release and onClick in that order, as
                // one tap.
                if (go.activeInHierarchy && go.GetComponent<Collider>().enabled)
                {
                    Press(go, true);
                    Press(go, false);
                    UIEventListener listener = go.GetComponent<UIEventListener>();
                    if (listener.onClick != null)
                    {
                        listener.onClick(go);
                    }
                }
                break;
            case "wait":
                // The loop plus the frame after the switch make the total: wait 1 at 60 frames per
                // second runs 59 + 1 = 60 frames. With targetFrameRate at 0 the loop never runs
                // and only that one frame follows.
                for (int i = 1; i < float.Parse(words[1], CultureInfo.InvariantCulture) * Application.targetFrameRate; i++)
                {
                    Application.RunFrame();
                }
                break;
            default:
                Console.WriteLine("commands: press X Y, move X Y, release, click NAME, wait SECONDS");
                // Returning here skips RunFrame, so a blank or unknown command advances no frame.
                return;
        }
        // Every known command ends with one frame, in which Start, Update and coroutines see its
        // input.
        Application.RunFrame();
    }

    public static string Status()
    {
        // Example: "level 0 path (0,0) (90,0) won False highest 0".
        return "level " + Data.currentID + " path " + string.Join(" ", Data.blockGroup.Select(b => b.position.ToString()))
            + " won " + Data.isWin + " highest " + Data.highLevel;
    }

    static Vector3 Point(string[] words)
    {
        // Parsed with the invariant culture, so the decimal mark is always '.'; z is 0.
        return new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
    }

    static void Press(GameObject go, bool isPress)
    {
        UIEventListener listener = go == null ? null : go.GetComponent<UIEventListener>();
        if (listener != null && listener.onPress != null)
        {
            listener.onPress(go, isPress);
        }
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // A prefab: kept across loads and inactive, so it takes no part in the scene.
    static GameObject Prefab(string name)
    {
        GameObject go = Inactive(name);
        UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    static GameObject Button(GameObject parent, string name)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>().size = new Vector3(50, 50, 50);
        buttons[name] = go;
        return go;
    }

    static AudioClip Clip(string name, float length)
    {
        // length decides how long AudioSource.isPlaying stays true after a PlayOneShot of this
        // clip.
        return new AudioClip { name = name, length = length };
    }
}
