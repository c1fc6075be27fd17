// The scene the Unity editor held, built in code: the objects the game's scripts sit on, their inspector values,
// the prefabs, blank placeholder art and clips named after their role, and the buttons wired to the public handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's whole scene in code and wires every button to the game scripts' public
/// handlers. Build clears the Screens and Covers registries, then, between Host.BeginScene and
/// Host.EndScene, creates the cameras, the Main object with its board defaults, audio, billing,
/// scores and tile pools, and then each screen. The static fields hold the central scripts and
/// screens so that later builder steps, and the click lambdas, can reach them. Builder order
/// matters: Shop comes before WorldMap, WorldMap before LevelSelect, and GameUI and Popups before
/// Tutorial, because each later step reads objects the earlier ones made. The small helpers Go,
/// Screen, Label, Picture, Btn and Set create every node.
/// </summary>
public static class Scene
{
    /// <summary>The screens and popups a player can tell apart, for `show`.</summary>
    public static readonly List<GameObject> Screens = new List<GameObject>();
    /// <summary>Buttons and what lies over them while it is active (a locked world's gate).</summary>
    public static readonly Dictionary<GameObject, GameObject> Covers = new Dictionary<GameObject, GameObject>();

    // The level list shipped in the output's Resources.
    private static readonly string BundledLevels = Path.Combine(AppContext.BaseDirectory, "Resources", "Levels.xml");

    /// <summary>
    /// Set during Build. The click lambdas read these fields when a button is pressed, not when it
    /// is wired. This is why LevelButton can use _extra and the win popup can use _tutorial before
    /// GameUI and Tutorial have assigned them.
    /// </summary>
    private static Main _main;
    private static UIManager _ui;
    private static HandleLevelSelect _levels;
    private static PopupManager _popups;
    private static LevelImporter _importer;
    private static TutorialHandler _tutorial;
    private static GameObject _worldMap, _levelSelect, _gameUI, _uiManager, _shop;
    private static ExtraSquare _extra;

    /// <summary>
    /// A null levelsUrl makes the importer read the bundled Levels.xml through a file URI built
    /// from BundledLevels.
    /// </summary>
    public static void Build(string levelsUrl = null)
    {
        // Clearing first keeps the registries in step with this build only.
        Screens.Clear();
        Covers.Clear();
        Host.BeginScene();

        Go("EventSystem").AddComponent<EventSystem>();
        GameObject camera = Go("MainCamera");
        camera.tag = "MainCamera";
        // Placed 10 units in front of the board along z. An orthographic size of 7.2 shows 7.2
        // world units above and below the centre.
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera mainCamera = camera.AddComponent<Camera>();
        mainCamera.orthographic = true;
        mainCamera.orthographicSize = 7.2f;
        // The UI camera is created with no settings beyond its defaults.
        Go("CameraUI").AddComponent<Camera>();

        GameObject mainGo = Go("Main");
        _main = mainGo.AddComponent<Main>();
        // These board defaults lie inside the settings sliders' ranges made in Popups: 4 to 20 for
        // length and height, 1 to 100 for bombs and 0 to 20 for empty cells.
        _main.BoardLenght = 8;
        _main.BoardHeight = 8;
        _main.BombsNumber = 10;
        _main.EmptyNumber = 1;
        _main.LevelType = "";
        _main.GameMode = "normal";
        // Starts as an empty list rather than null.
        _main.LevelsList = new List<Level>();
        _main.MainCamera = camera;
        _importer = mainGo.AddComponent<LevelImporter>();
        // AbsoluteUri turns the local path into a file URI string, so both kinds of source reach
        // the importer as URLs.
        _importer.LevelsUrl = levelsUrl ?? new Uri(BundledLevels).AbsoluteUri;
        _popups = mainGo.AddComponent<PopupManager>();
        mainGo.AddComponent<CustomTimer>();
        // LevelFactory must stay on this object, because Popups fetches it with _main.GetComponent
        // to wire the settings panel's level-name field and save button.
        mainGo.AddComponent<LevelFactory>();
        mainGo.AddComponent<DetectTouchMovement>();

        Audio();
        Billing();
        Scores();
        Pools();

        camera.AddComponent<CameraPan>();
        PinchCamera pinch = camera.AddComponent<PinchCamera>();
        // PinchCamera is handed the orthographic camera made above.
        pinch.selectedCamera = mainCamera;

        // The handler must exist before the builders run, because LevelSelect and GameUI write to
        // its fields directly rather than through lambdas.
        _levels = Go("LevelHandler").AddComponent<HandleLevelSelect>();
        // GameUI and UIManager start inactive and are created before the builders that hang their
        // children on them.
        _gameUI = Screen("GameUI", null, false);
        _uiManager = Go("UIManager", null, false);
        _ui = _uiManager.AddComponent<UIManager>();
        // The shop comes first because WorldMap passes it to the world-buy panel and Popups passes
        // it to the UIManager.
        _shop = Shop();
        WorldMap();
        LevelSelect();
        GameUI();
        Popups();
        Tutorial();
        CreditsPage();

        // Wired only after LevelSelect has created _levelSelect and GameUI has filled _gameUI.
        _levels.LevelSelect = _levelSelect;
        _levels.GameUI = _gameUI;
        _levels.UIManager = _uiManager;
        _levels.ImageConatiner = Go("WorldImages", _levelSelect);
        // The fields WorldImage1 to WorldImage4 are set by name through reflection. Each gets an
        // inactive child of WorldImages, separate from the map's own WorldImage pictures.
        for (int w = 1; w <= 4; w++)
            Set(_levels, "WorldImage" + w, Go("WorldImage" + w, _levels.ImageConatiner, false));
        Go("ScreenShadow");

        Host.EndScene();
    }

