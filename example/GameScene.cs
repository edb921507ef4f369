/*
 * Builds the whole game scene in code and starts a run in it. Load resets global timing, random
 * and restart state, registers Build under the scene name, loads the scene, runs the engine and
 * then looks up the GameManager; Start adds a press of the start button. Build creates each object
 * and links the components to one another field by field. Each prefab that GameManager pools is
 * made as an inactive, unparented object. The two material arrays are the only state shared across
 * methods: Build fills them first, and RailBox hands them to the colored rail prefab.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scene "Game" in code, as the scene file would: the game's objects with their scripts and
/// the prefabs that GameManager pools. Art is left blank.
///
/// Track layout along z: a rail box's root stands 10 past the end of its solid 20-long rail, and its
/// trigger starts at that end, so the ball enters it as it rolls onto the next rail. The pin box it
/// places at its root then stands on the first half of the next rail, pins first and its trigger
/// after them; the rail's own pattern stands on its second half. makePos is three rails ahead, where
/// the track ends. A black-hole rail box is laid out the same way, with a hole before its last 10 of
/// rail.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Four materials each. Every colored rail's RailColorChange gets these same arrays, not
    /// copies.
    /// </summary>
    static Material[] neonPattern, greenNeonPattern;

    /// <summary>
    /// Starts the app afresh, so that a run repeats, then loads the scene and shows its menu for half
    /// a second.
    /// </summary>
    public static GameManager Load()
    {
        // Resets global state that an earlier load in the same process may have changed: the
        // random seed, the time scale, the physics step of 0.02 s (50 steps a game second) and the
        // restart flag.
        UnityEngine.Random.InitState(1);
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
        SceneControl.reStart = false;
        // Build is registered under the same name that the next line loads, so the load can run
        // it.
        SceneManager.Register("Game", Build);
        SceneManager.LoadScene("Game");
        Engine.Run(0.5f);
        // Build returns nothing, so the GameManager it added is looked up in the loaded scene.
        return UnityEngine.Object.FindObjectOfType<GameManager>();
    }

    /// <summary>
    /// Loads the scene and presses the start button as a player would.
    /// </summary>
    public static GameManager Start()
    {
        GameManager gameManager = Load();
        // Invoking onClick runs the button's listeners, among them the one Build adds, which
        // switches on the camera, ball, score box and pause button.
        gameManager.startButton.onClick.Invoke();
        return gameManager;
    }

    /// <summary>
    /// Materials come first because RailBox reads them when the colored rail box prefab is made
    /// below. The ball, camera and guide come before the objects that hold references to them.
    /// </summary>
    public static void Build()
    {
        neonPattern = Materials("Neon");
        greenNeonPattern = Materials("GreenNeon");
        RenderSettings.skybox = new Material(Shader.Find("Skybox/Procedural"));
        Transform canvas = Make("Canvas").transform;
        Transform world = Make("GameObjects").transform;

        // Made inactive, half a unit above the rail tops at y 0; the start button's listener
        // switches it on.
        GameObject ball = Make("Ball", world, 0, 0.5f, 0, false);
        ball.tag = "Player";
        Rigidbody ballBody = ball.AddComponent<Rigidbody>();
        ballBody.mass = 60;
        PlayerControl player = ball.AddComponent<PlayerControl>();
        player._sphereCollider = ball.AddComponent<SphereCollider>();
        player.railEffect = Effect("RailEffect", 0.5f);
        player.coinEffect = Effect("CoinEffect", 0.5f);
        player.pushEffect = Effect("PushEffect", 0.5f);
        player.jumpEffect = Effect("JumpEffect", 1.2f);
        player._audioSource = ball.AddComponent<AudioSource>();
        player._bigAudioSource = Make("BigAudio").AddComponent<AudioSource>();
        // GetFields returns public fields, so each public AudioClip field of PlayerControl gets
        // its own empty clip named after the field. The sounds need no assets and can be told
        // apart by name.
        foreach (var field in typeof(PlayerControl).GetFields())
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(player, new AudioClip { name = field.Name });
        player.ballBox = Make("BallBox").AddComponent<Animator>();

        // Inactive until the start button is pressed. It stands 2.2 up and 2 behind the ball's
        // start and is tilted 25.4 degrees about x; the intro camera point reuses that tilt.
        GameObject cameraObject = Make("Main Camera", null, 0, 2.2f, -2, false);
        cameraObject.tag = "MainCamera";
        Quaternion cameraTilt = Quaternion.AngleAxis(25.4f, Vector3.right);
        cameraObject.transform.rotation = cameraTilt;
        cameraObject.AddComponent<Camera>();
        CameraControl cameraControl = cameraObject.AddComponent<CameraControl>();
        cameraControl._rigidbody = cameraObject.AddComponent<Rigidbody>();
        // Without this, the camera's rigidbody would fall under gravity.
        cameraControl._rigidbody.useGravity = false;
        cameraControl._animator = cameraObject.AddComponent<Animator>();
        cameraControl._smooth = 2;
        cameraControl._shakeScale = 1;
        cameraControl._shakeAmount = 0.4f;
        cameraControl._decreaseFactor = 2;
        player._cameraControl = cameraControl;
        cameraControl.player = ball.transform;

        // The guide follows the ball, and with it the intro camera point and what moves along.
        Transform guide = Make("CameraGuide").transform;
        cameraControl.cameraGuide = guide;
        // Positions are relative to the guide: the intro point is 3 up and 6 behind, and the
        // strike point is 3 to the side, 1.5 up and 3 behind.
        cameraControl.startCameraPos = Make("StartCameraPos", guide, 0, 3, -6).transform;
        cameraControl.startCameraPos.rotation = cameraTilt;
        cameraControl.strikeCameraPos = Make("StrikeCameraPos", guide, 3, 1.5f, -3).transform;
        // It stands 15 behind the guide, with a trigger 20 wide, 200 tall and 1 deep, so whatever
        // the ball has passed enters it. The gravity-free rigidbody is needed because Unity
        // reports trigger contacts only when one of the two colliders has a rigidbody.
        GameObject destroyer = Make("Destroyer", guide, 0, 0, -15);
        Box(destroyer, 0, new Vector3(20, 200, 1), true);
        destroyer.AddComponent<Rigidbody>().useGravity = false;
        destroyer.AddComponent<Destroyer>()._playerControl = player;
        destroyer.AddComponent<RailBoxDestroyer>();

        // The start rail spans z -10 to 50. The three uncolored rail boxes at 80, 100 and 120
        // carry rails from 50 to 70, 70 to 90 and 90 to 110, so the track has no gap. StartRail2
        // is the same rail made inactive.
        cameraControl.startRail = Rail("StartRail", world, 20, 60, true);
        cameraControl.startRail2 = Rail("StartRail2", world, 20, 60, false);
        cameraControl.startRailBox = new[] { RailBox(world, 80, false), RailBox(world, 100, false), RailBox(world, 120, false) };
        cameraControl.startTrail = Make("StartTrail");
        cameraControl.gameTrail = Make("GameTrail", null, 0, 0, 0, false);
        cameraControl.gameOverTrail = Make("GameOverTrail", null, 0, 0, 0, false);
        cameraControl.feverTrail = Make("FeverTrail", null, 0, 0, 0, false);
        cameraControl.screenShotBack = Make("ScreenShotBack", canvas, 0, 0, 0, false);
        cameraControl.strikeLabel = Gaui("StrikeLabel", canvas);
        cameraControl.strikeLine = Gaui("StrikeLine", canvas);
        cameraControl.pinScoreLabel = Gaui("PinScoreLabel", canvas);
        cameraControl.pinScoreLabel.gameObject.AddComponent<Text>();
        cameraControl.pinScoreLine = Gaui("PinScoreLine", canvas);
        cameraControl.luckyStrikeImage = Gaui("LuckyStrikeImage", canvas);

        GameObject gameManagerObject = Make("GameManager");
        gameManagerObject.tag = "GameManager";
        GameManager gameManager = gameManagerObject.AddComponent<GameManager>();
        cameraControl._gameManager = gameManager;
        player._gameManager = gameManager;
        gameManager.player = ball.transform;
        gameManager.gameObjects = world;
        gameManager.vibeOn = true;
        // Pool prefabs are unparented, at the origin and inactive. This plain rail box is colored,
        // so its rail gets a RailColorChange with the shared pattern arrays; the start rail boxes
        // above are not colored.
        gameManager.railBoxPrefab = RailBox(null, 0, true);
        gameManager.blackHoleRailPrefab = BlackHoleRailBox();
        gameManager.pinBoxPrefab = PinBox();
        // The eighteen pattern boxes differ only in their enemy. Index 0 has none. Of indexes 1 to
        // 17, the six with index % 3 == 1 get an Enumy and the six with 2 get a PushEnemy. The
        // five with 0 (3, 6, 9, 12 and 15) get a trigger with a body and EnumyControl.
        gameManager.coinBoxPrefab = new GameObject[18];
        for (int i = 0; i < 18; i++)
            gameManager.coinBoxPrefab[i] = PatternBox(i);
        gameManager.jumpCoinBoxPrefab = Make("JumpCoinBox", null, 0, 0, 0, false);
        gameManager.jumpCoinBoxPrefab.tag = "CoinBox";
        // The trigger spans z 4.5 to 5.5, just past the three coins that the next lines place 1 up
        // at z 0, 2 and 4.
        Box(gameManager.jumpCoinBoxPrefab, 5, new Vector3(4, 4, 1), true);
        CoinSet jumpCoins = gameManager.jumpCoinBoxPrefab.AddComponent<CoinSet>();
        jumpCoins.coin = Coins(gameManager.jumpCoinBoxPrefab.transform, 1, 0, 2, 4);
        jumpCoins.coinPos = new Transform[0];
        gameManager.fireBallPrefab = Make("FireBall", null, 0, 0, 0, false);
        gameManager.fireBallPrefab.tag = "FireBall";
        // The sphere is a trigger. The rigidbody's gravity is left at its default, unlike the
        // bodies made by Body.
        gameManager.fireBallPrefab.AddComponent<SphereCollider>().isTrigger = true;
        gameManager.fireBallPrefab.AddComponent<FireBallControl>()._rigodbody = gameManager.fireBallPrefab.AddComponent<Rigidbody>();
        // Eight spawn points across the track, at x -3.5 to 3.5 in steps of 1, 3 up and 60 ahead.
        // They sit under the guide, so they move with it.
        gameManager.fireBallPos = new Transform[8];
        for (int i = 0; i < 8; i++)
            gameManager.fireBallPos[i] = Make("FireBallPos", guide, i - 3.5f, 3, 60).transform;

        gameManager.scoreLabel = Label("ScoreLabel", canvas);
        gameManager.plusScoreLabel = Label("PlusScoreLabel", canvas);
        gameManager.plusSocreGaui = gameManager.plusScoreLabel.gameObject.AddComponent<GAui>();
        gameManager.coinLabel = Label("CoinLabel", canvas);
        gameManager.storeCoinLabel = Label("StoreCoinLabel", canvas);
        gameManager.strikeLabel = Label("StrikeComboLabel", canvas);
        gameManager.feverScoreLabel = Label("FeverScoreLabel", canvas);
        gameManager.feverScoreLabelGAui = gameManager.feverScoreLabel.gameObject.AddComponent<GAui>();
        gameManager.totalStrikeCountLabel = Label("TotalStrikeCountLabel", canvas);
        gameManager.bestBeggarInt = Label("BestStreakLabel", canvas);
        // One inactive object serves both: CameraControl holds it as strikeCountBox, and
        // GameManager uses its RectTransform and GAui.
        GameObject strikeCount = Make("StrikeCount", canvas, 0, 0, 0, false);
        cameraControl.strikeCountBox = strikeCount;
        gameManager.strikeCountRect = strikeCount.AddComponent<RectTransform>();
        gameManager.strikeCountGaui = strikeCount.AddComponent<GAui>();
        gameManager.strikeCountBackObject = Makes("StrikeCountBack", canvas, 5);
        gameManager.strikeCountObject = Makes("StrikeCountLight", canvas, 5);
        gameManager.strikePlusOn = Makes("StrikePlusOn", canvas, 3);
        gameManager.strikePlusOn1 = Makes("StrikePlusOn1", canvas, 3);
        gameManager.strikePlusOn2 = Makes("StrikePlusOn2", canvas, 3);
        // Three slots, each with a pair of labels and their GAui; the label names repeat across
        // the slots.
        gameManager.strikePlusScoreLabel1 = new Text[3];
        gameManager.strikePlusScoreLabel2 = new Text[3];
        gameManager.plusSocreGaui1 = new GAui[3];
        gameManager.plusSocreGaui2 = new GAui[3];
        for (int i = 0; i < 3; i++)
        {
            gameManager.strikePlusScoreLabel1[i] = Label("StrikePlusScore1", canvas);
            gameManager.plusSocreGaui1[i] = gameManager.strikePlusScoreLabel1[i].gameObject.AddComponent<GAui>();
            gameManager.strikePlusScoreLabel2[i] = Label("StrikePlusScore2", canvas);
            gameManager.plusSocreGaui2[i] = gameManager.strikePlusScoreLabel2[i].gameObject.AddComponent<GAui>();
        }
        gameManager.firstLayOutGroup = Make("FirstLayOutGroup", canvas).AddComponent<LayoutElement>();
        gameManager.lastLayOutGroup = Make("LastLayOutGroup", canvas).AddComponent<LayoutElement>();
        gameManager.scoreBox = Make("ScoreBox", canvas);
        // The player and GameManager hold the same score box object.
        player.scoreBox = gameManager.scoreBox;
        player.pauseButton = Make("PauseButton", canvas, 0, 0, 0, false);
        gameManager.startButton = Make("StartButton", canvas).AddComponent<Button>();
        // The listener closes over this call's locals, so it acts on the objects this Build made.
        // The camera, ball and pause button were made inactive and come on here; the score box is
        // already active.
        gameManager.startButton.onClick.AddListener(() =>
        {
            cameraObject.SetActive(true);
            ball.SetActive(true);
            gameManager.scoreBox.SetActive(true);
            player.pauseButton.SetActive(true);
        });

        // Found by tag when the first pin box wakes, so it stands apart until a fever places it.
        GameObject fever = Make("FeverRailBox", world, 0, -500, -1000);
        fever.tag = "FeverRailBox";
        player.feverRail = fever;
        // Positions are local to the fever box. The rail runs z -10 to 190, and the pins stand at
        // 30, 60, 90, 120 and 150. The revive point is at 100. The spring is at 185, 5 before the
        // rail ends, with make points at 220, 240 and 260.
        Rail("FeverRail", fever.transform, 90, 200, true).tag = "FeverRail";
        FeverPinSet feverPinSet = fever.AddComponent<FeverPinSet>();
        feverPinSet.pinPos = new Transform[0];
        feverPinSet.pin = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject pin = Make("FeverPin", fever.transform, 0, 1, 30 + 30 * i);
            pin.tag = "FeverPin";
            // Each fever pin is a solid box 0.5 by 2 by 0.5, standing 1 up, with a gravity-free
            // body.
            Box(pin, 0, new Vector3(0.5f, 2, 0.5f), false);
            pin.AddComponent<FeverPin>()._rigidbody = Body(pin);
            feverPinSet.pin[i] = pin;
        }
        player.feverRevivePos = Make("FeverRevivePos", fever.transform, 0, 0.5f, 100).transform;
        Spring(fever.transform, 185, true, 220, 240, 260);

        GameObject gameOverZone = Make("GameOverZone", world, 0, -20, 0);
        // The trigger is centered on z 0 with a depth of 100000, so it spans z -50000 to 50000. It
        // is 200 wide and lies at y -21 to -19, under the whole track.
        Box(gameOverZone, 0, new Vector3(200, 2, 100000), true);
        gameOverZone.AddComponent<GameOverZone>();

        UIManager uiManager = Make("UIManager").AddComponent<UIManager>();
        uiManager._gameManager = gameManager;
        uiManager.tutorialPanel = Make("TutorialPanel", canvas, 0, 0, 0, false);
        // The cover starts shown and UIManager's FadeOut hides it; the tutorial and game-over
        // panels start hidden and UIManager's other methods show them.
        uiManager.cover = Make("Cover", canvas);
        uiManager.gameOverPanel = Make("GameOverPanel", canvas, 0, 0, 0, false);
        cameraControl._uiManager = uiManager;

        GooglePlayManager googlePlayManager = Make("GooglePlayManager").AddComponent<GooglePlayManager>();
        googlePlayManager._uiManager = uiManager;
        googlePlayManager._messageText = Label("MessageText", canvas);
        googlePlayManager.userId = Label("UserId", canvas);
        googlePlayManager.userId2 = Label("UserId2", canvas);
        googlePlayManager.userIcon = Make("UserIcon", canvas).AddComponent<RawImage>();
        googlePlayManager.userIcon2 = Make("UserIcon2", canvas).AddComponent<RawImage>();
        gameManager._googlePlayManager = googlePlayManager;

        GameObject sceneControl = Make("SceneControl");
        AdMobManager adMobManager = sceneControl.AddComponent<AdMobManager>();
        adMobManager.adUnitId = "ca-app-pub-3940256099942544/1033173712";
        sceneControl.AddComponent<SceneControl>()._adMobManager = adMobManager;

        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroy>();

        GameObject railColor = Make("RailColorControl");
        // Each of these six renderers gets its own Standard material, while the rail renderers get
        // none.
        railColor.AddComponent<RailColorControl>()._renderer = Renderers(railColor.transform, true);
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent, or
    /// world coordinates when parent is null. Callers add components after the active state is
    /// already set.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// Each name gets its index appended: name StrikeCountBack with count 5 gives StrikeCountBack0
    /// to StrikeCountBack4, all active under parent.
    /// </summary>
    static GameObject[] Makes(string name, Transform parent, int count)
    {
        var made = new GameObject[count];
        for (int i = 0; i < count; i++)
            made[i] = Make(name + i, parent);
        return made;
    }

    static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// Unlike Label, this makes the object inactive.
    /// </summary>
    static GAui Gaui(string name, Transform parent) => Make(name, parent, 0, 0, 0, false).AddComponent<GAui>();

    /// <summary>
    /// The center is offset only along z, so a trigger can stand ahead of or behind its object.
    /// Rail overrides the center afterwards to lower it.
    /// </summary>
    static BoxCollider Box(GameObject gameObject, float z, Vector3 size, bool trigger)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 0, z);
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A rigidbody with gravity off. Pins, the hole, the pin destroyer and trigger enemies get one,
    /// so they stay where placed while their colliders can still report contacts.
    /// </summary>
    static Rigidbody Body(GameObject gameObject)
    {
        Rigidbody body = gameObject.AddComponent<Rigidbody>();
        body.useGravity = false;
        return body;
    }

    /// <summary>
    /// A solid rail whose top is at y 0, from z - length / 2 to z + length / 2.
    /// </summary>
    static GameObject Rail(string name, Transform parent, float z, float length, bool active)
    {
        GameObject rail = Make(name, parent, 0, 0, 0, active);
        rail.tag = "Rail";
        // Box puts the center at (0, 0, z); moving it to y -0.5 makes the 1-high box span y -1 to
        // 0. For example, z 20 and length 60 cover z -10 to 50. The rail object stays at its
        // parent's origin, and only its collider is offset.
        Box(rail, z, new Vector3(4, 1, length), false).center = new Vector3(0, -0.5f, z);
        return rail;
    }

    static Material[] Materials(string name)
    {
        // Four Standard materials named by name plus index, such as Neon0 to Neon3.
        var materials = new Material[4];
        for (int i = 0; i < 4; i++)
            materials[i] = new Material(Shader.Find("Standard")) { name = name + i };
        return materials;
    }

    /// <summary>
    /// Six children named Neon0 to Neon5; without ownMaterial, their material stays unset.
    /// </summary>
    static MeshRenderer[] Renderers(Transform parent, bool ownMaterial)
    {
        var renderers = new MeshRenderer[6];
        for (int i = 0; i < 6; i++)
        {
            renderers[i] = Make("Neon" + i, parent).AddComponent<MeshRenderer>();
            if (ownMaterial)
                renderers[i].material = new Material(Shader.Find("Standard"));
        }
        return renderers;
    }

    static GameObject Effect(string name, float leftTime)
    {
        GameObject effect = Make(name, null, 0, 0, 0, false);
        // leftTime becomes EffectManager's _leftTime: 0.5 for the rail, coin and push effects, and
        // 1.2 for the jump effect.
        effect.AddComponent<EffectManager>()._leftTime = leftTime;
        return effect;
    }

    /// <summary>
    /// Makes one coin per z given, at x 0 and height y. For example, y 0.5 with zs -3, 0 and 3
    /// gives three coins down a pattern box.
    /// </summary>
    static GameObject[] Coins(Transform parent, float y, params float[] zs)
    {
        var coins = new GameObject[zs.Length];
        for (int i = 0; i < zs.Length; i++)
        {
            coins[i] = Make("Coin", parent, 0, y, zs[i]);
            coins[i].tag = "Coin";
            coins[i].layer = LayerMask.NameToLayer("Coin");
            coins[i].AddComponent<SphereCollider>().isTrigger = true;
        }
        return coins;
    }

    /// <summary>
    /// The start rail boxes have no RailColorChange, so landing on them is silent.
    /// </summary>
    static GameObject RailBox(Transform parent, float z, bool colored, float railLength = 20)
    {
        GameObject box = Make("RailBox", parent, 0, 0, z, false);
        box.tag = "RailBox";
        // The root trigger is 1 deep and centered at -9.5, so it spans -10 to -9, starting where
        // the rail ends.
        Box(box, -9.5f, new Vector3(4, 4, 1), true);
        RailMaker maker = box.AddComponent<RailMaker>();
        // A center of -10 - railLength / 2 keeps the rail's far end at -10 for any length: 20
        // gives -30 to -10, and 10 gives -20 to -10.
        GameObject rail = Rail("Rail", box.transform, -10 - railLength / 2, railLength, true);
        maker.railCollider = new[] { rail.GetComponent<BoxCollider>() };
        if (colored)
        {
            RailColorChange change = rail.AddComponent<RailColorChange>();
            change.neonPattern = neonPattern;
            change.greenNeonPattern = greenNeonPattern;
            change._meshRenderer = Renderers(rail.transform, false);
        }
        GameObject crushZone = Make("CrushJone", box.transform);
        crushZone.tag = "CrushJone";
        // The crush zone trigger spans -5.5 to -4.5, 5 past the rail's end.
        maker.crushZoneCollider = new[] { Box(crushZone, -5, new Vector3(4, 4, 1), true) };
        // The make point is 60 ahead of the root and the revive point is 5 ahead at height 0.5.
        // EnumyPos is 15 behind, the middle of a 10-long rail.
        maker.makePos = Make("MakePos", box.transform, 0, 0, 60).transform;
        maker.revivePos = Make("RevivePos", box.transform, 0, 0.5f, 5).transform;
        maker.enumyPos = new Transform[0];
        maker.enumyPos2 = Make("EnumyPos", box.transform, 0, 0, -15).transform;
        return box;
    }

    /// <summary>
    /// A rail box whose last rail comes after a hole: a pin box placed over its PinDestroyer turns
    /// into jump coins and the spring that jumps the hole, which RailBoxDestroyer takes down behind the
    /// ball. An enemy in the hole crushes a ball that falls in.
    /// </summary>
    static GameObject BlackHoleRailBox()
    {
        // The rail of length 10 runs -20 to -10. This short rail, at -28 with length 4, runs -30
        // to -26. That leaves a 6-long gap from -26 to -20, which the hole's trigger (centered at
        // -23, 6 deep) fills exactly at y -2.5 to -0.5, below the rail tops.
        GameObject box = RailBox(null, 0, false, 10);
        Rail("Rail", box.transform, -28, 4, true);
        GameObject hole = Make("BlackHole", box.transform, 0, -1.5f, -23);
        Box(hole, 0, new Vector3(4, 2, 6), true);
        Body(hole);
        hole.AddComponent<EnumyControl>();
        // The PinDestroyer trigger spans -21 to -19, across the start of the last rail.
        // JumpCoinPos stands at -22, inside the hole's span.
        GameObject pinDestroyer = Make("PinDestroyer", box.transform, 0, 0, -20);
        Box(pinDestroyer, 0, new Vector3(4, 4, 2), true);
        Body(pinDestroyer);
        PinDestroyer destroyer = pinDestroyer.AddComponent<PinDestroyer>();
        destroyer._transform = Make("JumpCoinPos", box.transform, 0, 0, -22).transform;
        // The spring stands at -27, half a unit before the short rail ends at -26, just ahead of
        // the hole. It is made inactive with no make points, so its makePos is an empty array.
        destroyer.spring = Spring(box.transform, -27, false);
        destroyer.spring.tag = "RailBoxDestroyer";
        return box;
    }

    /// <summary>
    /// Make points are created under parent, not under the spring, one per z given. The spring's 4
    /// by 4 by 1 trigger sits at its own position.
    /// </summary>
    static GameObject Spring(Transform parent, float z, bool active, params float[] makeZs)
    {
        GameObject spring = Make("Spring", parent, 0, 0, z, active);
        Box(spring, 0, new Vector3(4, 4, 1), true);
        SpringControl control = spring.AddComponent<SpringControl>();
        control.makePos = Array.ConvertAll(makeZs, makeZ => Make("MakePos", parent, 0, 0, makeZ).transform);
        return spring;
    }

    static GameObject PinBox()
    {
        GameObject box = Make("PinBox", null, 0, 0, 0, false);
        box.tag = "PinBox";
        PinManager manager = box.AddComponent<PinManager>();
        // The root trigger has its center at z 0 and is 1 deep. Bowler.Trigger adds this center to
        // the box's z to find where the ball enters.
        manager._boxCollider = Box(box, 0, new Vector3(4, 4, 1), true);
        manager.pinPos = new Transform[10];
        manager.pin = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            // Ten pins stand in one row, 5 before the trigger and 0.5 up: x = i * 0.4 - 1.8 runs
            // from -1.8 to 1.8 in steps of 0.4. pinPos marks each start spot as its own object.
            // Bowler.KnockDown tips the first n in this order, so n = 3 tips the pins at -1.8,
            // -1.4 and -1.0.
            manager.pinPos[i] = Make("PinPos", box.transform, i * 0.4f - 1.8f, 0.5f, -5).transform;
            GameObject pin = Make("Pin", box.transform, i * 0.4f - 1.8f, 0.5f, -5);
            pin.AddComponent<PinSet>()._rigidbody = Body(pin);
            manager.pin[i] = pin.transform;
        }
        manager.railBoxDestroyer = new GameObject[0];
        // The box's own transform serves as its make point.
        manager.makePos = box.transform;
        return box;
    }

    /// <summary>
    /// Three coins down the middle and, past the first pattern, an enemy beside them.
    /// </summary>
    static GameObject PatternBox(int index)
    {
        GameObject box = Make("CoinBox", null, 0, 0, 0, false);
        box.tag = "CoinBox";
        // The 10-deep trigger spans z -5 to 5, enclosing the coins at -3, 0 and 3, which stand 0.5
        // up.
        Box(box, 0, new Vector3(4, 4, 10), true);
        CoinSet coinSet = box.AddComponent<CoinSet>();
        coinSet.coin = Coins(box.transform, 0.5f, -3, 0, 3);
        coinSet.coinPos = new Transform[0];
        if (index == 0)
            return box;
        // The enemy stands at x 1.5, beside the middle coin.
        GameObject enemy = Make("Enemy", box.transform, 1.5f, 0.5f, 0);
        // Every third index gets a trigger sphere, a gravity-free body and EnumyControl. The
        // others get a solid sphere and only a tag: Enumy when index % 3 is 1, PushEnemy when it
        // is 2.
        if (index % 3 == 0)
        {
            enemy.AddComponent<SphereCollider>().isTrigger = true;
            Body(enemy);
            enemy.AddComponent<EnumyControl>();
        }
        else
        {
            enemy.tag = index % 3 == 1 ? "Enumy" : "PushEnemy";
            enemy.AddComponent<SphereCollider>();
        }
        return box;
    }
}
