/*
 * Builds each of the game's scenes in code, on demand. Register maps scene names to builder
 * methods in SceneManager.scenes, and Engine.Step runs the matching builder after it clears the
 * object list for a pending load. The builders place objects with Make and Trigger, add components
 * and set the fields a scene file would hold, so scripts reach each other by direct reference.
 * Objects that are only to be copied later go through Prefab, which takes them out of
 * GameObject.all. The engine then neither updates nor collides them until Instantiate clones them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: the game's scenes built in code, with the objects, components and field values
// that Unity's scene files would hold. Art and sound are blank placeholders.
public static class Scenes
{
    public static void Register()
    {
        // These keys must match the strings given to LoadScene and to the nextScene fields below,
        // or the dictionary lookup in Engine.Step throws KeyNotFoundException.
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Tutorial 1"] = Tutorial;
        SceneManager.scenes["Level 1"] = Level;
    }

    static void Menu()
    {
        var menu = Make("Menu Manager", 0, 0);
        menu.AddComponent<AudioSource>();
        var manager = menu.AddComponent<MenueManager>();
        manager.clip = Clip("Click");
        manager.anim = Make("Transition", 0, 0).AddComponent<Animator>();
        // Host.Show lists active Text objects with nonempty text, so this label is what the menu
        // displays.
        Label("Title", "START / QUIT");
    }

    // walk w: the hint trigger, the source, the zone, then the exit
    static void Tutorial()
    {
        // The zone spans x -1.5 to 1.5 and z 9 to 11, past the source at z 6 and short of the exit
        // at z 13; players start at z 0.
        var zone = Trigger("Your Zone", 0, 10, 3, 2);
        zone.tag = "YourZone";
        // The zone is handed on so that each player's PelletVisualisator gets it as pelletHolder.
        Players(zone, true);
        Fader(Make("Fader", 0, 0));
        var walkHint = Label("Hint 1", "WALK WITH W A S D").gameObject;
        var sourceHint = Label("Hint 2", "TOUCH THE SOURCE WITH YOUR NEEDLE, BRING THE PELLET TO YOUR ZONE").gameObject;
        var exitHint = Label("Hint 3", "GO TO THE EXIT").gameObject;
        // Hidden hints are inactive, so Show leaves them out until something activates them.
        sourceHint.SetActive(false);
        exitHint.SetActive(false);

        // The hint box covers x -1 to 1 and z 2.5 to 3.5, in the path of Player (1) walking w from
        // the origin.
        var swap = Trigger("Hint Trigger", 0, 3, 2, 1).AddComponent<ActivateDeactivateOnTrigger>();
        swap.gameObjectsToDeactivate = new[] { walkHint };
        swap.gameObjectsToActivate = new[] { sourceHint };
        swap.clip = Clip("Hint");
        // Pellet() returns a prefab, so the source holds a template kept outside the scene rather
        // than a live pellet.
        Trigger("Source", 0, 6, 1, 1).AddComponent<DropPellet>().newPellet = Pellet();
        var exit = Trigger("Exit", 0, 13, 2, 1);
        exit.AddComponent<ChangeScene>().nextScene = "Level 1";
        // The exit starts inactive, so Engine.Triggers skips its collider until it is activated;
        // it is listed in gameObjectsToActivate below.
        exit.SetActive(false);

        var collected = zone.AddComponent<ActivateAfterCollected>();
        collected.toCollectAmount = 1;
        collected.pelletHolder = zone.transform;
        collected.gameObjectsToDeactivate = new[] { sourceHint };
        collected.gameObjectsToActivate = new[] { exitHint, exit };
        collected.clip = Clip("Exit");
        // One eye at x -4, z 3.
        Eyes(true, -4, 3);
    }

    // w to the conveyor, wait for a pellet, s through the eyes into the zone
    static void Level()
    {
        // The zone spans x -2 to 6 and z -7 to -5, behind the eyes at z -2.
        var zone = Trigger("Your Zone", 2, -6, 8, 2);
        zone.tag = "YourZone";
        // An empty object: ResetPelletParent reparents pellets under it, and the UI gets it as
        // sourceZone.
        var sourceZone = Make("Source Zone", 0, 0);
        Players(zone, false);

        var game = Make("Game", 0, 0);
        var fader = Fader(game);
        game.AddComponent<Countdown>().hasCountdown = true;
        var ui = game.AddComponent<UIVisualisations>();
        ui.yourZone = zone;
        ui.sourceZone = sourceZone;
        // These labels start empty, so Show lists them only once something sets their text.
        ui.timeText = Label("Time");
        ui.yourScoreTxt = Label("Your Score");
        ui.goalText = Label("Goal");
        ui.theirScoreTxt = Label("Their Score");
        ui.gameState = Label("Game State");
        game.AddComponent<AudioSource>();
        var health = game.AddComponent<Health>();
        health.health = 100;
        health.subtractionAmount = 200;
        health.healthBar = Make("Health Bar", 0, 0).AddComponent<Slider>();
        health.clip = Clip("Hurt");
        var replay = game.AddComponent<PressEnterToReplay>();
        replay.fader = fader;
        replay.nextScene = "Menu";

        // With center x 2.5 and size 6 by 3, the box spans x -0.5 to 5.5 and z -1.5 to 1.5 around
        // the container's origin.
        var container = Trigger("Behaelter", 0, 0, 6, 3);
        container.GetComponent<BoxCollider>().center = new Vector3(2.5f, 0, 0);
        var movement = container.AddComponent<BehaelterMovement>();
        movement.pellet = Pellet();
        movement.movingObject = container;
        movement.pelletHolder = Make("Pellet Holder", 0, 0, container).transform;
        container.AddComponent<MakePelletChild>().pelletHolder = movement.pelletHolder;
        // Prefab is called only after the container's components are wired, so each Instantiate
        // copies that wiring and remaps the container, its pellet holder and their components to
        // the new copy. The pellet prefab is not part of the container, so every clone keeps
        // pointing to the same one.
        Make("Spawner", 10, 4).AddComponent<BehaelterSpawner>().objectToSpawn = container.Prefab();
        // The conveyor spans x -5 to 15 and z 2.5 to 5.5, with the spawner at x 10 inside it; a
        // pellet leaving it is reparented under the source zone.
        Trigger("Conveyor", 5, 4, 20, 3).AddComponent<ResetPelletParent>().temporaryParent = sourceZone.transform;
        // This box spans x -2.5 to -1.5, overlapping the conveyor's low end.
        Trigger("Conveyor End", -2, 4, 1, 3).AddComponent<DeletePelletsOnCollision>();
        // Two eyes, at x 0 and x 4 on z -2, one in front of each player's start.
        Eyes(false, 0, -2, 4, -2);
    }

    static void Players(GameObject zone, bool noCountdown)
    {
        // A single tagged AudioSource is shared by both players' visualisators.
        var sfx = Make("SFX", 0, 0);
        sfx.tag = "SFX";
        var sound = sfx.AddComponent<AudioSource>();
        // One delivered-pellet prefab serves both players.
        var delivered = Make("Delivered Pellet", 0, 0).Prefab();
        for (int i = 1; i <= 2; i++)
        {
            // 4 * i - 4 puts Player (1) at x 0 and Player (2) at x 4; its parts use the same x so
            // they sit on their player once parented.
            var player = Make("Player (" + i + ")", 4 * i - 4, 0);
            player.tag = "Player";
            player.AddComponent<CharacterController>();
            var movement = player.AddComponent<SimpleMovement>();
            movement.moveSpeed = 5;
            movement.step = 10;
            movement.noCountdown = noCountdown;
            // Make sets the position before the parent, and Transform.parent keeps world position.
            // So a model made at x 4 under Player (2) at x 4 ends with local x 0.
            movement.playerModel = Make("Model", 4 * i - 4, 0, player).transform;
            var visualisator = player.AddComponent<PelletVisualisator>();
            visualisator.pm = player.AddComponent<PlayerManager>();
            visualisator.pelletVisual = Make("Carried Pellet", 4 * i - 4, 0, player);
            visualisator.pelletHolder = zone.transform;
            visualisator.newPellet = delivered;
            visualisator.audioSrc = sound;
            visualisator.collectSound = Clip("Collect");
            // The needle is a 0.2 by 0.2 trigger 0.7 ahead in z on its own child object. The
            // player's CharacterController is not a trigger, so pairs it joins need a trigger on
            // the other side.
            Trigger("Needle", 4 * i - 4, 0.7f, 0.2f, 0.2f, player).tag = "PlayerNeedle";
        }
        var midpoint = Make("Midpoint", 0, 0).AddComponent<CalculateMidpoint>();
        // Find only matches active objects in the scene, which both players are right after the
        // loop.
        midpoint.playerOne = GameObject.Find("Player (1)").transform;
        midpoint.playerTwo = GameObject.Find("Player (2)").transform;
        var camera = Make("Main Camera", 0, -8);
        // Make always puts y at 0, so the camera's height is set afterwards.
        camera.transform.position = new Vector3(0, 10, -8);
        camera.AddComponent<CameraFollow>().player = midpoint.gameObject;
    }

    static void Eyes(bool isTutorial, params float[] places)
    {
        var manager = Make("Eye Manager", 0, 0).AddComponent<EyeManager>();
        manager.isTutorial = isTutorial;
        // Places come as x, z pairs; integer division drops an unpaired last value.
        manager.eyes = new GameObject[places.Length / 2];
        for (int i = 0; i < manager.eyes.Length; i++)
        {
            float x = places[2 * i], z = places[2 * i + 1];
            var eye = manager.eyes[i] = Trigger("Eye (" + (i + 1) + ")", x, z, 2, 2, manager.gameObject);
            eye.AddComponent<Animator>();
            // Only the first eye gets watchAtPlayerOne set to true.
            eye.AddComponent<LookAtEye>().watchAtPlayerOne = i == 0;
            var single = eye.AddComponent<SingleEye>();
            // These materials are told apart only by name.
            single.standartMat = new Material { name = "Standard" };
            single.lightedUp = new Material { name = "Lighted Up" };
            single.evilMat = new Material { name = "Evil" };
            single.objectToChangeMat = Make("Iris", x, z, eye);
            single.objectToChangeMat.AddComponent<MeshRenderer>();
            single.objectToChangeMat.AddComponent<PulseEffect>();
            single.objectToChange2 = Make("Lid", x, z, eye);
            single.objectToChange2.AddComponent<MeshRenderer>();
        }
    }

    static GameObject Pellet()
    {
        var pellet = Trigger("Pellet", 0, 0, 1, 1);
        pellet.tag = "Pellet";
        pellet.AddComponent<PelletKiller>();
        return pellet.Prefab();
    }

    static ScreenFader Fader(GameObject owner)
    {
        var fader = owner.AddComponent<ScreenFader>();
        fader.blackScreen = Make("Black Screen", 0, 0).AddComponent<CanvasGroup>();
        fader.fadeSpeed = 1;
        return fader;
    }

    /// <summary>
    /// With length 0.5, AudioSource.isPlaying stays true for half a second after PlayOneShot of
    /// this clip.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name, length = 0.5f };

    static Text Label(string name, string text = "")
    {
        var label = Make(name, 0, 0).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The height is always 1, so boxes at y 0 always overlap in y; width runs along x and depth
    /// along z.
    /// </summary>
    static GameObject Trigger(string name, float x, float z, float width, float depth, GameObject parent = null)
    {
        var made = Make(name, x, z, parent);
        var box = made.AddComponent<BoxCollider>();
        box.size = new Vector3(width, 1, depth);
        box.isTrigger = true;
        return made;
    }

    static GameObject Make(string name, float x, float z, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, 0, z);
        // Because Transform.parent keeps the world position, x and z are world coordinates even
        // for children.
        made.transform.parent = parent?.transform;
        return made;
    }
}