    // Audio: the music tracks and a sound group for every id the game shoots.
    private static void Audio()
    {
        // Six AudioObject copies are buffered, so the pool starts with that many sound players.
        GameObject audio = Go("AudioAssistant");
        GameObject source = Go("AudioObject");
        source.AddComponent<AudioSource>();
        source.AddComponent<AudioObject>();
        Host.MakePrefab(source);
        ObjectsPool pool = audio.AddComponent<ObjectsPool>();
        pool.objectPrefabs = new[] { source };
        pool.amountToBuffer = new[] { 6 };
        AudioAssistant assistant = audio.AddComponent<AudioAssistant>();
        assistant.PlayStartMusic = true;
        // Music clips are blank 60-second clips named after their role.
        assistant.Music = new[]
        {
            new MusicSound { Sound = Clip("WorldSelect", 60f), Volume = 0.8f },
            new MusicSound { Sound = Clip("Game", 60f), Volume = 0.8f }
        };
        string[] single = { "SpeechBubble", "ExplosionGood", "ClickTileClear", "ClickBuyButton", "ExplosionBad",
            "ClickTileStardust", "ClickTileRadar", "ClickTileChestReveal", "AllArtifactsRevealed", "WheelSpin",
            "WheelDisplay", "ClickButton" };
        // Each id in this list gets a group of one 0.5-second clip, named with a 0 suffix, for
        // example ClickButton0.
        List<GameSounds> groups = single.Select(id => Group(id, 1)).ToList();
        // Single throws unless exactly one group has this id. ExplosionGood appears once in the
        // list above.
        groups.Single(g => g.Id == "ExplosionGood").SecondsLock = 0.1f;
        // Two-clip groups are named with 0 and 1 suffixes, for example ClickTileFlag0 and
        // ClickTileFlag1.
        groups.Add(Group("ClickTileFlag", 2));
        groups.Add(Group("WheelResult", 2));
        groups.Add(Group("EndGame", 2));
        groups.Add(Group("Shield", 2));
        // The ambience group holds four looping clips, MapAmbience0 to MapAmbience3, with overlap
        // tracked by id.
        GameSounds ambience = Group("MapAmbience", 4);
        foreach (Sound sound in ambience.Sounds)
            sound.Loop = true;
        ambience.OverlapById = true;
        groups.Add(ambience);
        assistant.GameSounds = groups.ToArray();
    }

    /// <summary>
    /// Makes count clips named id plus their index from 0. Every clip is 0.5 seconds long and
    /// allows an overlap of 2.
    /// </summary>
    private static GameSounds Group(string id, int count)
    {
        return new GameSounds
        {
            Id = id,
            Sounds = Enumerable.Range(0, count).Select(i => new Sound { Audio = Clip(id + i, 0.5f), OverlapAmount = 2 }).ToArray()
        };
    }

    // The sign-in services' achievements and leaderboards, by their names in the game.
    private static void Scores()
    {
        // Maps one achievement and one leaderboard name in the game to the id each of the two
        // platforms uses.
        MyScoreAndAchievments scores = Go("MyScoreAndAchievments").AddComponent<MyScoreAndAchievments>();
        scores.Achievements = new List<CustomAchievementTemplate>
        {
            new CustomAchievementTemplate { Name = "FirstWin", GoogleId = "achievement_first_win", AppleId = "first_win" }
        };
        scores.Leaderboards = new List<CustomAchievementTemplate>
        {
            new CustomAchievementTemplate { Name = "Score", GoogleId = "leaderboard_score", AppleId = "score" }
        };
    }

    private static void Billing()
    {
        MyBilling billing = Go("MyBilling").AddComponent<MyBilling>();
        // Gives four products, coins_20 to coins_400, whose reward equals the number in the id.
        // For example, coins_150 rewards 150.
        int[] coins = { 20, 60, 150, 400 };
        foreach (int c in coins)
            billing.Products.Add(new MyBilling.Product { ProductId = "coins_" + c, Reward = c });
    }

    // The tile pools, one a board type, each under a parent that is scaled by pinching.
    private static void Pools()
    {
        // Arts loads numbered sprites from 0, so Empty gives Empty0 to Empty8 and Rock gives Rock0
        // to Rock3. The hex and octagon pools use their own counts and suffixed names.
        Pool("Tiles", "TilePool", Tile<Element>("Element", e =>
        {
            e.EmptyTextures = Arts("Empty", 9);
            e.PressedTextures = Arts("Pressed", 3);
            e.BasicTiles = Arts("Covered", 3);
            e.MineTexture = Art("Mine");
            e.RockTexture = Arts("Rock", 4);
            e.ChestTexture = Art("Chest");
            e.ArtifactTexture = Art("Artifact");
        }));
        Pool("TilesHex", "TilePoolHex", Tile<ElementHex>("ElementHex", e =>
        {
            e.EmptyTextures = Arts("EmptyHex", 7);
            e.PressedTextures = Arts("PressedHex", 3);
            e.BasicTiles = Arts("CoveredHex", 3);
            e.MineTexture = Art("MineHex");
            e.RockTexture = Arts("RockHex", 4);
            e.ChestTexture = Art("ChestHex");
            e.ArtifactTexture = Art("ArtifactHex");
        }));
        // The romb tile carries two texture sets, octagon and romb, for each state, plus a single
        // romb default.
        Pool("TilesRomb", "TilePoolRomb", Tile<ElementRomb>("ElementRomb", e =>
        {
            e.EmptyTextures = Arts("EmptyOct", 9);
            e.EmptyTexturesRomb = Arts("EmptyRomb", 9);
            e.PressedTextures = Arts("PressedOct", 3);
            e.PressedTexturesRomb = Arts("PressedRomb", 3);
            e.BasicTiles = Arts("CoveredOct", 3);
            e.BasicTilesRomb = Arts("CoveredRomb", 3);
            e.DefaultTextureRomb = Art("CoveredRomb0");
            e.MineTexture = Art("MineOct");
            e.MineTextureRomb = Art("MineRomb");
            e.RockTexture = Art("RockRomb");
            e.ChestTexture = Art("ChestOct");
            e.ChestTextureRomb = Art("ChestRomb");
            e.ArtifactTexture = Art("ArtifactOct");
            e.ArtifactTextureRomb = Art("ArtifactRomb");
            // Both colliders are PolygonCollider2D components on the same tile. Only the field
            // each one is assigned to tells them apart.
            e.RombCollider = e.gameObject.AddComponent<PolygonCollider2D>();
            e.OctogonCollider = e.gameObject.AddComponent<PolygonCollider2D>();
        }));
        // The octagon tile sets no PressedTextures.
        Pool("TilesOct", "TilePoolOct", Tile<ElementOctagon>("ElementOctagon", e =>
        {
            e.EmptyTextures = Arts("EmptyOct", 5);
            e.BasicTiles = Arts("CoveredOct", 3);
            e.MineTexture = Art("MineOct");
            e.RockTexture = Art("RockOct");
            e.ChestTexture = Art("ChestOct");
            e.ArtifactTexture = Art("ArtifactOct");
        }));
    }

