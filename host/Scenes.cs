// The engine's part of the scenes: builds the objects of main, stage_mode_menu and game with the fields the
// scripts read. Sprites are blank one-unit boxes scaled to size.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside EngineLoop.Frame when its scene loads, after the previous scene's
/// objects that were not kept have been destroyed, and that same frame's Start calls then see the
/// fields set here.
/// </summary>
static class Scenes
{
    internal static void Register()
    {
        EngineLoop.scenes["main"] = MainMenu;
        EngineLoop.scenes["stage_mode_menu"] = StageMenu;
        EngineLoop.scenes["game"] = Game;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // Passing null leaves the object at the root. SetParent keeps the world position, which is
        // the origin for a new object.
        o.transform.SetParent(parent?.transform);
        // An inactive object stays in the scene list but gets no Start or Update until it is
        // shown, and its children count as inactive too.
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // AddComponent sends Awake before the text is assigned, so a label's Awake would see an
        // empty string.
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A blank sprite with a collider, centred at (x, y), w by h.</summary>
    static GameObject Box(string name, float x, float y, float w, float h, string tag = "Untagged")
    {
        GameObject o = Make(name);
        // The tag is set before any component is added, so it is already in place when their Awake
        // runs.
        o.tag = tag;
        o.transform.position = new Vector3(x, y);
        o.transform.localScale = new Vector3(w, h, 1);
        o.AddComponent<Renderer>();
        o.AddComponent<Collider2D>();
        return o;
    }

    static void MainMenu()
    {
        GameObject canvas = Make("Canvas");
        MainUI ui = canvas.AddComponent<MainUI>();
        ui.scoreText = Label("BestScore", canvas);
        // The guide starts hidden; as a Canvas child, show lists it once it is made active.
        ui.guide = Make("Guide", canvas, false);
        Make("UmengManager").AddComponent<UmengManager>();
        Make("ScriptHost").AddComponent<Example>();
    }

    static void StageMenu()
    {
        GameObject canvas = Make("Canvas");
        canvas.AddComponent<StageModeUIController>();
        // Nine level entries, Level1 to Level9, each with a Title and a BestTime label as
        // children.
        for (int level = 1; level <= 9; level++)
        {
            GameObject item = Make("Level" + level, canvas);
            // The level is set after AddComponent has already sent Awake, so Awake sees 0 and only
            // Start, in the first frame, sees the right number.
            item.AddComponent<StadeModeMenuLevel>().level = level;
            Label("Title", item);
            Label("BestTime", item);
        }
    }

    /// <summary>The plane (1.5 x 1) stands on the first floor, whose top is at -2.5; a jump rises 2.5 and a walk
    /// adds 0.5 unit/s. A top row's pieces hang with their bottom 1.6 to 2.1 over the floor: over a walking plane,
    /// under a jumping one. The camera sees 10 units high, from 4.9 behind the plane to 12.9 ahead.</summary>
    static void Game()
    {
        GameController controller = Make("GameController").AddComponent<GameController>();

        GameObject canvas = Make("Canvas");
        UIController ui = canvas.AddComponent<UIController>();
        ui.gameDes = Label("GameDes", canvas);
        ui.scoreText = Label("Score", canvas, "0");
        // scoreObjInGame is the GameObject that holds scoreText, not a separate object; the same
        // holds for timeObjInGame below.
        ui.scoreObjInGame = ui.scoreText.gameObject;
        ui.timeText = Label("Time", canvas, "0.000");
        ui.timeObjInGame = ui.timeText.gameObject;
        ui.menuDialog = Make("Menu", canvas, false);
        // Setting sits at the root, so it stays active and the slide command can find it. Its
        // slider hangs under the Menu dialog and is inactive until that dialog is shown.
        Make("Setting").AddComponent<Setting>().slider = Make("Sensitivity", ui.menuDialog).AddComponent<Slider>();
        ui.failDialog = Make("Fail", canvas, false);
        // This is a second object named Score, under Fail; show tells the two apart by path,
        // Canvas/Score against Canvas/Fail/Score.
        ui.scoreTextWhenFail = Label("Score", ui.failDialog, "0");
        ui.failMenuScoreGameObject = ui.scoreTextWhenFail.gameObject;
        Label("Lives", Make("Relive", ui.failDialog));
        ui.winDialog = Make("Win", canvas, false);
        ui.timeTextWhenWin = Label("Time", ui.winDialog, "0.000");

        // A centre y of -2 with height 1 puts the plane's bottom at -2.5, which is the floor's top
        // (floor centre -3, height 1).
        GameObject plane = Box("Plane", -5, -2, 1.5f, 1);
        plane.AddComponent<Rigidbody2D>().mass = 2;
        plane.AddComponent<Animator>();
        Character character = plane.AddComponent<Character>();
        character.walkForce = 120;
        character.jumpForceX = 60;
        character.jumpForceY = 840;
        controller.characterObj = plane;

        GameObject camera = Make("Main Camera");
        // The camera starts at x -1, which is 4 units ahead of the plane at -5 and matches
        // characterXOffset.
        camera.transform.position = new Vector3(-1, 0);
        camera.AddComponent<Camera>();
        FollowCamera follow = camera.AddComponent<FollowCamera>();
        follow.characterObj = plane;
        follow.characterXOffset = 4;
        GameObject wall = Make("MonsterWall", camera);
        // The position is set in local space, so the wall rides with the camera 9.5 units behind
        // it. The view's rear edge is 4.9 + 4 = 8.9 units behind the camera, so the wall waits
        // just out of sight.
        wall.transform.localPosition = new Vector3(-9.5f, 0);
        // A height of 1000 leaves no way over or under the wall.
        wall.transform.localScale = new Vector3(1, 1000, 1);
        wall.AddComponent<Collider2D>();
        wall.AddComponent<MonsterWall>();

        // At 20 wide with centre x -5, the first floor spans x -15 to 5.
        GameObject floor = Box("Floor", -5, -3, 20, 1, "Floor");
        floor.AddComponent<Floor>();

        MapGeneration map = Make("MapGeneration").AddComponent<MapGeneration>();
        map.characterObj = plane;
        map.firstFloor = floor;
        // Templates are built like scene objects and then taken out of the scene list by Prefab
        // below, so only their Instantiate copies run.
        map.monsterPrefs = Box("Monster", 0, 0, 1, 1, "Monster");
        map.monsterPrefs.AddComponent<Rigidbody2D>();
        map.monsterPrefs.AddComponent<Monster>().stepDis = -0.03f;
        map.winFlagPrefs = Box("WinFlag", 0, 0, 1, 3, "WinFlag");
        map.winFlagPrefs.AddComponent<WinFlag>();
        controller.topObsPrefs = Make("TopObs");
        controller.topObsPrefs.tag = "TopObs";
        // The TopObs root has no Renderer or collider of its own; its one Obs child box carries
        // them.
        controller.topObsPrefs.transform.position = new Vector3(0, 0.1f);
        controller.topObsPrefs.AddComponent<TopObs>();
        // SetParent keeps the child's world position, y 0.1, which equals the root's, so the
        // child's local offset is zero.
        Box("Obs", 0, 0.1f, 1, 1).transform.SetParent(controller.topObsPrefs.transform);
        // Prefab also takes out children, so Obs leaves the scene with TopObs. Awake has already
        // run on these components when they were added.
        EngineLoop.Prefab(map.monsterPrefs);
        EngineLoop.Prefab(map.winFlagPrefs);
        EngineLoop.Prefab(controller.topObsPrefs);

        GameObject audio = Make("AudioManager");
        audio.AddComponent<AudioSource>();
        AudioManager sounds = audio.AddComponent<AudioManager>();
        sounds.onJump = new AudioClip { name = "onJump" };
        sounds.onFail = new AudioClip { name = "onFail" };
        sounds.onWin = new AudioClip { name = "onWin" };
        Make("AdsManager").AddComponent<AdsManager>();
    }
}
