// The host's part of Unity: builds the scenes' objects as the scene files would hold them, loads Main, and passes typed commands on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text: Main feeds each input line to Run, which finds objects by name in
/// GameObject.scene and follows most commands with one Step.
/// </summary>
public static class Host
{
    /// <summary>
    /// The save folder is the first argument, or else a folder named save under the working
    /// directory. Reading stops at end of input, or once Application.hasQuit is set, which is
    /// checked before each line is read.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string savePath)
    {
        // The scene names map to builder methods, so these entries have to be in place before the
        // LoadLevel call below looks up Main.
        Application.scenes["Main"] = BuildMain;
        Application.scenes["PlayMode"] = BuildPlayMode;
        // CreateDirectory also returns a folder that already exists, so a second Start on the same
        // path reuses the earlier save files. FullName stores the path as an absolute one.
        Application.persistentDataPath = Directory.CreateDirectory(savePath).FullName;
        Application.LoadLevel("Main");
        // Runs Step once, so the freshly loaded scene runs before Run gets any command.
        Step();
    }

    /// <summary>
    /// Calls Application.Frame over and over until it returns false. The loop body is empty because
    /// all the work happens inside Frame.
    /// </summary>
    static void Step()
    {
        while (Application.Frame())
        {
        }
    }

    /// <summary>
    /// The first word picks the command. The next one or two words are object names resolved
    /// through Find, and any words after them are arguments. The commands that act on the game end
    /// with one Step. wait, show, unknown names and unknown commands return before that Step.
    /// </summary>
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        // enter, exit and hit name two objects; send, move and show name one; key and wait name
        // none. For example, "enter Horse1 EndingPoint" resolves both Horse1 and EndingPoint
        // before the switch.
        int names = w[0] is "enter" or "exit" or "hit" ? 2 : w[0] is "send" or "move" or "show" ? 1 : 0;
        GameObject[] o = new GameObject[names];
        // The i + 1 < w.Length bound stops at the last word, so a line with too few names leaves
        // the rest of o null. A bare "show" relies on this to list the whole scene.
        for (int i = 0; i < names && i + 1 < w.Length; i++)
        {
            o[i] = Find(w[i + 1]);
            // An unknown name prints a message and returns before any Step, so the game does not
            // advance.
            if (o[i] == null)
            {
                Console.WriteLine("Unknown object: " + w[i + 1]);
                return;
            }
        }
        switch (w[0])
        {
            case "send":
                // w[2] is the method name, and w[3], if present, is converted by Arg. Words beyond
                // the fourth are ignored.
                o[0].SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
                break;
            case "key":
                // Enum.Parse is case-sensitive here and throws for a word that is not a KeyCode
                // name.
                Input.pressed = Enum.Parse<KeyCode>(w[1]);
                break;
            case "wait":
                // Runs one Step for each 1/64 of a second asked for. Because 1/64 is exact in
                // binary, t never drifts: "wait 5" runs exactly 320 Steps. "wait 4.9" runs 314,
                // since 313/64 is below 4.9 and 314/64 is not. "wait 0.1" runs 7.
                for (float t = 0, end = Number(w[1]); t < end; t += 1f / 64)
                {
                    Step();
                }
                // Returns without the trailing Step, so a wait adds no extra one.
                return;
            case "enter":
            case "exit":
                // Both objects get the same message, each given the other's Collider. GetComponent
                // gives null when the other object has no Collider.
                string message = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                o[0].SendMessage(message, o[1].GetComponent<Collider>());
                o[1].SendMessage(message, o[0].GetComponent<Collider>());
                break;
            case "hit":
                // Each side gets a new Collision whose gameObject is the other object, so a
                // handler on either side can act on what hit it.
                o[0].SendMessage("OnCollisionEnter", new Collision { gameObject = o[1] });
                o[1].SendMessage("OnCollisionEnter", new Collision { gameObject = o[0] });
                break;
            case "move":
                // Replaces the whole position, with x, y and z read by Number from w[2], w[3] and
                // w[4].
                o[0].transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "show":
                // show only prints and changes nothing, so it returns without a Step.
                Console.WriteLine("Scene " + Application.loadedLevelName + ", timeScale " + Time.timeScale + ", pause " + AudioListener.pause);
                // With no name given, o[0] is null and every root of the scene (an object with no
                // parent) is printed with its subtree. Objects taken out of GameObject.scene, such
                // as the track templates, never appear.
                foreach (GameObject g in o[0] != null ? new[] { o[0] } : GameObject.scene.Where(g => g.transform.parent == null).ToArray())
                {
                    Show(g, "");
                }
                return;
            default:
                Console.WriteLine("Unknown command: " + w[0]);
                return;
        }
        Step();
    }

    /// <summary>
    /// Gives the first object in GameObject.scene with exactly this name, or null if there is none.
    /// Objects removed from the scene list are never found, and when names repeat, list order
    /// decides.
    /// </summary>
    public static GameObject Find(string name)
    {
        return GameObject.scene.Find(g => g.name == name);
    }

    /// <summary>
    /// Tries int first, then bool (bool.TryParse ignores case), and otherwise passes the word
    /// itself. "3" gives the int 3 and "True" gives true, while "4.9" and "PausePanel" stay
    /// strings.
    /// </summary>
    static object Arg(string word)
    {
        if (int.TryParse(word, out int i))
        {
            return i;
        }
        if (bool.TryParse(word, out bool b))
        {
            return b;
        }
        return word;
    }

    /// <summary>
    /// Invariant culture makes "4.9" parse the same under any system locale. A word that is not a
    /// number throws FormatException.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    /// <summary>
    /// Prints one line per object: indent, name, activeSelf as on or off, position, then a summary
    /// of each recognised component. Children follow two spaces deeper. Because activeSelf is
    /// printed, a child of an inactive parent can still show as on.
    /// </summary>
    static void Show(GameObject o, string indent)
    {
        string line = indent + o.name + " " + OnOff(o.activeSelf) + " " + o.transform.position;
        foreach (Component c in o.GetComponents<Component>())
        {
            // The switch takes the first arm whose type matches, and components of any other type
            // add nothing. A null sprite or texture prints an empty name instead of throwing.
            line += c switch
            {
                Image i => " Image(" + i.sprite?.name + ")",
                Text t => " Text(\"" + t.text + "\")",
                Button b => " Button(" + OnOff(b.enabled) + ")",
                Camera m => " Camera(" + OnOff(m.enabled) + ")",
                Animator a => " Animator(" + string.Join(", ", a.bools.Select(p => p.Key + "=" + p.Value)) + ")",
                NavMeshAgent n => " NavMeshAgent(" + OnOff(n.enabled) + ", " + n.speed + ", " + n.destination + ")",
                Rigidbody r => r.isKinematic ? " Rigidbody(kinematic)" : " Rigidbody(not kinematic)",
                BoxCollider x => " BoxCollider(" + OnOff(x.enabled) + ")",
                Renderer r => " Renderer(" + r.material.name + ", " + r.material.GetTexture("_MainTex")?.name + ")",
                _ => ""
            };
        }
        Console.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++)
        {
            Show(o.transform.GetChild(i).gameObject, indent + "  ");
        }
    }

    /// <summary>
    /// The GameObject constructor adds the object to the scene. Setting a parent that is itself out
    /// of the scene takes the object out again, which keeps the track templates' children hidden.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Image is added before Button, so a lookup of the button's Image finds it.
    /// </summary>
    static Button MakeButton(string name, GameObject parent)
    {
        GameObject o = Make(name, parent);
        o.AddComponent<Image>();
        return o.AddComponent<Button>();
    }

    /// <summary>
    /// Gives the object a tag, a position and a BoxCollider of the given size.
    /// </summary>
    static GameObject Box(string name, GameObject parent, string tag, Vector3 position, Vector3 size)
    {
        GameObject o = Make(name, parent);
        o.tag = tag;
        o.transform.position = position;
        o.AddComponent<BoxCollider>().size = size;
        return o;
    }

    /// <summary>
    /// Builds Main as plain objects and assigns the MainSceneUI fields directly. The field names
    /// used through reflection below must therefore exist on MainSceneUI.
    /// </summary>
    static void BuildMain()
    {
        GameObject mainCamera = Make("MainCamera", null);
        mainCamera.AddComponent<Camera>();
        GameObject showcase = Make("Showcase", null);
        showcase.AddComponent<CameraRotation>().camera = mainCamera;
        GameObject showcaseCamera = Make("ShowcaseCamera", showcase);
        showcaseCamera.AddComponent<Camera>();
        // This (0, 2, -10) offset from Showcase gives a radius of √104, which the showcase test
        // checks after rotation.
        showcaseCamera.transform.position = new Vector3(0, 2, -10);

        GameObject canvas = Make("Canvas", null);
        MainSceneUI ui = canvas.AddComponent<MainSceneUI>();
        ui.SoundOnSprite = new Sprite { name = "SoundOn" };
        ui.SoundOffSprite = new Sprite { name = "SoundOff" };
        ui.MainPanel = Make("MainPanel", canvas);
        ui.SoundButton = MakeButton("SoundButton", ui.MainPanel);
        ui.LevelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        ui.PhaseSelection = Make("PhaseSelection", ui.LevelSelectionPanel);
        GameObject phase = null;
        ui.LevelButtons = new Button[20];
        // Makes twenty buttons in four phases of five, starting a new PhaseN panel whenever i is a
        // multiple of 5. For example, i = 7 makes Level8 inside Phase2, which was created at i =
        // 5.
        for (int i = 0; i < 20; i++)
        {
            if (i % 5 == 0)
            {
                phase = Make("Phase" + (i / 5 + 1), ui.LevelSelectionPanel, false);
                // Sets the MainSceneUI public field named Phase1 to Phase4 by reflection. GetField
                // gives null for a name with no public field, and SetValue on that null then
                // throws.
                typeof(MainSceneUI).GetField(phase.name).SetValue(ui, phase);
            }
            ui.LevelButtons[i] = MakeButton("Level" + (i + 1), phase);
            // Only Level1 starts enabled with its Lock hidden. The Lock is the button's first
            // child.
            ui.LevelButtons[i].enabled = i == 0;
            Make("Lock", ui.LevelButtons[i].gameObject, i != 0);
        }
        ui.ExitPanel = Make("ExitPanel", canvas, false);
        ui.LoadingPanel = Make("LoadingPanel", canvas, false);
        ui.LoadingText = Make("LoadingText", ui.LoadingPanel).AddComponent<Text>();
    }

    /// <summary>
    /// Builds PlayMode: the UI canvas, three road renderers, the player, three dummy horses with
    /// their start points, a cleaner far below, and twenty track templates kept out of the scene.
    /// </summary>
    static void BuildPlayMode()
    {
        GameObject canvas = Make("Canvas", null);
        PlayModeSceneUi ui = canvas.AddComponent<PlayModeSceneUi>();
        ui.PlayPanel = Make("PlayPanel", canvas);
        ui.SoundButton = MakeButton("SoundButton", ui.PlayPanel);
        ui.TiltOrArrowControlButton = MakeButton("ControlButton", ui.PlayPanel);
        ui.PlayerHealthSlider = Make("HealthSlider", ui.PlayPanel).AddComponent<Slider>();
        ui.PausePanel = Make("PausePanel", canvas, false);
        ui.GameOverpanel = Make("GameOverPanel", canvas, false);
        ui.LevelCompletePanel = Make("LevelCompletePanel", canvas, false);
        ui.WinNumer = Make("WinNumber", ui.LevelCompletePanel).AddComponent<Text>();
        ui.NoNextButtonForLastLevel = Make("NextButton", ui.LevelCompletePanel);
        ui.SnowParticle = Make("SnowParticle", null, false);

        string[] materials = { "Wall", "Side", "Road" };
        // Each renderer holds the same Material instance that is stored in RoadMaterials. A
        // texture set on RoadMaterials[i] is therefore what Show and the tests read back from the
        // renderer named Wall, Side or Road.
        ui.RoadMaterials = new Material[3];
        for (int i = 0; i < 3; i++)
        {
            ui.RoadMaterials[i] = new Material { name = materials[i] };
            Make(materials[i], null).AddComponent<Renderer>().material = ui.RoadMaterials[i];
        }
        foreach (string name in new[] { "Wall", "Dirt1", "Dirt2", "Grass", "Road", "Snow" })
        {
            // Fills the public Texture fields named Wall, Dirt1, Dirt2, Grass, Road and Snow by
            // reflection, naming each texture after its field.
            typeof(PlayModeSceneUi).GetField(name).SetValue(ui, new Texture { name = name });
        }
        ui.TiltControl = new Sprite { name = "TiltControl" };
        ui.ArrowControl = new Sprite { name = "ArrowControl" };
        ui.SoundOnSprite = new Sprite { name = "SoundOn" };
        ui.SoundOffSprite = new Sprite { name = "SoundOff" };
        ui.TiltOrArrowControlButton.GetComponent<Image>().sprite = ui.ArrowControl;

        Vector3 one = new Vector3(1, 1, 1);
        // The player stands at y = 1, above where a cloned track's Ground has its top face (y =
        // 0).
        GameObject player = Box("Player", null, "Untagged", new Vector3(0, 1, 0), one);
        player.AddComponent<Rigidbody>();
        player.AddComponent<RayCssting>().player = player;
        for (int i = 1; i <= 3; i++)
        {
            // Horse i starts at (3i, 0, 0) and its start point is 10 ahead at (3i, 0, 10); i = 2
            // gives (6, 0, 0) and (6, 0, 10). Each HorsesPoints gets its own start point and the
            // UI.
            Transform start = Box("StartPoint" + i, null, "DummyHorsesStartPoint", new Vector3(3 * i, 0, 10), one).transform;
            GameObject horse = Box("Horse" + i, null, "DHorses", new Vector3(3 * i, 0, 0), one);
            horse.AddComponent<Animator>();
            horse.AddComponent<NavMeshAgent>();
            horse.AddComponent<Rigidbody>();
            HorsesPoints points = horse.AddComponent<HorsesPoints>();
            points.StartPoint = start;
            points._playmode = ui;
        }
        // A 1000 by 1000 floor 50 units below the track, carrying ClearGarbageTile.
        Box("Cleaner", null, "Untagged", new Vector3(0, -50, 0), new Vector3(1000, 1, 1000)).AddComponent<ClearGarbageTile>();

        ui.WhichLevelData = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            GameObject track = new GameObject("Track" + (i + 1));
            // Out of the scene, and so are the children it is given: see Transform.parent.
            GameObject.scene.Remove(track);
            // Ground is centred at z = 450 with length 1000, so it covers z from -50 to 950 and
            // its top is at y = 0. The EndingPoint at z = 900 and the Hurdle at z = 400 both lie
            // on it. All twenty tracks share this layout; only their names differ.
            Box("Ground", track, "Ground", new Vector3(0, -0.5f, 450), new Vector3(40, 1, 1000));
            Box("EndingPoint", track, "EndingPoint", new Vector3(0, 0, 900), one);
            Box("Hurdle", track, "Untagged", new Vector3(0, 0.5f, 400), one).AddComponent<Jump>();
            ui.WhichLevelData[i] = track;
        }
    }
}