    /// <summary>
    /// Each pool sits under a parent that carries the scale gesture, the scaler and its limiter.
    /// Pinching therefore scales every tile the pool hands out, and the pool is sized at 80 tiles.
    /// </summary>
    private static void Pool(string parentName, string poolName, GameObject prefab)
    {
        GameObject parent = Go(parentName);
        parent.AddComponent<ScaleGesture>();
        parent.AddComponent<CustomScaler>();
        parent.AddComponent<ScaleLimiter>();
        ObjectPool pool = Go(poolName, parent).AddComponent<ObjectPool>();
        pool.ObjectPoolGameObject = prefab;
        pool.PoolSize = 80;
    }

    /// <summary>A tile prefab: two TapGestures (1 and 2 taps), a LongPressGesture, its art and the Coin, Flag and explosion children.</summary>
    private static GameObject Tile<T>(string name, Action<T> fill) where T : Component
    {
        // Gestures and art go on before the tile script, and the children go on after, so the
        // script fields can be wired to them.
        GameObject tile = Go(name);
        tile.AddComponent<SpriteRenderer>();
        tile.AddComponent<Animator>();
        // The two TapGesture components differ only in the number of taps they need.
        tile.AddComponent<TapGesture>().NumberOfTapsRequired = 1;
        tile.AddComponent<TapGesture>().NumberOfTapsRequired = 2;
        tile.AddComponent<LongPressGesture>();
        T script = tile.AddComponent<T>();
        GameObject coin = Go("Coin", tile, false);
        coin.AddComponent<SpriteRenderer>().sprite = Art("Coin");
        coin.AddComponent<Coin>();
        // Set looks fields up by name, so every tile script must declare public Coin and
        // FlagGameObject fields; otherwise SetValue is called on a null FieldInfo and throws.
        Set(script, "Coin", coin);
        GameObject flag = Go("Flag", tile, false);
        flag.AddComponent<SpriteRenderer>().sprite = Art("Flag");
        Set(script, "FlagGameObject", flag);
        // The explosion children are created only for tile scripts that declare a public field of
        // that name. Other tile types get none.
        foreach (string explosion in new[] { "ExplosionDeath", "ExplosionDefuse" })
            if (typeof(T).GetField(explosion) != null)
                Set(script, explosion, Go(explosion, tile, false));
        // fill runs after the shared children are wired, so a tile type's callback can still read
        // or replace them before the tile becomes a prefab.
        fill(script);
        Host.MakePrefab(tile);
        return tile;
    }

    // The world map: one world shown at a time, gates over the locked ones, quick play.
    private static void WorldMap()
    {
        _worldMap = Screen("WorldMap");
        // A horizontal swipe must cover at least 100 units to count.
        _worldMap.AddComponent<SwipeDetector>().minSwipeDistX = 100f;
        GateSelect gateSelect = _worldMap.AddComponent<GateSelect>();
        WorldSwitcher switcher = _worldMap.AddComponent<WorldSwitcher>();
        // Off the map: the stars that unlock a world are counted while the level select hides the map.
        GateUI gateUI = Go("GateUI").AddComponent<GateUI>();
        Gate gate = _worldMap.AddComponent<Gate>();
        WorldBuy buy = _worldMap.AddComponent<WorldBuy>();
        Go("MapImage", _worldMap);
        Cloud cloud = Go("Cloud", _worldMap).AddComponent<Cloud>();
        cloud.WorldMap = _worldMap.transform;
        Label("TotalStarsMap", _worldMap);

        // There are four world views but only three gates, because world 1 is never locked.
        switcher.Worlds = new GameObject[4];
        switcher.Gates = new GameObject[3];
        for (int w = 1; w <= 4; w++)
        {
            // The loop variable is copied because a C# for loop shares one variable across
            // iterations. Without the copy, every lambda would see 5 after the loop ends.
            int world = w;
            GameObject view = Go("WorldView" + w, _worldMap);
            switcher.Worlds[w - 1] = view;
            // GateSelect takes a zero-based world index, while OpenLevelScreen below takes the
            // one-based number.
            Btn("GateSelect" + w, _worldMap, () => gateSelect.WorldSelect(world - 1));
            Picture("WorldImage" + w, view).gameObject.AddComponent<RectTransform>();
            // The listeners run in order after the click sound: open the level select, show this
            // world's screen, then hide the map.
            Button open = Btn("OpenWorld" + w, view,
                () => _levels.OpenLevelSelect(), () => _levels.OpenLevelScreen(world), () => _worldMap.SetActive(false));
            // World 1 gets no gate, so its open button has no entry in Covers.
            if (w == 1)
                continue;
            GameObject gateGo = Btn("Gate" + w, view, () => gateUI.UnlockGate(world - 1)).gameObject;
            gateGo.AddComponent<Animator>();
            Btn("BuyWorld" + w, gateGo, () => buy.ActivatePanel());
            // World w's gate fills index w-2, so worlds 2 to 4 fill indexes 0 to 2.
            switcher.Gates[w - 2] = gateGo;
            Covers[open.gameObject] = gateGo;
            // The gate fields are numbered one lower than the world. For world 3, Gate2 gets Gate3
            // and WorldImage2 gets this view's WorldImage3.
            Set(gateUI, "Gate" + (w - 1), gateGo);
            // Find looks up the picture made a few lines above by its name under this view.
            Set(gateUI, "WorldImage" + (w - 1), view.transform.Find("WorldImage" + w).gameObject);
            Set(gate, "Gate" + (w - 1), gateGo);
            Set(gate, "WorldImage" + (w - 1), view.transform.Find("WorldImage" + w).gameObject);
        }

        GameObject nameGo = Go("WorldName", _worldMap);
        // The 0.6-second clip fires ChangeImage at 0.3 seconds, halfway through the text
        // animation.
        AnimationClip nameAnim = new AnimationClip("WorldTextAnim", 0.6f);
        nameAnim.AddEvent(new AnimationEvent { time = 0.3f, functionName = "ChangeImage" });
        nameGo.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(nameAnim);
        WorldName worldName = nameGo.AddComponent<WorldName>();
        worldName.TextImageArray = Enumerable.Range(1, 4).Select(w => Picture("WorldName" + w, nameGo).gameObject).ToArray();
        // The displayed image is the Image on the name object itself; the four WorldName pictures
        // are its sources.
        worldName.CurrentImage = nameGo.AddComponent<Image>();

        gateUI.PopupUnlock = Screen("PopupUnlock", _worldMap, false);
        buy.Panels = Screen("WorldBuyPanel", _worldMap, false);
        // Buying also closes the panel, since both listeners run on one click.
        Btn("BuyWorld", buy.Panels, () => buy.BuyWorld(), () => buy.Panels.SetActive(false));
        Btn("CloseWorldBuy", buy.Panels, () => buy.Panels.SetActive(false));
        buy.Shop = _shop;
        // The world-buy panel gets an empty particle list rather than null.
        buy.Particles = new GameObject[0];

        GameObject quick = Go("QuickPlay", _worldMap);
        // A foreach variable is fresh on each iteration, so each quick button passes its own
        // difficulty string to PickLevel where level buttons pass a number.
        foreach (string difficulty in new[] { "Easy", "Medium", "Hard" })
            Btn("Quick" + difficulty, quick, () => _worldMap.SetActive(false), () => _levels.StartGameUI(),
                () => _popups.PickLevel(difficulty), () => _main.TutorialQuick());
    }

