// The host's part: the three scenes of the build list, built in code with the field values a scene file would hold.
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes
{
    /// <summary>
    /// Keys for the abilities in Level's list, so an input line names them by letter: J attack, G
    /// focus, C dash, E push, R pull, V parry.
    /// </summary>
    public const KeyCode Attack = KeyCode.J, Focus = KeyCode.G, Dash = KeyCode.C, Push = KeyCode.E, Pull = KeyCode.R, Parry = KeyCode.V;
    /// <summary>
    /// Made once in Register, so every rebuild of the main menu hands its AudioManager the same
    /// mixer, together with any values already set on it.
    /// </summary>
    static AudioMixer mixer; // the mixer asset: one for every load of scene 1

    /// <summary>
    /// Maps build indexes 0, 1 and 2 to the methods that build those scenes, and creates the shared
    /// mixer before any of them runs.
    /// </summary>
    public static void Register()
    {
        mixer = new AudioMixer { name = "Mixer" };
        Host.Register(0, Intro);
        Host.Register(1, MainMenu);
        Host.Register(2, Level);
    }

    /// <summary>
    /// Makes a GameObject holding one new component of type T and returns that component. The
    /// parent is set first, keeping local values, and the position after, so position is always
    /// world space: the player's Model, given the player's position, ends at local zero.
    /// </summary>
    public static T Add<T>(string name, Vector3 position = default, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Creates a ScriptableObject of type T and fills its fields by name through Host.Set, as an
    /// inspector would; with no pairs the asset keeps its defaults.
    /// </summary>
    public static T Asset<T>(params (string field, object value)[] fields) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        foreach (var (field, value) in fields) Host.Set(asset, field, value);
        return asset;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A silent mono clip at 44100 Hz whose length is the given seconds, cut to whole samples: 0.3
    /// s gives 13230 samples, read back as 0.3 s.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    static void Intro()
    {
        IntroLogoAnim intro = Add<IntroLogoAnim>("Intro");
        intro.image = Add<Image>("Logo");
        intro.panel = new GameObject("Panel");
        intro.vp = Add<VideoPlayer>("Video");
        intro.vp.clip = new VideoClip(0.25);
        intro.offSprite = new Sprite { name = "LogoOff" };
        intro.onSprite = new Sprite { name = "LogoOn" };
    }

    static void MainMenu()
    {
        Add<MainMenuBehaviour>("Main Menu");
        AudioManager audio = Add<AudioManager>("Audio Manager");
        audio.mixer = mixer;
        // Each slider is both stored on the settings controller and wired to call the matching
        // AudioManager setter whenever its value changes.
        AudioSettingsUIController settings = Add<AudioSettingsUIController>("Audio Settings");
        settings.audioManager = audio;
        (settings.masterSlider = Add<Slider>("Master")).onValueChanged.AddListener(audio.SetMasterVolume);
        (settings.sfxSlider = Add<Slider>("Sfx")).onValueChanged.AddListener(audio.SetSfxVolume);
        (settings.musicSlider = Add<Slider>("Music")).onValueChanged.AddListener(audio.SetMusicVolume);
        (settings.uiSfxSlider = Add<Slider>("UI Sfx")).onValueChanged.AddListener(audio.SetUISfxVolume);
        VolumeManager volume = Add<VolumeManager>("Volume Manager");
        volume.audioManager = audio;
        volume.audioMixer = audio.mixer;
        MusicManager music = Add<MusicManager>("Music Manager");
        music.gameObject.AddComponent<AudioSource>();
        music.soundtracks = new[] { Clip("Soundtrack 1", 2), Clip("Soundtrack 2", 3) };
    }

    static void Level()
    {
        // A 100×1×100 floor centred at y -0.5, so its top is at y 0.
        Box(new GameObject("Floor"), new Vector3(100, 1, 100)).transform.position = new Vector3(0, -0.5f, 0);

        // Tagged MainCamera so Camera.main finds it; each frame this object is sent OnRenderImage,
        // which any behaviour on it, the camera effect and post-processing controller included,
        // can handle.
        Camera camera = Add<Camera>("Main Camera", new Vector3(0, 6, -10));
        camera.tag = "MainCamera";
        camera.transform.LookAt(new Vector3(0, 1, 5));
        PostProcessVolume volume = camera.gameObject.AddComponent<PostProcessVolume>();
        volume.profile = ScriptableObject.CreateInstance<PostProcessProfile>();
        volume.profile.AddSettings<Bloom>();
        volume.profile.AddSettings<Grain>();
        volume.profile.AddSettings<ColorGrading>();
        volume.profile.AddSettings<Vignette>();
        volume.profile.AddSettings<DepthOfField>();
        volume.profile.AddSettings<LensDistortion>();
        Host.Set(camera.gameObject.AddComponent<PostProcessingController>(), "maxDistance", 10f);
        CameraEffect effect = camera.gameObject.AddComponent<CameraEffect>();
        effect.material = new Material();
        CinemachineFreeLook freeLook = camera.gameObject.AddComponent<CinemachineFreeLook>();

        // Status finds the player by this tag; at y 1 its 2-unit-high box spans y 0 to 2, resting
        // on the floor's top.
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Rigidbody>();
        Box(player, new Vector3(1, 2, 1));
        PlayerController controller = player.AddComponent<PlayerController>();
        Host.Set(controller, "cinemachineFreeLook", freeLook);
        // One PushAndPull2 asset serves both the E and R entries, so the two keys share its
        // settings and any state it keeps.
        PushAndPull2 pushAndPull = Asset<PushAndPull2>(("manaCost", 5f), ("minDistance", 2f), ("moveForce", 4f), ("enemyMoveForce", 0.5f), ("endDistance", 9f), ("range", 6f));
        controller.abilities = new List<AbilitieAndCode>
        {
            new AbilitieAndCode { ability = Asset<global::Attack>(("damage", 20f), ("attackRange", 2.5f)), code = Attack },
            new AbilitieAndCode { ability = Asset<global::Focus>(("manaCost", 20f), ("timeFraction", 0.5f), ("timeFocus", 3f)), code = Focus },
            new AbilitieAndCode { ability = Asset<global::Dash>(("manaCost", 20f), ("moveForce", 15f), ("immortalityTimer", 0.5f)), code = Dash },
            new AbilitieAndCode { ability = pushAndPull, code = Push },
            new AbilitieAndCode { ability = pushAndPull, code = Pull },
            new AbilitieAndCode { ability = Asset<global::Parry>(), code = Parry },
        };
        CharacterMovement movement = player.AddComponent<CharacterMovement>();
        Host.Set(movement, "playerSpeed", 300f);
        Host.Set(movement, "jumpForce", 20f);
        Host.Set(movement, "GroundDis", 1.1f);
        Host.Set(movement, "cameraTransform", camera.transform);
        Health health = player.AddComponent<Health>();
        health.hp = 100;
        health.needles = 3;
        health.deathPos = player.transform.position;
        Host.Set(health, "timer", 1f);
        Mana mana = player.AddComponent<Mana>();
        Host.Set(mana, "regenRate", 5f);
        player.AddComponent<CharacterAnimationController>();
        // The Animator, PlayerAnimationController, sounds and their AudioSource share this child,
        // so Program's AnimationEvents reaches the Animator through the controller and its
        // SendMessage reaches every behaviour here.
        Animator model = Add<Animator>("Model", player.transform.position, player.transform);
        model.gameObject.AddComponent<PlayerAnimationController>();
        model.gameObject.AddComponent<AudioSource>();
        PlayerAnimationSounds sounds = model.gameObject.AddComponent<PlayerAnimationSounds>();
        Host.Set(sounds, "footsteps", new[] { Clip("Step 1", 0.3f), Clip("Step 2", 0.3f) });
        Host.Set(sounds, "sounds", new[] { Clip("Jump", 0.5f), Clip("Dash", 0.5f) });

        // The Intent text is tagged PushPullText, which Status prints as intent, and the health
        // and mana events are wired to the UI's update handlers.
        UIController ui = Add<UIController>("HUD");
        Add<Text>("Intent").tag = "PushPullText";
        Add<Text>("Needles").tag = "NeedleCounter";
        ui.health = health;
        ui.mana = mana;
        ui.cameraEffect = effect;
        ui.healthBar = Add<Image>("Health Bar");
        ui.manaBar = Add<Image>("Mana Bar");
        health.onHealthUpdated.AddListener(ui.OnHealthUpdated);
        mana.onManaUpdated.AddListener(ui.OnManaUpdated);
        // The dialog controller's text object is the TextMeshPro text whose contents Status prints
        // as dialog.
        Add<DialogUIController>("Dialog UI").textObject = Add<TextMeshProUGUI>("Dialog Text");

        Enemy(new Vector3(0, 1, 15), player.transform);

        // A unit cube at y 0.5 rests on the floor three units in front of the player; its Box tag
        // is the one the plate accepts.
        BoxScript box = Add<BoxScript>("Box", new Vector3(0, 0.5f, 3));
        box.tag = "Box";
        box.boxNumber = 1;
        box.gameObject.AddComponent<Rigidbody>();
        Box(box.gameObject, Vector3.one);
        box.gameObject.AddComponent<Renderer>();
        // Triggers sits on the plate itself, while PressurePlate2 and a 2×1×2 trigger collider sit
        // on Plate Trigger, its only child, which GetChild(0) fetches.
        Triggers plate = Add<Triggers>("Pressure Plate", new Vector3(0, 0.5f, 10));
        Host.Set(Add<PressurePlate2>("Plate Trigger", plate.transform.position, plate.transform), "acceptedTags", new List<string> { "Box" });
        Box(plate.transform.GetChild(0).gameObject, new Vector3(2, 1, 2), true);
        // A solid 3×0.5×3 collider with a taller trigger over it; its ConditionChecker lists the
        // plate under conditionsAND, and it runs from (6, 0, 10) to (6, 0, 20), 10 units, at speed
        // 1.
        MovingPlatform platform = Add<MovingPlatform>("Moving Platform", new Vector3(6, 0, 10));
        Box(platform.gameObject, new Vector3(3, 0.5f, 3));
        Box(platform.gameObject, new Vector3(3, 2, 3), true);
        platform.conditionChecker = platform.gameObject.AddComponent<ConditionChecker>();
        Host.Set(platform.conditionChecker, "conditionsAND", new List<Triggers> { plate });
        platform.origin = new GameObject("Platform Origin").transform;
        platform.origin.position = platform.transform.position;
        platform.destination = new GameObject("Platform Destination").transform;
        platform.destination.position = new Vector3(6, 0, 20);
        platform.speed = 1;

        // The button carries Triggers and a DialogController with two messages; range 3 and
        // buttonTime 5 are set by field name, and DialogTester gets the same dialog controller.
        ButtonObject button = Add<ButtonObject>("Button", new Vector3(6, 1, 0));
        button.gameObject.AddComponent<Triggers>();
        DialogController dialog = button.gameObject.AddComponent<DialogController>();
        dialog.dialogs.Add(new DialogueMessage("Guide", "Press F to open the way."));
        dialog.dialogs.Add(new DialogueMessage("Guide", "The platform moves while the plate is pressed."));
        Host.Set(button, "range", 3f);
        Host.Set(button, "buttonTime", 5f);
        Host.Set(button, "interactButton", new GameObject("Interact"));
        Host.Set(button, "dialogueController", dialog);
        button.gameObject.AddComponent<DialogTester>().controller = dialog;

        PauseMenuBehaviour pause = Add<PauseMenuBehaviour>("Pause Menu");
        pause.menu = new GameObject("Menu");
        pause.menu.SetActive(false);
    }

    static void Enemy(Vector3 position, Transform target)
    {
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.transform.position = position;
        Box(enemy, new Vector3(1, 2, 1));
        enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<NavMeshAgent>().speed = 3;
        NavMeshAgentController agent = enemy.AddComponent<NavMeshAgentController>();
        // Waypoints are root objects five units either side of the spawn point, so they stay put
        // while the enemy walks.
        agent.waypoints.Add(Add<Waypoint>("Waypoint A", position + new Vector3(-5, 0, 0)));
        agent.waypoints.Add(Add<Waypoint>("Waypoint B", position + new Vector3(5, 0, 0)));
        enemy.AddComponent<Health>().hp = 50;
        FiniteStateMachine fsm = enemy.AddComponent<FiniteStateMachine>();
        fsm.target = target;
        Host.Set(Add<MeleeAnimationController>("Enemy Model", position, enemy.transform), "damage", 10f);
        // GetChild(0) is the Enemy Model just added, the enemy's only child, so the Animator joins
        // the MeleeAnimationController there.
        fsm.transform.GetChild(0).gameObject.AddComponent<Animator>();

        // Three states whose names Status prints. Patrol goes to Chase on CanSee (60°, 10); Chase
        // goes to Attack on IsNear 2 with weight 1, or to Patrol on a negated CanSee (180°, 14);
        // Attack goes back to Chase on a negated IsNear 2.5. The leaving limits are wider than the
        // entering ones, 2.5 against 2 and 14 against 10. The enemy starts 15 units from the
        // player, beyond 10.
        State patrol = Asset<State>(), chase = Asset<State>(), attack = Asset<State>();
        (patrol.name, chase.name, attack.name) = ("Patrol", "Chase", "Attack");
        patrol.actions = new Action[] { Asset<PatrolAction>() };
        chase.actions = new Action[] { Asset<MoveTowardsAction>(("stopDistance", 1.5f)), Asset<LookAtAction>() };
        attack.actions = new Action[] { Asset<AttackAction>(("damage", 10f), ("timerTotal", 1f)) };
        CanSeeCondition sees = Asset<CanSeeCondition>(("viewAngle", 60f), ("viewDistance", 10f));
        IsNear near = Asset<IsNear>(("distance", 2f));
        patrol.transitions = new[] { Asset<Transition>(("condition", sees), ("goalState", chase)) };
        chase.transitions = new[]
        {
            Asset<Transition>(("condition", near), ("goalState", attack), ("weight", 1)),
            Asset<Transition>(("condition", Asset<CanSeeCondition>(("viewAngle", 180f), ("viewDistance", 14f), ("negate", true))), ("goalState", patrol)),
        };
        attack.transitions = new[] { Asset<Transition>(("condition", Asset<IsNear>(("distance", 2.5f), ("negate", true))), ("goalState", chase)) };
        fsm.initialState = patrol;
    }
}
