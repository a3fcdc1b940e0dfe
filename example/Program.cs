// The host's part: builds the battle scene in code, as the engine would load it from a scene file, then runs
// the commands read from standard input (frames, key, click, call, set, show).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BE;
using BE_UI;
using Pathfinding;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Example
{
    // Briefings per mission: t = tap, w = waitEvent (":Event" wires its trigger to setWaitEvent), d = onDemand.
    static readonly Dictionary<string, string> briefings = new Dictionary<string, string> {
        { "Mission1_1", "t t t w:ShowMenu w t w:WaveStarted t d d" },
        { "Mission1_2", "t w:UseAbility t" },
        { "Mission1_5", "t t w:TurretCreate t" },
        { "Mission1_7", "t t w:ShowMenu w:BuildPlatformOnMouseUp t t" },
        { "Mission1_8", "t t w:ShowMenu w w t t" },
        { "Mission2_2", "t t t d d d" },
        { "Mission2_5", "t t t t d" },
        { "Mission2_6", "t t t d" },
        { "Mission2_7", "t w t" },
        { "Mission2_8", "t t t t t t d d" },
        { "Mission3_1", "t t t t t d" },
    };

    /// <summary>
    /// Builds the mission's scene from nothing. Roots start inactive and are switched on together
    /// near the end, so by Unity rules no Awake or OnEnable runs until every reference has been
    /// wired. TDDatabase must hold a scene named mission, and briefings must hold a key for it. The
    /// Mission root also needs a MissionEvents type of that name in SceneGame's assembly.
    /// </summary>
    public static void Build(string mission)
    {
        // A reset host and a fixed random seed make the same command list replay the same run.
        EngineHost.Reset();
        UnityEngine.Random.InitState(7);
        // First throws if no scene matches. The id is written through PlayerPrefs, so
        // BESetting.ActiveSceneID reads it back from there.
        BESetting.ActiveSceneID = TDDatabase.Scenes.First(s => s.scene == mission).id;
        var roots = new List<GameObject>();
        // Every root is created inactive and recorded in roots, which the final activation loop
        // walks in creation order.
        Func<string, GameObject> root = n => { var g = new GameObject(n); g.SetActive(false); roots.Add(g); return g; };

        // Prefabs are inactive and never added to roots, so they stay as templates. Pooled copies,
        // such as the flash that Flash spawns through BEObjectPool, are what get activated.
        var healthBar = Prefab("HealthBar");
        var bar = healthBar.AddComponent<UIOverdriveBar>();
        bar.Shield = Obj("Shield", healthBar).AddComponent<Slider>();
        bar.Button = Obj("Button", healthBar).AddComponent<Button>();
        var flash = Prefab("Flash");
        flash.AddComponent<Flash>();
        var watermark = new Texture2D(64, 32) { name = "Watermark" };
        watermark.SetPixels(Enumerable.Repeat(Color.white, 64 * 32).ToArray());

        Box(root("Obstacle"), new Vector3(10.5f, 0, 3.5f), new Vector3(1, 2, 5));
        Box(root("Rock"), new Vector3(21.5f, 1, 0), Vector3.one);

        var cam = root("MainCamera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>().backgroundColor = new Color(0.2f, 0.4f, 0.6f);
        var share = cam.AddComponent<SharePlugin>();
        share.watermark = watermark;
        SetField(share, "faceBookPage", "https://facebook.example/towers");

        var canvasGo = root("Canvas");
        var canvas = canvasGo.AddComponent<Canvas>();
        var inGame = Obj("UIInGame", canvasGo);
        inGame.AddComponent<UIInGame>();
        var overlay = Obj("UIOverlay", canvasGo);
        var info = Obj("UIInfo", canvasGo);

        var be = root("BE");
        var game = be.AddComponent<SceneGame>();
        game.LifeStart = 10;
        game.goUIInfo = info;
        var spawn = be.AddComponent<BESpawn>();
        spawn.Waves = Enumerable.Range(0, 3).Select(i => new BEWave { duration = 5 }).ToList();
        spawn.uiInGame = inGame;
        // Wire gives WaveButton a Button, so the command "click UIInGame/WaveButton" starts the
        // next wave through BESpawn.
        Wire(Obj("WaveButton", inGame), spawn.OnButtonNextWave);
        // The array order gives the ids used by BEAudioManager.SoundPlay(int): 0 is start, 2 is
        // sell, 6 is click.
        be.AddComponent<BEAudioManager>().clips = "start build sell upgrade win lose click".Split(' ').Select(n => new AudioClip { name = n }).ToArray();
        var sound = be.AddComponent<SoundManager>();
        sound.music = Obj("Music", be).AddComponent<AudioSource>();
        sound.sound = Obj("Sound", be).AddComponent<AudioSource>();
        be.AddComponent<TimeMachine>();
        be.AddComponent<WindowRotator>();
        be.AddComponent<AbilityManager>().abilityButtons = new[] { Obj("Ability1", inGame), Obj("Ability2", inGame) };
        Fill(be.AddComponent<SupportManager>());
        var hard = be.AddComponent<UIBattleHard>();
        Fill(hard);
        // Fill creates shopPanel as an ordinary child, which starts active, so it is switched off
        // here to start hidden.
        hard.shopPanel.SetActive(false);
        var od = be.AddComponent<OverdriveDefault>();
        od.prefUI = healthBar;
        od.activeParticles = Prefab("Particles");
        od.flash = flash;
        od.activateSound = new AudioClip { name = "overdrive" };
        be.AddComponent<PathVisualizationDefault>().height = 0.5f;
        var astar = be.AddComponent<AstarPath>();
        astar.graph.width = 24;
        astar.graph.depth = 12;
        astar.graph.center = new Vector3(12, 0, 7);
        var shot = be.AddComponent<ShareScreenshoot>();
        shot.canvas = canvas;
        shot.watermark = watermark;

        var battleUI = root("BattleUI");
        battleUI.tag = "BattleUI";
        var arrow = battleUI.AddComponent<TutorialAutoArrow>();
        Fill(arrow);
        arrow.arrow.SetActive(false);
        var popup = battleUI.AddComponent<UICirclePopup>();
        popup.turretButtons = new[] { Obj("TurretButton0", battleUI, new Vector3(100, 50, 0)), Obj("TurretButton1", battleUI, new Vector3(150, 50, 0)) };
        // The buttons stack at 50-unit steps: PlatformBuild at y 100, DamDrag at 150, DamBuild at
        // 200.
        popup.buttons = new[] { "PlatformBuild", "DamDrag", "DamBuild" }.Select((n, i) => Obj(n, battleUI, new Vector3(100, 100 + 50 * i, 0))).ToArray();

        // The mission name is looked up as a type in SceneGame's assembly and cast to
        // MissionEvents. The briefing triggers below capture this component.
        var missionEvents = (MissionEvents)root("Mission").AddComponent(typeof(SceneGame).Assembly.GetType(mission));
        var messages = be.AddComponent<MessageController>();
        messages.messagePanel = Obj("MessagePanel", canvasGo);
        messages.messageText = Obj("MessageText", messages.messagePanel).AddComponent<Text>();
        Wire(Obj("Tap", messages.messagePanel), messages.OnTap);
        // Each spec's first letter picks the type: t is tap, w is waitEvent, and anything else is
        // onDemand. For "w:ShowMenu", Substring(2) passes "ShowMenu" to setWaitEvent. This assumes
        // the colon sits right after the letter.
        messages.messages = briefings[mission].Split(' ').Select((spec, i) => {
            var m = Obj("Message" + i, be).AddComponent<BriefingMessage>();
            m.type = spec[0] == 't' ? BriefingTypeEnum.tap : spec[0] == 'w' ? BriefingTypeEnum.waitEvent : BriefingTypeEnum.onDemand;
            m.textVariants = new[] { mission + " briefing " + i };
            if (spec.Contains(':')) {
                m.triggerEvent = new UnityEvent();
                // The lambda captures this message's own spec, so each trigger sends its own event
                // name.
                m.triggerEvent.AddListener(() => missionEvents.setWaitEvent(spec.Substring(2)));
            }
            return m;
        }).ToArray();

        var instruction = Obj("UIInstruction", canvasGo, new Vector3(0, 2000, 0)).AddComponent<UIInstruction>();
        instruction.images = Enumerable.Range(0, 3).Select(i => Obj("Page" + i, instruction.gameObject)).ToArray();
        instruction.UIInGame = inGame;
        instruction.UIOverlay = overlay;
        // Fill only fills fields that are still null. Because images, UIInGame and UIOverlay are
        // assigned first, they keep these values.
        Fill(instruction);
        // Fill makes abilityHint an active child, so it is hidden here to start off.
        instruction.abilityHint.gameObject.SetActive(false);
        // ButtonSkip, ButtonNext and ButtonGotIt were created by Fill as plain objects. Wire adds
        // their Button and hooks up the handler.
        Wire(instruction.ButtonSkip, instruction.OnButtonSkip);
        Wire(instruction.ButtonNext, instruction.OnButtonNext);
        Wire(instruction.ButtonGotIt, instruction.OnButtonGotIt);

        var message = Obj("UIMessage", canvasGo).AddComponent<UIMessage>();
        Fill(message);
        Wire(Obj("ButtonOk", message.gameObject), message.OnButtonOk);
        Wire(Obj("ButtonCancel", message.gameObject), message.OnButtonCancel);

        var option = Obj("UIOption", canvasGo).AddComponent<UIOption>();
        Fill(option);
        Wire(option.buttonExit.gameObject, option.OnButtonMenu);
        Wire(option.buttonRestart.gameObject, option.OnButtonRestart);
        Wire(Obj("ButtonConfirm", option.confirm.gameObject), option.OnConfirm);
        Wire(Obj("ButtonDecline", option.confirm.gameObject), option.OnDecline);
        Wire(Obj("ButtonContinue", option.gameObject), option.OnButtonContinue);

        var result = Obj("UIResult", canvasGo).AddComponent<UIResult>();
        // Five stars spaced 100 apart from x -200: star 0 at -200, star 4 at 200.
        result.stars = Enumerable.Range(0, 5).Select(i => Obj("Star" + i, result.gameObject, new Vector3(-200 + 100 * i, 60, 0)).AddComponent<Image>()).ToArray();
        Fill(result);
        Wire(result.ButtonMenu, result.OnButtonMenu);
        Wire(result.ButtonRetry, result.OnButtonRetry);
        Wire(result.ButtonNext, result.OnButtonNext);
        // shareButton is of a Component type, so Fill already added a Button to it and its onClick
        // is used directly.
        result.shareButton.onClick.AddListener(result.ShowShareImage);
        // These panels are created by Fill just above. Without that, Obj would have no parent
        // transform to attach to.
        Wire(Obj("WatchAd", result.doublerPanel), result.ShowRewardedAd);
        Wire(Obj("BuySupport", result.supportPanel), result.BuySupport);
        Wire(Obj("BuySupportPack", result.supportPackPanel), result.BuySupportPack);

        Obj("UILoading", canvasGo).AddComponent<UILoading>();
        Fill(Obj("SharingUI", canvasGo).AddComponent<SharingUI>());

        var platformsRoot = root("Platforms");
        // Tower types follow the platform index. Only the third tower gets BETurretManual. Each
        // Overdrive carries one overdriveSpeed buff of 0.5.
        var platforms = new[] { new Vector3(3, 0, 9), new Vector3(8, 0, 11), new Vector3(14, 0, 9) }.Select((p, i) => {
            var platform = Obj("Platform" + (i + 1), platformsRoot, p).AddComponent<Platform>();
            var tower = Obj("Tower" + (i + 1), platform.gameObject);
            platform.turret = tower.AddComponent<BETurret>();
            platform.turret.platform = platform;
            platform.turret.Type = i;
            if (i == 2) tower.AddComponent<BETurretManual>();
            tower.AddComponent<Overdrive>().buffs = new[] { new WeaponBuff { stat = WeaponBuff.Stat.overdriveSpeed, value = 0.5f } };
            return platform;
        }).ToArray();
        // Links platforms 1–2 and 2–3 both ways; 1 and 3 are not linked. A flash from Platform1
        // reaches Platform2 and may jump on to Platform3. The reached list in Flash keeps it from
        // going back.
        for (int i = 0; i < 2; i++) {
            platforms[i].connections.Add(platforms[i + 1]);
            platforms[i + 1].connections.Add(platforms[i]);
        }

        var path = root("Path");
        var visualization = path.AddComponent<PathVisualization>();
        visualization.line = path.AddComponent<LineRenderer>();
        visualization.seeker = path.AddComponent<Seeker>();
        var bePath = path.AddComponent<BEPath>();
        // With visibleFromWave 1, the path line stays hidden until wave 1 ends.
        bePath.visibleFromWave = 1;
        visualization.Init(new Vector3(5, 0, 1.5f), new Vector3(16, 0, 1.5f), bePath);

        var lights = root("Lights");
        // The Lights root is left out of the activation loop, so PrePassLights and Light2 stay
        // inactive.
        Obj("Light1", lights, new Vector3(0, 5, 0)).AddComponent<PrePassLights>();
        var light2 = Obj("Light2", lights, new Vector3(10, 4, 5)).AddComponent<Light>();
        light2.color = Color.red;
        light2.intensity = 2;
        root("Rotator").AddComponent<RotateOverTime>().angleY = 90;

        // Roots activate in creation order. BE's singletons therefore wake before Mission,
        // Platforms and Path, which come later.
        foreach (var g in roots) g.SetActive(g != lights);

        // The border is built after activation on a new active object. Its beacon and gate prefabs
        // stay inactive templates.
        var border = new GameObject("Border").AddComponent<MepBorderSide>();
        border.CreateLine(Vector3.zero, new Vector3(23, 0, 0), Prefab("Beacon"), 5);
        border.AddGate(new Vector3(5, 0, 1.5f), new Vector3(16, 0, 1.5f), 3, Prefab("EnterGate"), Prefab("ExitGate"));
    }

    /// <summary>
    /// An inactive object that is not added to roots, so nothing in Build switches it on.
    /// </summary>
    static GameObject Prefab(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    /// <summary>
    /// Because SetParent keeps local values, position is relative to parent. It defaults to the
    /// parent's origin.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, Vector3 position = default(Vector3))
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = position;
        return g;
    }

    static void Box(GameObject g, Vector3 position, Vector3 size)
    {
        g.transform.position = position;
        g.AddComponent<BoxCollider>().size = size;
    }

    /// <summary>
    /// An existing Button is reused. Calling Wire twice on one object adds a second listener rather
    /// than replacing the first.
    /// </summary>
    static void Wire(GameObject g, UnityAction action)
    {
        (g.GetComponent<Button>() ?? g.AddComponent<Button>()).onClick.AddListener(action);
    }

    /// <summary>
    /// Reaches private fields too. GetField returns null for an unknown name, so the SetValue call
    /// then throws.
    /// </summary>
    static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Each empty field that names a scene object gets a child of that name, as the scene file would hold.
    static void Fill(Component c)
    {
        // DeclaredOnly limits this to public fields declared on the component's own class.
        // Inherited fields, arrays and other types are left as they are.
        foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
            if (f.GetValue(c) != null) continue;
            if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
            else if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
            else if (typeof(Component).IsAssignableFrom(f.FieldType)) {
                var child = Obj(f.Name, c.gameObject);
                // Transform cannot be added as a component, so the new child's own transform is
                // used. Other component types are added to a child named after the field.
                f.SetValue(c, f.FieldType == typeof(Transform) ? child.transform : child.AddComponent(f.FieldType));
            }
        }
    }

    /// <summary>An object by name or by a path of names ("UIResult/ButtonNext"), active ones first.</summary>
    public static GameObject Find(string path)
    {
        // The path is reversed and matched upward through the parents. "UIResult/ButtonNext" needs
        // an object named ButtonNext whose parent is UIResult. Ancestors above the path are not
        // checked.
        var names = path.Split('/').Reverse().ToArray();
        // FindObjectsOfTypeAll also returns inactive objects and prefab templates. The sort puts
        // active ones first, and FirstOrDefault gives null when nothing matches.
        return Resources.FindObjectsOfTypeAll<GameObject>().Where(g => {
            var t = g.transform;
            foreach (var n in names) {
                if (t == null || t.name != n) return false;
                t = t.parent;
            }
            return true;
        }).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
    }

    public static void Run(string line)
    {
        // A token is either a double-quoted run, with the quotes dropped and spaces kept, or a run
        // of non-space characters. So `click "A B"` yields click and A B.
        var args = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        // Blank lines and lines starting with # are ignored.
        if (args.Length == 0 || args[0].StartsWith("#")) return;
        switch (args[0]) {
        case "frames":
            // A count of zero or less runs no frames.
            for (int i = int.Parse(args[1]); i > 0; i--) EngineHost.Frame();
            break;
        case "key":
            // The name must match a KeyCode member exactly, or Enum.Parse throws and Main reports
            // the error.
            EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1]));
            break;
        case "click":
            var button = Find(args[1]);
            // Hidden buttons are reported instead of clicked. The found object must carry a
            // Button.
            if (button.activeInHierarchy) button.GetComponent<Button>().onClick.Invoke();
            else Console.WriteLine(args[1] + " is hidden");
            break;
        case "call":
            Call(args[1], args[2], args.Skip(3).ToArray());
            break;
        case "set":
            Set(args[1], args[2], args[3]);
            break;
        case "show":
            Show(Find(args[1]).transform, "");
            break;
        default:
            Console.WriteLine("Unknown command: " + args[0]);
            break;
        }
    }

    /// <summary>
    /// Covers static and instance members of any visibility. Used for both the member lookups in
    /// Targets and those in Call and Set.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    // A scene object and its components, or a type followed by static then instance members ("PlayerInfo.Instance").
    static IEnumerable<object> Targets(string target)
    {
        // A scene object comes back first as itself, then as each of its components in order. Call
        // and Set take the first of these that has the member.
        var go = Find(target);
        if (go != null) return new object[] { go }.Concat(go.GetComponents<Component>());
        var parts = target.Split('.');
        // First throws if no type in SceneGame's assembly has that name.
        var type = typeof(SceneGame).Assembly.GetTypes().First(t => t.Name == parts[0]);
        object value = null;
        foreach (var member in parts.Skip(1)) {
            var m = type.GetMember(member, All).First();
            // Each part is read on the previous value, with null for the first, so only the first
            // member can be static. For "PlayerInfo.Instance", Instance is read statically and the
            // next part would use its runtime type.
            value = m is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)m).GetValue(value);
            type = value.GetType();
        }
        // A bare type name leaves value null and returns the Type, so Call and Set then use static
        // members.
        return new[] { value ?? type };
    }

    public static object Call(string target, string method, params string[] args)
    {
        foreach (var t in Targets(target)) {
            var type = t as Type ?? t.GetType();
            // Picks the first method with that name that takes at least as many parameters as were
            // given, where every parameter beyond them has a default.
            var m = type.GetMethods(All).FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length
                && x.GetParameters().Skip(args.Length).All(p => p.HasDefaultValue));
            if (m == null) continue;
            // Given arguments are converted to each parameter's type. Missing ones take the
            // parameter's default value.
            var values = m.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            // A Type target invokes a static method. Exceptions thrown inside come wrapped, and
            // Main prints the inner message.
            return m.Invoke(t is Type ? null : t, values);
        }
        throw new ArgumentException("No method " + method + " on " + target);
    }

    public static void Set(string target, string member, string value)
    {
        foreach (var t in Targets(target)) {
            var type = t as Type ?? t.GetType();
            var m = type.GetMember(member, All).FirstOrDefault(x => x is FieldInfo || x is PropertyInfo);
            if (m is FieldInfo f) f.SetValue(t is Type ? null : t, Convert(value, f.FieldType));
            else if (m is PropertyInfo p) p.SetValue(t is Type ? null : t, Convert(value, p.PropertyType));
            else continue;
            return;
        }
        throw new ArgumentException("No member " + member + " on " + target);
    }

    static object Convert(string s, Type type)
    {
        // Tried in order: enum name, then Vector3, then scene object by path, then a component
        // found on that object, then ChangeType with invariant culture.
        if (type.IsEnum) return Enum.Parse(type, s);
        if (type == typeof(Vector3)) {
            // "(1.5, 0, 2)" loses its parentheses, splits on commas and parses to 1.5, 0 and 2. It
            // needs three numbers.
            var v = s.Trim('(', ')').Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        if (type == typeof(GameObject)) return Find(s);
        if (typeof(Component).IsAssignableFrom(type)) return Find(s).GetComponent(type);
        return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Rounds to three decimals, so 1.23456 prints as "1.235" and 2 as "2". Adding 0.0 turns a
    /// negative zero into zero, so it prints as "0".
    /// </summary>
    static string F(float v) { return (Math.Round(v, 3) + 0.0).ToString("0.###", CultureInfo.InvariantCulture); }
    static string F(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }
    static string F(Color c) { return "rgba(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }

    // One line per object with its visible state, then its children, active or not.
    static void Show(Transform t, string indent)
    {
        // The inactive mark uses activeSelf. A child of an inactive parent is only marked when it
        // is switched off itself.
        var s = indent + t.name + (t.gameObject.activeSelf ? "" : " [inactive]");
        // Position and rotation are world values, while scale is local. Each is printed only when
        // it differs from zero or one.
        if (t.position != Vector3.zero) s += " pos " + F(t.position);
        if (t.rotation.eulerAngles != Vector3.zero) s += " rot " + F(t.rotation.eulerAngles);
        if (t.localScale != Vector3.one) s += " scale " + F(t.localScale);
        foreach (var c in t.gameObject.GetComponents<Component>()) {
            if (c is Text text) s += " text \"" + text.text + "\"";
            else if (c is Image image) s += " color " + F(image.color) + (image.sprite ? " sprite " + image.sprite.name : "");
            else if (c is Toggle toggle) s += " isOn " + toggle.isOn;
            else if (c is Slider slider) s += " value " + F(slider.value) + "/" + F(slider.maxValue);
            else if (c is Canvas canvas) s += " enabled " + canvas.enabled;
            else if (c is Light light) s += " light " + F(light.color) + " x" + F(light.intensity);
            else if (c is BETurret turret) s += " buffs [" + string.Join(", ", turret.buffs.Select(b => b.stat + " " + F(b.value))) + "]";
            else if (c is LineRenderer line) s += " line " + (line.enabled ? "shown " : "hidden ") + F(line.material.color)
                + " " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => F(line.GetPosition(i))));
        }
        Console.WriteLine(s);
        // Recurses into every child, indenting two spaces per level.
        foreach (Transform child in t) Show(child, indent + "  ");
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        bool quit = false;
        // After something calls Application.Quit, the loop stops before reading the next line.
        Application.quitting += () => quit = true;
        Example.Build(args.Length > 0 ? args[0] : "Mission1_1");
        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            // Echoes each command before its output, so the printed lines can be matched to their
            // commands.
            Console.WriteLine("> " + line);
            try {
                Example.Run(line);
            } catch (Exception e) {
                // Reflection wraps errors from Call and Set, so the inner exception's message is
                // printed when there is one.
                Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
            }
        }
        return 0;
    }
}
