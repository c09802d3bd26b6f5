using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code, as loading a scene file would: the main menu, and one level layout
/// loaded as "Easy", "Medium", "Hard" and "Extreme". The level runs right along x from the player:
/// graveyard zones, a transform area, the zombie, the man with the shotgun, a spike, a health pack,
/// the key box, the gate and the bats. Objects that scripts only show and hide carry a Text label.
/// </summary>
public static class Scenes
{
    public static readonly string[] Levels = { "Easy", "Medium", "Hard", "Extreme" };

    const string ControlsText = "A/D run, W/Space jump, S crouch, Q attack, E use, Escape pause";

    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        foreach (string level in Levels)
        {
            SceneManager.Register(level, () => Level(level));
        }
    }

    static void MainMenu()
    {
        GameObject music = Make("Music");
        music.tag = "Music";
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicLoader>();

        MainMenuManager menu = Make("MainMenu").AddComponent<MainMenuManager>();
        menu.EasyName = "Easy";
        menu.MainButtons = Label("MainButtons", "Play, Options, Credits, Controls, Quit").gameObject;
        menu.OptionsMenu = OptionsPanel(null);
        menu.CreditsMenu = Label("CreditsMenu", "Credits, music link, font link").gameObject;
        menu.Controls = Label("Controls", ControlsText).gameObject;
        menu.PlaySelect = Label("PlaySelect", "Easy, Medium, Hard, Extreme").gameObject;
    }

    static void Level(string name)
    {
        Box(Make("Ground", null, 100, -4.5f), 400, 1, false);
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<Animator>();

        // The manager comes first, so that PauseMenu hides the pause panels before they start.
        // PauseMenu is its first script, so the pause buttons' Restart and MainMenu are its own.
        GameObject managerObject = Make("Manager");
        PauseMenu pause = managerObject.AddComponent<PauseMenu>();
        Manager manager = managerObject.AddComponent<Manager>();
        manager.SceneName = manager.HighScoreName = pause.SceneName = name;
        manager.MainMenuName = pause.MainMenuName = "MainMenu";
        manager.Canvas = pause.Canvas = canvas;
        manager.PauseButton = Label("PauseButton", "Pause", canvas).gameObject;
        manager.MobileButtons = Label("MobileButtons", "Left, Right, Jump, Crouch, Attack", canvas).gameObject;
        manager.ScoreText = Label("Score", "", canvas);
        manager.HighScoreText = Label("HighScore", "", canvas);
        manager.TimeAlive = Label("TimeAlive", "", canvas);
        manager.ScoreText3 = Label("DeathScore", "", canvas);
        manager.HealthValue = Make("Health", canvas).AddComponent<Slider>();
        manager.WinCanvas = Label("WinCanvas", "You escaped", canvas).gameObject;
        manager.ScoreText2 = Label("WinScore", "", manager.WinCanvas);
        manager.HighScoreText2 = Label("WinHighScore", "", manager.WinCanvas);
        manager.TimeAlive2 = Label("WinTime", "", manager.WinCanvas);
        manager.DayObjects = Label("DayObjects", "Day sky").gameObject;
        manager.NightObjects = Label("NightObjects", "Night sky and fog").gameObject;
        manager.Enviromant = Make("Environment");
        manager.Enviromant.AddComponent<Animator>();
        pause.MainPauseMenuGO = Label("MainPauseMenu", "Resume, Restart, Options, Controls, Main menu", canvas).gameObject;
        pause.ControlsGO = Label("Controls", ControlsText, canvas).gameObject;
        pause.OptionsMenuGO = OptionsPanel(canvas);

        GameObject playerObject = Make("Player", null, 0, -3.5f);
        playerObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        playerObject.AddComponent<Animator>();
        Box(playerObject, 1, 1, false);
        PlayerMovement player = playerObject.AddComponent<PlayerMovement>();
        player.JumpSpeed = 10;
        player.Jump = Make("JumpSound", playerObject).AddComponent<AudioSource>();
        player.Particle = Make("Particle", playerObject).AddComponent<ParticleSystem>();
        player.Blood = Make("Blood", playerObject).AddComponent<ParticleSystem>();
        player.Body = Make("Body", playerObject);
        player.Wings = Make("Wings", playerObject);
        player.GraveStone = Make("GraveStone", playerObject);
        player.GraveyardPoints = new[] { Make("GraveyardPoint0", null, 6), Make("GraveyardPoint1", null, 3), Make("GraveyardPoint2", null, 11), Make("GraveyardPoint3", null, 9) };

        GameObject camera = Make("Camera", null, 0, 0);
        camera.AddComponent<CameraFollow>().Player = playerObject.transform;
        Sun sun = Make("Sun", null, 6, 4).AddComponent<Sun>();
        sun.Camera = camera.transform;
        sun.XOffset = 6;

        GameObject area = Make("TransformArea", null, 14, -3.5f);
        Box(area, 2, 2, true);
        area.AddComponent<TransformArea>().Particle = Make("TransformParticle", area).AddComponent<ParticleSystem>();

        GameObject zombie = Make("Monster", null, 24, -3.22f);
        zombie.AddComponent<Animator>();
        Box(zombie, 1, 1.5f, false);
        zombie.AddComponent<CircleCollider2D>();
        Monster monster = zombie.AddComponent<Monster>();
        monster.Speed = 1;
        monster.MinDistanceFromPlayer = 2;
        monster.LeftEdge = Make("MonsterLeftEdge", null, 20).transform;
        monster.RightEdge = Make("MonsterRightEdge", null, 28).transform;
        GameObject club = Make("MonsterClub", zombie);
        Box(club, 3, 1, true);
        club.AddComponent<MonsterClub>();

        GameObject shooter = Make("ManWithShotgun", null, 39, -3.5f);
        shooter.AddComponent<Animator>();
        Box(shooter, 1, 1, false);
        shooter.AddComponent<CircleCollider2D>();
        ManWithShotgun man = shooter.AddComponent<ManWithShotgun>();
        man.Player = playerObject.transform;
        man.MinDistance = 5;
        man.LeftEdge = Make("ShotgunLeftEdge", null, 34).transform;
        man.RightEdge = Make("ShotgunRightEdge", null, 44).transform;
        man.GunShot = Make("GunShot", shooter).AddComponent<ParticleSystem>();
        man.ExplinationMark = Label("ExplinationMark", "!", shooter).gameObject;

        GameObject spike = Make("Spike", null, 48, -3.5f);
        Box(spike, 1, 1, true);
        spike.AddComponent<Spike>();
        GameObject pack = Make("HealthPack", null, 51, -3.5f);
        Box(pack, 1, 1, true);
        pack.AddComponent<HealthPack>();

        GameObject keyBoxObject = Make("KeyBox", null, 55, -3.5f);
        Box(keyBoxObject, 2, 2, true);
        KeyBox keyBox = keyBoxObject.AddComponent<KeyBox>();
        keyBox.OpenBoxText = Label("OpenBoxText", "E: open the box", keyBoxObject).gameObject;
        keyBox.GrabKeyText = Label("GrabKeyText", "E: take the key", keyBoxObject).gameObject;
        keyBox.Key = Label("Key", "Key", keyBoxObject).gameObject;
        keyBox.Box = Make("Box", keyBoxObject);
        keyBox.Box.AddComponent<Animator>();

        GameObject gateObject = Make("Gate", null, 60, -3.5f);
        Box(gateObject, 2, 2, true);
        Gate gate = gateObject.AddComponent<Gate>();
        gate.GateMesh = Label("GateMesh", "Gate", gateObject).gameObject;
        gate.GateDisappear = Make("GateParticles", gateObject).AddComponent<ParticleSystem>();
        gate.NoKeyText = Label("NoKeyText", "The gate is locked: find the key", gateObject).gameObject;
        gate.EscapeText = Label("EscapeText", "E: escape", gateObject).gameObject;

        Make("BatLeftEdge", null, 66);
        Make("BatRightEdge", null, 76);
        GameObject bat = Make("Bat", null, 71, 3);
        Box(bat, 1, 1, true);
        BatAttack attack = bat.AddComponent<BatAttack>();
        attack.StartSpeed = 3;
        attack.FollowingPoint = Make("BatPoint", null, 71, 3).transform;
        attack.FollowingPoint.gameObject.AddComponent<BatFollowingPoint>();
        BatMovement flying = Make("FlyingBat", null, 0, 3).AddComponent<BatMovement>();
        flying.Speed = 3;
        flying.FollowingPoint = Make("FlyingBatPoint", null, 0, 3).transform;

        GameObject levelTexts = Make("LevelTexts");
        levelTexts.AddComponent<LevelTexts>().Text = Label("LevelText", "Find the key and escape through the gate", levelTexts).gameObject;
    }

    /// <summary>
    /// The options panel of the main menu and of the pause menu.
    /// </summary>
    static GameObject OptionsPanel(GameObject parent)
    {
        GameObject panel = Label("OptionsMenu", "Options: quality, music, game sounds", parent).gameObject;
        Options options = panel.AddComponent<Options>();
        options.ResText = Label("ResText", "", panel);
        options.ExpandableMenu = Label("ExpandableMenu", "Extreme, High, Good, Ok, Bad", panel).gameObject;
        options.MusicSlider = Make("MusicSlider", panel).AddComponent<Slider>();
        options.GameSounds = Make("GameSounds", panel).AddComponent<Slider>();
        return panel;
    }

    /// <summary>
    /// x and y are taken from the parent's position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        GameObject made = new GameObject(name);
        Vector3 origin = parent == null ? new Vector3(0, 0, 0) : parent.transform.position;
        made.transform.parent = parent?.transform;
        made.transform.position = origin + new Vector3(x, y, 0);
        return made;
    }

    static Text Label(string name, string text, GameObject parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Box(GameObject owner, float width, float height, bool trigger)
    {
        BoxCollider2D box = owner.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }
}