    // The level select: four level maps of 17 levels, stars, coins, the daily quest.
    private static void LevelSelect()
    {
        // The bundled file is read here just to learn each level's GameMode; the importer's own
        // source may be a different URL.
        XDocument levels = XDocument.Load(BundledLevels);
        _levelSelect = Screen("LevelSelect", null, false);
        LevelSelect select = _levelSelect.AddComponent<LevelSelect>();
        select.WorldSelectGO = _worldMap;
        Label("TotalCoinsLevelSelect", _levelSelect);
        // Star labels exist for worlds 1 to 3 only.
        select.TotalStarsWorld1 = Label("TotalStarsWorld1", _levelSelect);
        select.TotalStarsWorld2 = Label("TotalStarsWorld2", _levelSelect);
        select.TotalStarsWorld3 = Label("TotalStarsWorld3", _levelSelect);
        Btn("BackToWorlds", _levelSelect, () => select.OpenWorldSelect());
        // The daily button runs five steps in order: start the daily game, close the select, start
        // the game UI, fetch the daily level, then run the daily tutorial.
        select.DailyLevelButton = Btn("DailyButton", _levelSelect, () => _levels.DailyGame(), () => _levels.CloseLevelSelect(),
            () => _levels.StartGameUI(), () => _importer.GetDailyLevel(), () => _main.TutorialDaily()).gameObject;

        for (int w = 1; w <= 4; w++)
        {
            GameObject map = Screen("World" + w, _levelSelect, false);
            Set(_levels, "World" + w, map);
            // Each world holds 17 levels numbered on from the last: world 1 has 1 to 17 and world
            // 4 has 52 to 68.
            for (int n = (w - 1) * 17 + 1; n <= w * 17; n++)
                LevelButton(map, n, (string)levels.Root.Element("Level" + n).Element("GameMode"));
        }
        // World1 is found by name, so this must run after the loop has created that screen and its
        // Level1 to Level3 buttons.
        Transform world1 = _levelSelect.transform.Find("World1");
        select.HandLevelOne = TutorialStart("HandLevelOne", world1.gameObject, 1, () => _main.LevelOnePhase1());
        // The level-one glow is a plain inactive object, unlike the hand and the two other glows,
        // which are buttons registered in Covers.
        select.GlowLevelOne = Go("GlowLevelOne", world1.gameObject, false);
        select.GlowLevelTwo = TutorialStart("GlowLevelTwo", world1.gameObject, 2, () => _main.LevelTwoPhase1());
        select.GlowLevelThree = TutorialStart("GlowLevelThree", world1.gameObject, 3, () => _main.LevelThreePhase1());
    }

    // A tutorial hand or glow over a level button: it starts that level and its first tutorial step.
    private static GameObject TutorialStart(string name, GameObject world, int n, UnityAction phase)
    {
        string level = n.ToString();
        // Same start sequence as a level button: close the select, start the game UI, pick the
        // level. It then resets the tutorial and runs the given first step.
        GameObject cover = Btn(name, world, () => _levels.CloseLevelSelect(), () => _levels.StartGameUI(), () => _popups.PickLevel(level),
            () => _main.ResetTutorial(), phase).gameObject;
        cover.SetActive(false);
        // The cover's key is the LevelN button made by LevelButton, so that button must exist
        // first.
        Covers[world.transform.Find("Level" + n).gameObject] = cover;
        return cover;
    }

    private static void LevelButton(GameObject map, int n, string mode)
    {
        string level = n.ToString();
        // Every level button starts with these three calls. The mode may add one tutorial call,
        // and the extra-square switch always comes last.
        List<UnityAction> calls = new List<UnityAction> { () => _levels.CloseLevelSelect(), () => _levels.StartGameUI(), () => _popups.PickLevel(level) };
        // Modes other than these four, or a missing mode, add no tutorial call.
        switch (mode)
        {
            case "chest": calls.Add(() => _main.TutorialChest()); break;
            case "artifact": calls.Add(() => _main.TutorialArtifact()); break;
            case "reveal": calls.Add(() => _main.TutorialReveal()); break;
            case "flags": calls.Add(() => _main.TutorialFlag()); break;
        }
        // The world number is found by integer division. Level 17 gives 16/17+1 = 1, level 18
        // gives 17/17+1 = 2, and level 68 gives 67/17+1 = 4.
        calls.Add(() => _extra.Switch((n - 1) / 17 + 1));
        GameObject button = Btn("Level" + n, map, calls.ToArray()).gameObject;
        button.AddComponent<LevelButton>().LevelNr = n;
        GameObject type = Go("LevelType", button);
        // Each icon picture loads the sprite with its own name, for example Square or Reveal.
        foreach (string icon in new[] { "Square", "Hexagon", "Romb" })
            Picture(icon, type);
        GameObject modes = Go("LevelMode", button);
        foreach (string icon in new[] { "Classic", "Chest", "Flag", "Artifact", "Reveal" })
            Picture(icon, modes);
        GameObject stars = Go("Stars", Go("StarsContainer", button));
        stars.AddComponent<VerticalLayoutGroup>();
        // Each of the three stars shows its Inactive picture and keeps its Active one hidden.
        for (int s = 1; s <= 3; s++)
        {
            GameObject star = Go("Star" + s, stars);
            Picture("Inactive", star);
            Picture("Active", star, false);
            star.AddComponent<Star>();
        }
        // StarContainer is added after its three stars exist.
        stars.AddComponent<StarContainer>();
    }

