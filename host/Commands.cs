/*
 * Drives the game from typed commands and reports what each one changed. Boot resets the engine
 * loop, points PlayerPrefs at the given file, seeds Random and registers the scenes. It then
 * redirects Console into a private StringWriter and runs the start scene for half a second. Run
 * splits a line into words, dispatches it to one action and advances one 1/30 s frame. Report then
 * appends only what differs from its last snapshot: scene name, playing music clip, and active
 * texts keyed by hierarchy path. Flush hands back everything buffered, including whatever the game
 * wrote to Console meanwhile, and empties the buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The player's hands: push, slide, stick, release, wait, show. After each line it reports what changed:
// the scene, the texts, and the log lines the game printed meanwhile.
public class Commands
{
    /// <summary>
    /// One simulated frame at 30 frames a second; Wait turns seconds into counts of this step.
    /// </summary>
    const float FRAME = 1f / 30f;

    /// <summary>
    /// Installed as Console output by Boot, so game prints and command replies share one buffer;
    /// only Flush empties it.
    /// </summary>
    readonly StringWriter m_Out = new StringWriter();
    /// <summary>
    /// The text snapshot from the previous Report, keyed by hierarchy path; the next Report
    /// compares against it so only new or changed values are printed.
    /// </summary>
    Dictionary<string, string> m_Texts = new Dictionary<string, string>();
    /// <summary>
    /// Both start empty: the first Report always prints the scene, but prints music only if a clip
    /// is already playing.
    /// </summary>
    string m_Scene = "";
    string m_Music = "";

    public static Commands Boot(string _prefsPath, int _seed)
    {
        // PlayerPrefs' path, the seed and the Console redirect are all set before the first scene
        // load, so the start scene reads the right prefs and its output lands in the buffer.
        EngineLoop.Reset();
        PlayerPrefs.FilePath = _prefsPath;
        // The same seed gives the same UnityEngine.Random sequence, so a scripted session can be
        // replayed.
        UnityEngine.Random.InitState(_seed);
        Scenes.Register();
        Commands commands = new Commands();
        Console.SetOut(commands.m_Out);
        EngineLoop.LoadScene(CommonDefine.GetSceneString(SCENE.GameStart));
        // After half a second of the start scene, Report prints and records the baseline that
        // later reports diff against.
        EngineLoop.RunSeconds(0.5f);
        commands.Report();
        return commands;
    }

    public string Run(string _line)
    {
        // Repeated blanks are dropped; a blank line returns whatever is buffered without running a
        // frame.
        string[] words = _line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) { return Flush(); }
        // Too few words (e.g. "stick left" with no numbers) throw IndexOutOfRange, and bad numbers
        // throw FormatException. Both end in the catch as one "error:" line, and the frame and
        // report below still run.
        try
        {
            switch (words[0])
            {
                case "push": Push(words); break;
                case "slide": Slide(words); break;
                case "stick": Stick(words[1], new Vector2(Num(words[2]), Num(words[3]))); break;
                case "release": Release(words[1]); break;
                case "wait": Wait(Num(words[1])); break;
                case "show": Show(); break;
                default: m_Out.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e)
        {
            // Push invokes through reflection, which wraps the game's own exception; unwrapping
            // prints the game's message instead of the wrapper's.
            if (e is TargetInvocationException && e.InnerException != null) { e = e.InnerException; }
            m_Out.WriteLine("error: " + e.Message);
        }
        // Every line, even an unknown or failed command, advances exactly one frame before the
        // report.
        EngineLoop.RunFrame(FRAME);
        Report();
        return Flush();
    }

    /// <summary>
    /// Clears the same StringBuilder, so the writer stays installed as Console output.
    /// </summary>
    public string Flush()
    {
        string s = m_Out.ToString();
        m_Out.GetStringBuilder().Clear();
        return s;
    }

    static float Num(string _s)
    {
        // Invariant culture, so "0.5" parses the same whatever the machine's locale.
        return float.Parse(_s, CultureInfo.InvariantCulture);
    }

    // push <object or component>[#n] <method> [args]
    void Push(string[] _words)
    {
        // A "#n" suffix picks the n-th match, counted from 1: "Foo#2" gives target Foo and index
        // 2; with no suffix the first match is used.
        string target = _words[1];
        int index = 1;
        int hash = target.IndexOf('#');
        if (hash >= 0)
        {
            // A non-numeric suffix throws FormatException, which Run prints as an error.
            index = int.Parse(target.Substring(hash + 1));
            target = target.Substring(0, hash);
        }
        string method = _words[2];
        string[] args = _words.Skip(3).ToArray();

        List<MonoBehaviour> found = new List<MonoBehaviour>();
        // Only active objects, in AllObjects order. On each object the first component whose
        // object name or type name equals the target and that has a fitting method is taken, so
        // one object counts at most once.
        foreach (GameObject go in EngineLoop.AllObjects().Where(o => o.activeInHierarchy))
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if ((go.name == target || mb.GetType().Name == target) && Find(mb, method, args.Length) != null)
                {
                    found.Add(mb);
                    break;
                }
            }
        }
        // With index 3 and only two matches, nothing is invoked.
        if (found.Count < index)
        {
            m_Out.WriteLine("no button " + _words[1] + " " + method);
            return;
        }
        MonoBehaviour live = found[index - 1];
        // Searching again on the chosen component returns the same method the match test found.
        MethodInfo m = Find(live, method, args.Length);
        ParameterInfo[] ps = m.GetParameters();
        object[] values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            // Enums convert from a member name (or number); everything else goes through
            // Convert.ChangeType with invariant culture. An extra word past the parameters was
            // already ruled out by the count match.
            values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
        }
        m.Invoke(live, values);
    }

    static MethodInfo Find(MonoBehaviour _mb, string _method, int _argc)
    {
        // Matches on name and parameter count only. Among same-count overloads the first one
        // reflection returns wins, and parameter types are not checked.
        return _mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == _method && m.GetParameters().Length == _argc);
    }

    // slide <slider> <value>
    void Slide(string[] _words)
    {
        // The first active object with exactly this name that carries a Slider; other objects of
        // that name without one are passed over.
        Slider slider = EngineLoop.AllObjects().Where(o => o.activeInHierarchy && o.name == _words[1])
            .Select(o => o.GetComponent<Slider>()).FirstOrDefault(s => s != null);
        if (slider == null)
        {
            m_Out.WriteLine("no slider " + _words[1]);
            return;
        }
        slider.value = Num(_words[2]);
    }

    // wait <seconds>: frame by frame, printing each text as it changes (a log line hides again after a while)
    void Wait(float _seconds)
    {
        // Rounded frame count: wait 0.5 runs 15 frames, while wait 0.01 (0.3 frames) runs none.
        for (int i = (int)Math.Round(_seconds * 30.0); i > 0; i--)
        {
            EngineLoop.RunFrame(FRAME);
            // a frame that loaded a scene is shown once the scene's objects have started, as the screen shows it
            if (EngineLoop.AllObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()).All(b => b.m_Started || !b.m_Live)) { Report(); }
        }
    }

    static TouchController StickOf(string _side)
    {
        // Any word other than "left" selects the right stick. When no active stick of that name
        // exists the result is null, so Stick and Release throw and Run prints the error.
        string name = _side == "left" ? "LeftStick" : "RightStick";
        return EngineLoop.AllObjects().Where(o => o.activeInHierarchy && o.name == name)
            .Select(o => o.GetComponent<TouchController>()).FirstOrDefault(t => t != null);
    }

    // stick left|right <x> <y>: a thumb put on the stick's centre and dragged by (x, y) of its radius
    void Stick(string _side, Vector2 _dir)
    {
        TouchController stick = StickOf(_side);
        // The thumb lands on the stick's own position, then one drag moves it 100 units per unit
        // of direction: "stick left 0.5 0" drags 50 units right. No pointer-up follows, so the
        // stick stays held across later frames.
        Vector2 centre = stick.transform.position;
        stick.OnPointerDown(new PointerEventData { position = centre });
        stick.OnDrag(new PointerEventData { position = centre + _dir * 100f });
    }

    void Release(string _side)
    {
        TouchController stick = StickOf(_side);
        // Lifting at the centre ends the touch Stick began.
        stick.OnPointerUp(new PointerEventData { position = stick.transform.position });
    }

    static string PathOf(Transform _t)
    {
        // Path from the root down: a CashText under DockCanvas becomes "DockCanvas/CashText".
        // Same-named siblings share one key, and the later one in AllObjects wins.
        return _t.parent == null ? _t.name : PathOf(_t.parent) + "/" + _t.name;
    }

    Dictionary<string, string> Texts()
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        // Zero-scaled objects are skipped along with inactive ones, because several panels are
        // hidden by scale alone. A Text is preferred over a TextMesh on the same object.
        foreach (GameObject go in EngineLoop.AllObjects().Where(o => o.activeInHierarchy && o.transform.lossyScale.x != 0f && o.transform.lossyScale.y != 0f))
        {
            Text text = go.GetComponent<Text>();
            TextMesh mesh = go.GetComponent<TextMesh>();
            string value = text != null ? text.text : mesh != null ? mesh.text : null;
            if (value != null) { texts[PathOf(go.transform)] = value; }
        }
        return texts;
    }

    static string OneLine(string _s)
    {
        // null becomes empty, and each newline becomes " | ", so a multi-line text stays on one
        // report line.
        return (_s ?? "").Replace("\n", " | ");
    }

    void Report()
    {
        if (EngineLoop.CurrentScene != m_Scene)
        {
            m_Scene = EngineLoop.CurrentScene;
            m_Out.WriteLine("scene: " + m_Scene);
        }
        // SoundMgr.I is tested with Unity's bool conversion, so a destroyed manager counts as
        // absent. A stopped or missing clip gives "", which prints "music: (none)" once.
        AudioSource bgm = SoundMgr.I ? SoundMgr.I.CurrentBgmSource : null;
        string music = bgm != null && bgm.clip != null && bgm.isPlaying ? bgm.clip.name : "";
        if (music != m_Music)
        {
            m_Music = music;
            m_Out.WriteLine("music: " + (music == "" ? "(none)" : music));
        }
        // Texts that vanish print nothing. Because the snapshot is replaced wholesale, a text that
        // reappears prints again even with its old value.
        Dictionary<string, string> now = Texts();
        foreach (KeyValuePair<string, string> kv in now)
        {
            string before;
            if (!m_Texts.TryGetValue(kv.Key, out before) || before != kv.Value)
            {
                m_Out.WriteLine("  " + kv.Key + ": " + OneLine(kv.Value));
            }
        }
        m_Texts = now;
    }

    // the scene, the flow states, the ship, what is near it, the sensor arrows, the weapons fitted, every active text
    void Show()
    {
        // Prints everything regardless of changes, and leaves m_Texts untouched, so the next
        // Report still diffs against the last one.
        m_Out.WriteLine("scene: " + EngineLoop.CurrentScene);
        foreach (string state in States()) { m_Out.WriteLine("state: " + state); }
        // The dock controller is preferred when both exist; with neither, the ship and see lines
        // are skipped.
        Transform ship = PlayerControlerDock.I ? PlayerControlerDock.I.GetPlayerTransf : PlayerControler.I ? PlayerControler.I.GetPlayerTransf : null;
        if (ship != null) { m_Out.WriteLine("ship: (" + ship.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + ship.position.y.ToString("0.0", CultureInfo.InvariantCulture) + ")"); }
        if (ship != null) { foreach (string seen in Seen(ship.position)) { m_Out.WriteLine("see: " + seen); } }
        foreach (string sensor in Sensors()) { m_Out.WriteLine("sensor: " + sensor); }
        if (MainManager.I) { m_Out.WriteLine("weapons fitted: " + MainManager.I.EquipedWeaponNum + " of " + MainManager.I.EquipWeaponMax); }
        foreach (KeyValuePair<string, string> kv in Texts()) { m_Out.WriteLine("  " + kv.Key + ": " + OneLine(kv.Value)); }
    }

    // What the screen shows around the ship in Main, nearest first: enemies, weapons lying free, cash, the
    // stage item and bombs, rescue pods and their crew, treasure, supernovas. The 15 nearest, then the targets
    // of a Voyage however far: rescue pods, treasure, the pirate, the boss.
    static IEnumerable<string> Seen(Vector2 _from)
    {
        // Contains compares exact runtime types, so a subclass of a listed type is not matched.
        // The next filter drops weapons with m_IsSet, keeping only those lying free.
        Type[] kinds = { typeof(EnemyCommonParam), typeof(WeaponData), typeof(MoneyObj), typeof(StageItem), typeof(StageBomb),
            typeof(RescuePod), typeof(Human), typeof(Treasure), typeof(Supernova) };
        List<GameObject> seen = EngineLoop.AllObjects()
            .Where(o => o.activeInHierarchy && o.GetComponents<MonoBehaviour>().Any(mb => kinds.Contains(mb.GetType())))
            .Where(o => { WeaponData w = o.GetComponent<WeaponData>(); return w == null || !w.m_IsSet; })
            .OrderBy(o => Vector2.Distance(_from, o.transform.position))
            .ToList();
        // With 20 objects found, the nearest 15 are listed, followed by only those of the
        // remaining 5 that IsTarget accepts, still in distance order.
        return seen.Take(15).Concat(seen.Skip(15).Where(IsTarget)).Select(o => NameAndPosition(o.transform));
    }

    static bool IsTarget(GameObject _o)
    {
        EnemyCommonParam enemy = _o.GetComponent<EnemyCommonParam>();
        // Components are tested with Unity's bool conversion: an object with a RescuePod or
        // Treasure counts, as does an enemy whose number is Pirate or BossCircle.
        return _o.GetComponent<RescuePod>() || _o.GetComponent<Treasure>()
            || enemy && (enemy.MyEnmeyNo == EnemyNo.Pirate || enemy.MyEnmeyNo == EnemyNo.BossCircle);
    }

    // the sensor arrows on screen (toward the treasure and the weapons lying free in a Voyage): what each points at
    static IEnumerable<string> Sensors()
    {
        // m_TargetTransf is non-public and read by reflection. The later Where drops arrows whose
        // target is unset or destroyed.
        FieldInfo target = typeof(WeaponSensorEffect).GetField("m_TargetTransf", BindingFlags.Instance | BindingFlags.NonPublic);
        return EngineLoop.AllObjects().Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<WeaponSensorEffect>()).Where(s => s != null)
            .Select(s => (Transform)target.GetValue(s)).Where(t => t)
            .Select(NameAndPosition);
    }

    static string NameAndPosition(Transform _t)
    {
        // Instantiated copies lose their "(Clone)" suffix. Positions print with one decimal in
        // invariant culture, so (2.96, -1.54) prints as (3.0, -1.5).
        return _t.name.Replace("(Clone)", "") + " (" + _t.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + _t.position.y.ToString("0.0", CultureInfo.InvariantCulture) + ")";
    }

    // the current state of every live state machine (StateObjectBase), as "Owner.State"
    public static IEnumerable<string> States()
    {
        foreach (GameObject go in EngineLoop.AllObjects())
        {
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                // Scans every object, active or not. Any component with a public IsCurrentState
                // counts, and its first parameter's enum is tried value by value. A value whose
                // call throws is treated as not current, and each value that answers true yields
                // its own line.
                MethodInfo isCurrent = mb.GetType().GetMethod("IsCurrentState");
                if (isCurrent == null) { continue; }
                Type stateType = isCurrent.GetParameters()[0].ParameterType;
                foreach (object s in Enum.GetValues(stateType))
                {
                    bool current = false;
                    try { current = (bool)isCurrent.Invoke(mb, new[] { s }); } catch (TargetInvocationException) { }
                    if (current) { yield return mb.GetType().Name + "." + s; }
                }
            }
        }
    }
}