    // The game's UI: score, counter, power-ups, border and background.
    private static void GameUI()
    {
        Label("ScoreText", _gameUI);
        Label("Amount", _gameUI);
        Picture("LevelIcon", _gameUI);
        _levels.PauseButton = Btn("PauseButton", _gameUI, () => _main.OpenPause()).gameObject;
        _gameUI.AddComponent<CameraHack>();
        // The shield effect starts hidden and carries its own Animator.
        _main.ShieldGo = Go("Shield", _gameUI, false);
        _main.ShieldGo.AddComponent<Animator>();

        GameObject powerups = Go("Powerups", _gameUI);
        PowerupManager manager = powerups.AddComponent<PowerupManager>();
        _main.ManagerPowerup = manager;
        // The order of names fixes which button becomes Shield, Radar, Vertical, Horizontal and
        // Square on the manager below, and which icon each one loads.
        string[] names = { "Shield", "Radar", "Vertical", "Horizontal", "Square" };
        ButtonPowerup[] buttons = new ButtonPowerup[5];
        for (int i = 0; i < 5; i++)
        {
            // Besides the click sound, the button gets its listeners below.
            GameObject go = Btn("Button (" + (i + 1) + ")", powerups).gameObject;
            ButtonPowerup power = go.AddComponent<ButtonPowerup>();
            power.Manager = _ui;
            power.DefaultImage = Art("PowerupDefault");
            power.ActivatedImage = Art("PowerupActivated");
            power.ActivatedBorder = Art("PowerupBorder");
            // For example, index 1 loads the sprite PowerupRadar.
            power.PowerupIcon = Art("Powerup" + names[i]);
            power.Icon = Picture("Icon", go).gameObject;
            power.Border = Picture("Border", go).gameObject;
            power.Background = Picture("Background", go).gameObject;
            power.CountGo = Go("Count", go);
            Picture("CountOff", power.CountGo);
            Picture("CountOn", power.CountGo);
            Label(names[i] + "Count", power.CountGo);
            // Only the shield button also calls ActivateShield, and it does so before Activate,
            // since listeners run in the order they are added.
            if (i == 0)
                go.GetComponent<Button>().onClick.AddListener(() => _ui.ActivateShield());
            go.GetComponent<Button>().onClick.AddListener(() => power.Activate());
            buttons[i] = power;
        }
        manager.Shield = buttons[0];
        manager.Radar = buttons[1];
        manager.Vertical = buttons[2];
        manager.Horizontal = buttons[3];
        manager.Square = buttons[4];

        GameObject border = Go("Border", _gameUI);
        GameBorder gameBorder = border.AddComponent<GameBorder>();
        gameBorder.LevelHandler = _levels;
        gameBorder.BoardGrass = Go("BoardGrass", border);
        gameBorder.BoardWinter = Go("BoardWinter", border);
        gameBorder.BoardSand = Go("BoardSand", border);
        gameBorder.BoardVolcano = Go("BoardVolcano", border);
        GameObject background = Go("Background", _gameUI);
        background.AddComponent<SpriteRenderer>();
        // Background0 to Background3, one per world, as with the four ExtraSquare sprites that
        // Switch chooses among by world number 1 to 4.
        background.AddComponent<BackgroundRenderer>().Bg = Arts("Background", 4);
        background.AddComponent<AssetImporter>();
        GameObject extra = Go("ExtraSquare", _gameUI);
        extra.AddComponent<SpriteRenderer>();
        _extra = extra.AddComponent<ExtraSquare>();
        _extra.ExtraSprites = Arts("ExtraSquare", 4);
    }

    // The popups the UIManager opens, and the settings panel.
    private static void Popups()
    {
        // Loads LevelIcon0 to LevelIcon4.
        _ui.LevelIcons = Arts("LevelIcon", 5);
        // Found by name on the map, so WorldMap must be built before Popups.
        _ui.TotalStars = _worldMap.transform.Find("TotalStarsMap").GetComponent<Text>();
        _ui.Shop = _shop;

        _ui.PopupPre = Screen("PopupPre", _uiManager, false);
        Btn("PlayButton", _ui.PopupPre, () => _ui.PopupPre.SetActive(false), () => _main.ActivateClick());
        // The head start runs before the popup closes and play is enabled.
        GameObject headStart = Btn("HeadStartButton", _ui.PopupPre, () => _main.HeadStart(),
            () => _ui.PopupPre.SetActive(false), () => _main.ActivateClick()).gameObject;
        HeadstartButton icons = headStart.AddComponent<HeadstartButton>();
        icons.IconFirstTime = Picture("IconFirstTime", headStart).gameObject;
        icons.IconVideo = Picture("IconVideo", headStart).gameObject;
        icons.IconCoins = Picture("IconCoins", headStart).gameObject;
        _ui.TutorialHeadStart = Screen("TutorialHeadStart", _ui.PopupPre, false);

        _ui.PopupLose = Screen("PopupLose", _uiManager, false);
        // The only label in the popups built here with preset text.
        _ui.DailyFail = Label("DailyFail", _ui.PopupLose, "Daily quest failed").gameObject;
        Btn("RestartButton", _ui.PopupLose, () => _ui.PopupLose.SetActive(false), () => _main.RestartGame());
        Btn("MenuButton", _ui.PopupLose, () => _ui.PopupLose.SetActive(false), () => _levels.CloseGameUI(), () => _levels.OpenLevelSelect());

        _ui.PopupWheel = Screen("PopupWheel", _uiManager, false);
        // Wheel reads _ui.PopupWheel, so it must run after the line above.
        Wheel();

        _ui.PopupWin = Screen("PopupWin", _uiManager, false);
        _ui.LevelCoins = Label("LevelCoins", _ui.PopupWin);
        // _tutorial is assigned later, in Tutorial, which is fine because the lambda reads the
        // field only when clicked.
        Btn("ContinueButton", _ui.PopupWin, () => _ui.PopupWin.SetActive(false), () => _levels.CloseGameUI(),
            () => _levels.OpenLevelSelect(), () => _tutorial.NextLevel());
        // The quick-play win popup returns to the level select without advancing the tutorial.
        _ui.PopupWinQuick = Screen("PopupWinQuick", _uiManager, false);
        Btn("QuickContinueButton", _ui.PopupWinQuick, () => _ui.PopupWinQuick.SetActive(false), () => _levels.CloseGameUI(),
            () => _levels.OpenLevelSelect());
        _ui.PopupDoneAll = Screen("PopupDoneAll", _uiManager, false);
        Btn("CloseDoneAll", _ui.PopupDoneAll, () => _ui.PopupDoneAll.SetActive(false));
        _ui.Fireworks = Go("Fireworks", _uiManager, false);

        GameObject settings = Screen("SettingsPanel", _uiManager, false);
        _main.SettingsPanel = settings;
        // Slide discards the new value, so each handler must read its slider itself.
        _ui.LenghtSlider = Slide("LenghtSlider", settings, 4, 20, () => _ui.ChangeLenght());
        _ui.HeightSlider = Slide("HeightSlider", settings, 4, 20, () => _ui.ChangeHeight());
        _ui.BombsCountSlider = Slide("BombsCountSlider", settings, 1, 100, () => _ui.ChangeBombsCount());
        _ui.EmptyCountSlider = Slide("EmptyCountSlider", settings, 0, 20, () => _ui.ChangeEmpty());
        _ui.LenghText = Label("LenghText", settings);
        _ui.HeightText = Label("HeightText", settings);
        _ui.BombsCount = Label("BombsCount", settings);
        _ui.EmptyCount = Label("EmptyCount", settings);
        Btn("Restart", settings, () => _ui.Restart(), () => settings.SetActive(false));
        LevelFactory factory = _main.GetComponent<LevelFactory>();
        // The level name typed in is passed to the factory when editing ends. SaveLevel then asks
        // the same factory to generate its matrix.
        Go("LevelName", settings).AddComponent<InputField>().onEndEdit.AddListener(level => factory.SetLevel(level));
        Btn("SaveLevel", settings, () => factory.GenerateMatrix());
        // The button that opens the settings panel sits on the game UI, outside the panel it
        // opens.
        Btn("SettingsButton", _gameUI, () => _main.ActivateSettingsPanel());
    }

    private static void Wheel()
    {
        GameObject popup = _ui.PopupWheel;
        GameObject holder = Go("WheelHolder", popup);
        holder.AddComponent<Animator>();
        GameObject wheelGo = Go("Wheel", holder);
        wheelGo.AddComponent<Rigidbody2D>();
        Wheel wheel = wheelGo.AddComponent<Wheel>();
        // Loads seven sprites, Prize0 to Prize6, for the two slice values.
        Sprite[] prizes = Arts("Prize", 7);
        WheelValue[] values = new WheelValue[2];
        for (int i = 0; i < 2; i++)
        {
            // The two slices are named Slice6 and Slice7 and hold PowerValue1 and PowerValue2.
            GameObject slice = Go("Slice" + (i + 6), wheelGo);
            WheelValue value = Picture("PowerValue" + (i + 1), slice).gameObject.AddComponent<WheelValue>();
            value.Sprites = prizes;
            values[i] = value;
            slice.AddComponent<WheelSliceProc>();
        }
        wheel.Power1 = values[0];
        wheel.Power2 = values[1];
        // The power-up list loads only the first six prize sprites, Prize0 to Prize5, as its own
        // array.
        wheel.Powerups = Arts("Prize", 6);
        wheel.FinalScore = Label("FinalScore", popup);
        wheel.PowerupHolder = Picture("PowerupHolder", popup).gameObject;
        wheel.SpinButton = Btn("SpinButton", popup, () => wheel.StartSpin()).gameObject;
        wheel.ClaimButton = Btn("ClaimButton", popup, () => wheel.ClaimPrize()).gameObject;
        wheel.DoubleButton = Btn("DoubleButton", popup, () => wheel.DoubleUp()).gameObject;
        // The double-video labels sit under the double button, so they share its active state.
        DoubleVideo video = Go("DoubleVideo", wheel.DoubleButton).AddComponent<DoubleVideo>();
        video.Double = Label("DoubleText", video.gameObject);
        video.WatchVideo = Label("WatchVideoText", video.gameObject);
        // The pointer is handed the wheel's transform to stop it against.
        Go("Pointer", popup).AddComponent<WheelStopper>().WheelTransform = wheelGo.transform;
    }

    // The shop: category buttons, the coins, power-ups and packs pages, its scrollbar.
    private static GameObject Shop()
    {
        // Not under the UIManager: buying a world opens it from the map, before any level has shown the UIManager.
        GameObject shop = Screen("Shop Panel", null, false);
        GameObject categories = Go("Categories", shop);
        ShopToggleGroup group = categories.AddComponent<ShopToggleGroup>();
        // Each category button gets the same two sprites, off and on, and a hidden arrow. Its
        // toggle runs after the click sound.
        foreach (string name in new[] { "CoinsCategory", "PowerupsCategory", "PacksCategory" })
        {
            GameObject go = Btn(name, categories).gameObject;
            ShopCategoryButton category = go.AddComponent<ShopCategoryButton>();
            category.ButtonSprites = new[] { Art("Category"), Art("CategoryOn") };
            category.ActiveArrow = Go("ActiveArrow", go, false);
            go.GetComponent<Button>().onClick.AddListener(() => category.Toggle());
        }
        GameObject pagesGo = Go("Pages", shop);
        pagesGo.AddComponent<ScrollRect>();
        ShopPageManager pages = pagesGo.AddComponent<ShopPageManager>();
        pages.ShopGroup = group;

        GameObject coins = Screen("CoinsPage", pagesGo, false);
        coins.AddComponent<RectTransform>();
        CoinsManager coinsManager = coins.AddComponent<CoinsManager>();
        // Copying the index gives each lambda its own value: BuyCoins0 to BuyCoins3 call
        // PurchaseCoins with 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            Btn("BuyCoins" + i, coins, () => coinsManager.PurchaseCoins(index));
        }
        GameObject videoGo = Go("Video", coins);
        ShopElement video = videoGo.AddComponent<ShopElement>();
        Btn("WatchVideo", videoGo, () => video.WatchVide());

        GameObject powerups = Screen("PowerupsPage", pagesGo, false);
        powerups.AddComponent<RectTransform>();
        // Each power-up is passed a lambda, so ShopPower can wire any of the five Buy methods the
        // same way.
        ShopPower(powerups, "Shield", (e, n) => e.BuyShield(n));
        ShopPower(powerups, "Radar", (e, n) => e.BuyRadar(n));
        ShopPower(powerups, "Vertical", (e, n) => e.BuyVertical(n));
        ShopPower(powerups, "Horizontal", (e, n) => e.BuyHorizontal(n));
        ShopPower(powerups, "Square", (e, n) => e.BuySquare(n));

        GameObject packs = Screen("PacksPage", pagesGo, false);
        packs.AddComponent<RectTransform>();
        ShopPackButtons(packs, "Detonator", (p, n) => p.BuyPackDetonator(n));
        ShopPackButtons(packs, "Explorer", (p, n) => p.BuyPackExplorer(n));
        ShopPackButtons(packs, "Full", (p, n) => p.BuyPackFull(n));

        GameObject bar = Go("Scrollbar", shop);
        bar.AddComponent<Scrollbar>();
        bar.AddComponent<ScrollBarManager>();
        Btn("CloseShop", shop, () => shop.SetActive(false));
        return shop;
    }

    private static void ShopPower(GameObject page, string name, Action<ShopElement, int> buy)
    {
        GameObject go = Go(name + "Element", page);
        ShopElement element = go.AddComponent<ShopElement>();
        // The pack of buy buttons starts hidden and is shown or hidden through the element's
        // TogglePack.
        element.ElementPack = Go(name + "Pack", go, false);
        element.ElementPack.AddComponent<Animator>();
        Btn("Open" + name, go, () => element.TogglePack());
        // Each element gets three amounts. For example, BuyShield3 calls BuyShield(3) through the
        // delegate.
        foreach (int n in new[] { 1, 3, 9 })
            Btn("Buy" + name + n, element.ElementPack, () => buy(element, n));
    }

    private static void ShopPackButtons(GameObject page, string name, Action<ShopPack, int> buy)
    {
        GameObject go = Go(name + "Pack", page);
        ShopPack pack = go.AddComponent<ShopPack>();
        // Names follow the same scheme with Pack inserted: BuyDetonatorPack9 calls
        // BuyPackDetonator(9).
        foreach (int n in new[] { 1, 3, 9 })
            Btn("Buy" + name + "Pack" + n, go, () => buy(pack, n));
    }

    // The tutorial: its overlay, hands and texts, the game-mode help popups and the final screen.
    private static void Tutorial()
    {
        GameObject root = Go("Tutorial");
        _tutorial = root.AddComponent<TutorialHandler>();
        // These lookups by name need LevelSelect, Popups, WorldMap and GameUI to have run already.
        _tutorial.World1 = _levelSelect.transform.Find("World1").gameObject;
        _tutorial.HeadStart = _ui.PopupPre.transform.Find("HeadStartButton").gameObject;
        _tutorial.QuickPlay = _worldMap.transform.Find("QuickPlay").gameObject;
        _tutorial.LevelSelect = _levels.gameObject;
        _tutorial.Powerups = _gameUI.transform.Find("Powerups").gameObject;
        _tutorial.Shadow = Go("Shadow", root, false);
        _tutorial.TutorialGrill = Screen("TutorialGrill", root, false);
        _tutorial.TutorialText = Label("TutorialText", _tutorial.TutorialGrill);
        Btn("CloseTutorialGrill", _tutorial.TutorialGrill, () => _main.CloseTutPopup());
        // The UIManager and the tutorial share the same grill popup.
        _ui.Tutorial = _tutorial.TutorialGrill;
        _tutorial.CanvasShadow1 = Go("CanvasShadow1", root, false);
        _tutorial.CanvasShadow2 = Go("CanvasShadow2", root, false);
        _tutorial.Misc = Go("Misc", root);
        _tutorial.Misc.AddComponent<RectTransform>();
        _tutorial.HandTapGame = Go("HandTapGame", root, false);
        _tutorial.HandHold = Go("HandHold", root, false);
        _tutorial.HandTapUI = Go("HandTapUI", root, false);
        _tutorial.FinalScreen = Screen("FinalScreen", root, false);
        Btn("CloseFinalScreen", _tutorial.FinalScreen, () => _tutorial.FinalScreen.SetActive(false));
        PowerupManager powers = _main.ManagerPowerup;
        // The list follows the power-up order. The shield's entry is a plain inactive object,
        // while the other four are hand buttons registered in Covers.
        _tutorial.HandsUI = new List<GameObject>
        {
            Go("HandUI1", powers.Shield.gameObject, false),
            Hand("HandUI2", powers.Radar, () => _main.LevelTwoPhase4()),
            Hand("HandUI3", powers.Vertical, () => _main.LevelThreePhase2()),
            Hand("HandUI4", powers.Horizontal, () => _main.LevelThreePhase4()),
            Hand("HandUI5", powers.Square, () => _main.LevelThreePhase6())
        };

        // All seven help popups share these two shadow objects.
        GameObject shadow = Go("HelpShadow", root, false);
        GameObject shadowFull = Go("HelpShadowFull", root, false);
        _tutorial.FlagGame = Help("FlagGame", "flags", root, shadow, shadowFull);
        _tutorial.RevealGame = Help("RevealGame", "reveal", root, shadow, shadowFull);
        _tutorial.ChestGame = Help("ChestGame", "chest", root, shadow, shadowFull);
        _tutorial.ArtifactGame = Help("ArtifactGame", "artifact", root, shadow, shadowFull);
        _tutorial.DailyGame = Help("DailyGame", "daily", root, shadow, shadowFull);
        _tutorial.QuickGame = Help("QuickGame", "quick", root, shadow, shadowFull);
        _tutorial.PowerupsReward = Help("PowerupsReward", "rewards", root, shadow, shadowFull);
        // The closer on the level select receives all seven help popups.
        _levelSelect.AddComponent<TutorialCloser>().TutorialPopups = new[]
        {
            _tutorial.FlagGame, _tutorial.RevealGame, _tutorial.ChestGame, _tutorial.ArtifactGame,
            _tutorial.DailyGame, _tutorial.QuickGame, _tutorial.PowerupsReward
        };
    }

    // A tutorial hand over a power-up button: it takes the press and moves the tutorial on.
    private static GameObject Hand(string name, ButtonPowerup power, UnityAction phase)
    {
        // Pressing the hand activates the power-up under it and then moves the tutorial on. It
        // does not call ActivateShield, which only the shield button adds.
        GameObject hand = Btn(name, power.gameObject, () => power.Activate(), phase).gameObject;
        hand.SetActive(false);
        // The hand is registered as lying over its power-up button while it is active.
        Covers[power.gameObject] = hand;
        return hand;
    }

    private static GameObject Help(string name, string mode, GameObject root, GameObject shadow, GameObject shadowFull)
    {
        GameObject popup = Screen(name, root, false);
        TutorialGamemodes help = popup.AddComponent<TutorialGamemodes>();
        help.Mode = mode;
        help.GrillText = Label(name + "Text", popup);
        help.Shadow = shadow;
        help.ShadowFull = shadowFull;
        // The Next button advances the popup's text.
        Btn(name + "Next", popup, () => help.SwitchText());
        return popup;
    }

    // The credits page on the world map: its title and the rules in the player's language, sound, feedback and links.
    private static void CreditsPage()
    {
        GameObject page = Screen("CreditsPage", _worldMap, false);
        Animation animation = page.AddComponent<Animation>();
        // The clip names match the show and hide names given to the panel below.
        animation.AddClip(new AnimationClip("CreditsShow", 0.3f), "CreditsShow");
        animation.AddClip(new AnimationClip("CreditsHide", 0.3f), "CreditsHide");
        CPanel panel = page.AddComponent<CPanel>();
        panel.show = "CreditsShow";
        panel.hide = "CreditsHide";
        // The title gets ten language versions.
        MyLocalisation title = Label("CreditsTitle", page).gameObject.AddComponent<MyLocalisation>();
        title.English = "Credits";
        title.French = "Crédits";
        title.Italian = "Riconoscimenti";
        title.German = "Mitwirkende";
        title.Spanish = "Créditos";
        title.Portuguese = "Créditos";
        title.Turkish = "Emeği geçenler";
        title.Polish = "Twórcy";
        title.Dutch = "Makers";
        title.Romanian = "Credite";
        Label("RulesText", page).gameObject.AddComponent<Credits>();
        EmailForm email = page.AddComponent<EmailForm>();
        ExternalLinks links = page.AddComponent<ExternalLinks>();
        Btn("MuteButton", page, () => AudioAssistant.Main.MuteButton());
        Btn("FeedbackButton", page, () => email.SendEmail());
        Btn("RateButton", page, () => email.RateUs());
        Btn("FacebookButton", page, () => email.FacebookShare());
        Btn("MoreGamesButton", page, () => links.MoreGames());
        // Both buttons open and close the page through the panel rather than by activating the
        // object directly.
        Btn("CloseCredits", page, () => panel.SetActive(false));
        Btn("CreditsButton", _worldMap, () => panel.SetActive(true));
    }

    // Building blocks.
    private static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // With false, the child keeps its local position, rotation and scale instead of its world
        // ones.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        // Deactivation happens after parenting, so the object starts hidden wherever it sits.
        if (!active)
            go.SetActive(false);
        return go;
    }

    private static GameObject Screen(string name, GameObject parent = null, bool active = true)
    {
        // Every popup and screen made this way is recorded in Screens.
        GameObject go = Go(name, parent, active);
        Screens.Add(go);
        return go;
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        // Labels start with empty text unless a text is passed.
        Text label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(string name, GameObject parent, bool active = true)
    {
        // The sprite is loaded by the object's own name, so pictures that share a name, such as
        // Icon, get the same art.
        Image image = Go(name, parent, active).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    private static Button Btn(string name, GameObject parent, params UnityAction[] calls)
    {
        GameObject go = Go(name, parent);
        // The Image is added before the Button.
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        ButtonObject sound = go.AddComponent<ButtonObject>();
        // The click sound is added first, so it always runs before the given calls, which then
        // follow in argument order. With no calls, a press only plays the sound.
        button.onClick.AddListener(() => sound.OnClickSound());
        foreach (UnityAction call in calls)
            button.onClick.AddListener(call);
        return button;
    }

    private static Slider Slide(string name, GameObject parent, float min, float max, UnityAction changed)
    {
        Slider slider = Go(name, parent).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        // The slider's value is dropped; the handler is called with no argument.
        slider.onValueChanged.AddListener(value => changed());
        return slider;
    }

    private static Sprite Art(string name)
    {
        return Resources.Load<Sprite>(name);
    }

    private static Sprite[] Arts(string prefix, int count)
    {
        // Names run from prefix0 to prefix(count-1). For example, Arts("Rock", 4) loads Rock0 to
        // Rock3.
        return Enumerable.Range(0, count).Select(i => Art(prefix + i)).ToArray();
    }

    private static AudioClip Clip(string name, float seconds)
    {
        // Blank clips are created by name and length.
        return AudioClip.Create(name, seconds);
    }

    // An inspector field of a script set by name (numbered twins on some scripts, the same children on the tile scripts).
    private static void Set(object target, string field, GameObject value)
    {
        // GetField finds public fields only and returns null for an unknown name, which makes
        // SetValue throw. The field must also accept a GameObject.
        target.GetType().GetField(field).SetValue(target, value);
    }
}
