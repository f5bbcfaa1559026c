// The game's scene, built in code as Unity would load it, and the commands that drive it: the
// services, the main camera and the StateMachine with its screens (loading, main menu, a Simon Says
// board, the tutorial board, the two-player mode), and the prefabs the scripts load from Resources.
// The program feeds it standard input; the tests build and drive the same scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using SimonSays;
using UnityEngine;
using UnityEngine.Audio;
using Utils;

/// <summary>
/// Every screen is built through Scene: made inactive, given its components and fields, and woken
/// only when an ancestor is activated. Objects made with Scene.Make and never activated stay hidden
/// until a script shows them.
/// </summary>
public static class Game
{
    /// <summary>A fresh world (Random seeded with 0) holding the game, showing the loading screen.</summary>
    public static void Build()
    {
        World.Reset();
        // The flag is static, so it is not part of what World.Reset clears. While it is true,
        // OnClick ignores menu clicks, so each build starts with it false.
        MainMenuButton.buttonClicked = false;

        GameObject services = Scene.Make("Services");
        Scene.Add<AudioManager>(services);
        Scene.Add<GameboardStatusManager>(services);
        Scene.Add<MusicMuzzler>(services);
        Scene.Add<GoogleAnalytics>(services);
        // The services are activated only after all four components and their fields are in place.
        // From this point GameboardStatusManager records board completions.
        services.SetActive(true);
        // The mixer goes into the same name-keyed resource registry that Prefab fills.
        World.RegisterResource("AudioMixer", new AudioMixer());

        Camera camera = Scene.MainCamera();
        // The camera is switched off while ScreenShake gets its cam field, then switched back on,
        // so ScreenShake's Awake sees the field set.
        camera.gameObject.SetActive(false);
        Scene.Add<ScreenShake>(camera.gameObject, ("cam", camera));
        camera.gameObject.SetActive(true);

        GameObject particles = Scene.Make("MagicalParticlesSmall");
        Scene.Add<ParticleSystem>(particles);
        // MagicalParticlesSmall, LoadingIcon and MultiplayerHelpButton are registered by their
        // object names, so a load by those names finds them.
        Prefab(particles);
        Prefab(Scene.Make("LoadingIcon"));
        GameObject help = Scene.Make("MultiplayerHelpButton");
        Scene.Add<Tap>(help, ("tapArea", Scene.Collider(help, 2, 2)));
        Scene.Add<SSHelpButton>(help, ("destroyOnTap", true), ("isMultiplayer", true));
        Prefab(help);
        // The two MultiplayerGameboard prefabs are built here, before any screen, so they are
        // registered before the two-player mode can ask for them.
        MultiplayerBoard(1);
        MultiplayerBoard(2);

        GameObject loading = Scene.Make("Loading");
        // The loading screen stays inactive here; the StateMachine receives it as firstScreen.
        Scene.Add<Initializer>(loading, ("initializerObjects", new[] { services }));

        GameObject menu = Scene.Make("MainMenu");
        Scene.Add<ExitGame>(menu, ("inMainMenu", true));
        Scene.Add<AnalyticComponent>(menu, ("screenName", "Main Menu"));
        // The x positions -4, 0 and 4 with 3-unit-wide colliders cover -5.5..-2.5, -1.5..1.5 and
        // 2.5..5.5, so a tap lands on at most one button.
        MenuButton(menu, "BoardOneButton", "GoToGameboardOneEvent", -4);
        MenuButton(menu, "TutorialButton", "GoToTutorialEvent", 0);
        MenuButton(menu, "TwoPlayerButton", "GoToMultiplayerEvent", 4);

        // One 1-second Completed sound is shared by the board's and the tutorial's SSManager.
        AudioAsset completed = Scene.Sound("Completed", 1f);

        GameObject machine = Scene.Make("StateMachine");
        // Each State pairs an event type name with a screen. Both InitializedEvent and
        // GoToMainMenuEvent lead to the same menu object.
        Scene.Add<StateMachine>(machine, ("firstScreen", loading), ("states", new[]
        {
            State("InitializedEvent", menu),
            State("GoToMainMenuEvent", menu),
            State("GoToGameboardOneEvent", Board(completed)),
            State("GoToTutorialEvent", Tutorial(completed)),
            State("GoToMultiplayerEvent", TwoPlayer()),
        }));
        // The machine is activated last, so every screen and prefab exists when it wakes.
        machine.SetActive(true);
    }

    /// <summary>One command: `tap NAME`, `wait SECONDS` or `key escape`; empty and # lines are skipped.</summary>
    public static void Execute(string line)
    {
        // A count of 2 keeps everything after the first word as one name: "tap Main Camera" gives
        // ["tap", "Main Camera"].
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // An empty or all-space line gives zero words and is skipped, the same as a line starting
        // with #.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // A bare "tap" has one word, so it falls through to the unknown-command message.
        if (words.Length == 2 && words[0] == "tap")
        {
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("[Example] nothing named " + words[1] + " to tap");
                return;
            }
            // Scene.Tap presses at the object's position projected through Camera.main. What
            // reacts is whatever handles a touch at that point.
            Scene.Tap(target);
        }
        else if (words.Length == 2 && words[0] == "wait")
        {
            // The invariant culture makes "0.5" mean half a second under any locale. A non-number
            // throws a FormatException.
            World.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (line.Trim() == "key escape")
        {
            World.ReleaseKey(KeyCode.Escape);
            // One Step lets a frame observe the release.
            World.Step();
        }
        else
        {
            Console.WriteLine("[Example] unknown command: " + line);
        }
    }

    private static GameObject Board(AudioAsset completed)
    {
        GameObject board = Scene.Make("Board");
        SSButton[] buttons = Buttons(board, "Button");
        // With id 1, Gameboard.OnEnable sets GameboardStatus.currentGameboard to 1 while this
        // board is shown. A completion then writes the key "GameboardCompleted1".
        Gameboard gameboard = Scene.Add<Gameboard>(board, ("id", 1));
        // Three rounds makes the board winnable after round 3.
        SSInfo info = Info(board, buttons, 3);
        SSGameController game = Scene.Add<SSGameController>(board, ("simonSaysInfo", info));
        SSFreestyle freestyle = Scene.Add<SSFreestyle>(board, ("gameController", game), ("simonSaysInfo", info));
        // SSInfo is added before its SSManager exists, so the manager is set afterwards. The board
        // is still inactive, so this happens before either component wakes.
        World.SetField(info, "manager", Scene.Add<SSManager>(board, ("completionAudioAsset", completed), ("completionDelay", 1f)));
        Scene.Add<ExitGame>(board);
        Scene.Add<AnalyticComponent>(board, ("screenName", "Board One"), ("gameBoard", gameboard), ("simonSaysGame", game), ("freestyleGame", freestyle));
        Scene.Add<ShakeOnWrongButtonPressed>(board, ("intensity", 0.2f), ("time", 0.3f));
        // The high score sits at (6, 4) and the round counter at (3, 4). Their right digits sit
        // one unit further right.
        Counter<SSHighScore>(board, "HighScore", 6f, game);
        Counter<SSRoundCounter>(board, "RoundCounter", 3f, game);
        GameObject help = Child("HelpButton", board, -7f, -4f);
        Scene.Add<Tap>(help, ("tapArea", Scene.Collider(help, 2, 2)));
        Scene.Add<SSHelpButton>(help);
        GameObject freestyleButton = Child("FreestyleButton", board, 7f, -4f);
        Scene.Add<Tap>(freestyleButton, ("tapArea", Scene.Collider(freestyleButton, 2, 2)));
        Scene.Add<SSFreestyleButton>(freestyleButton);
        Back(board);
        Scene.Add<PlayTutorialOnFirstTime>(Child("TutorialCheck", board));
        return board;
    }

    private static GameObject Tutorial(AudioAsset completed)
    {
        GameObject tutorial = Scene.Make("Tutorial");
        // The tutorial is won after four rounds.
        SSInfo info = Info(tutorial, Buttons(tutorial, "Button"), 4);
        SSTutorial game = Scene.Add<SSTutorial>(tutorial, ("simonSaysInfo", info));
        // tutorial is true here, unlike the board's SSManager.
        World.SetField(info, "manager", Scene.Add<SSManager>(tutorial, ("tutorial", true), ("completionAudioAsset", completed), ("completionDelay", 1f)));
        Scene.Add<AnalyticComponent>(tutorial, ("screenName", "Tutorial"));
        GameObject indicator = Child("Indicator", tutorial);
        Scene.Add<SSTutorialIndicator>(indicator, ("thisRenderer", Scene.Add<MeshRenderer>(indicator)), ("gameController", game),
            ("offset", new Vector3(0f, 1.5f, 0f)), ("speed", 5f));
        return tutorial;
    }

    private static GameObject TwoPlayer()
    {
        GameObject two = Scene.Make("TwoPlayer");
        Scene.Add<AnalyticComponent>(two, ("screenName", "Two Player"));
        GameObject select = Child("Select", two);
        SelectCharacter selectCharacter = Scene.Add<SelectCharacter>(select);
        SpriteRenderer[] portraits = new SpriteRenderer[2];
        FollowPathParticles[] selecters = new FollowPathParticles[2];
        for (int player = 0; player < 2; player++)
        {
            // Player 1's portrait sits at (-5, 2) and player 2's at (5, 2). Each selecter trail
            // follows its own player's portrait.
            GameObject portrait = Child("Player" + (player + 1), select, player == 0 ? -5f : 5f, 2f);
            portraits[player] = Scene.Add<SpriteRenderer>(portrait);
            Scene.Collider(portrait, 2, 2);
            Scene.Add<ChangePlayerButton>(portrait, ("characterSelect", selectCharacter), ("player", player));
            selecters[player] = Particles("Selecter" + player, select, portraits[player].transform);
        }
        // One particle trail per player and character, as SelectCharacter indexes them (player * 5 + character - 1).
        FollowPathParticles[] trails = new FollowPathParticles[10];
        for (int i = 0; i < trails.Length; i++)
        {
            // i / 5 sends trails 0..4 to player 1's portrait and 5..9 to player 2's. For example,
            // player 2 choosing the beaver (character 2) is trail 5 + 2 - 1 = 6.
            trails[i] = Particles("Particles" + i, select, portraits[i / 5].transform);
        }
        Sprite[] characterSprites = { Picture("turtle"), Picture("beaver") };
        for (int i = 0; i < characterSprites.Length; i++)
        {
            GameObject button = Child(i == 0 ? "Turtle" : "Beaver", select, i == 0 ? -2f : 2f, -2f);
            Scene.Collider(button, 2, 2);
            // The character value is i + 1, so the turtle is character 1 and the beaver is
            // character 2.
            Scene.Add<CharacterSelectButton>(button, ("selectCharacter", selectCharacter), ("character", (SelectCharacter.Characters)(i + 1)));
        }
        // Play is made with Make, not Child, so it stays inactive when Select wakes.
        // SelectCharacter holds it as playButton.
        GameObject play = Scene.Make("Play", select, 0f, -4f);
        Scene.Collider(play, 2, 2);
        Scene.Add<PlayButton>(play, ("CharacterSelection", selectCharacter));
        // These fields are set after the components are added but still before anything under
        // TwoPlayer is active.
        World.SetField(selectCharacter, "playerSprites", portraits);
        World.SetField(selectCharacter, "playButton", play);
        World.SetField(selectCharacter, "buttonSprites", characterSprites);
        World.SetField(selectCharacter, "buttonParticles", trails);
        World.SetField(selectCharacter, "playerSelecters", selecters);
        // A 60-second clip marked as music plays whenever the Select object is enabled.
        World.SetField(selectCharacter, "backgroundMusic", Scene.Add<PlaySoundOnEnable>(select, ("asset", Scene.Sound("TwoPlayerMusic", 60f, true))));

        GameObject back = Back(two);
        // A prefab that no Resources.Load asks for: registering it is how the stand-in makes a prefab.
        GameObject rocket = Scene.Make("Rocket");
        // The trail is an active child, while the explosion is made inactive.
        Scene.Add<FireworksRocket>(rocket, ("rocketRenderer", Scene.Add<SpriteRenderer>(rocket)), ("trail", Child("Trail", rocket)),
            ("explosion", Scene.Make("Explosion", rocket)), ("pointLight", Scene.Add<Light>(rocket)), ("minHeight", 8f), ("maxHeight", 12f),
            ("speed", 20f), ("soundComponent", Scene.Add<PlaySound>(rocket)), ("explosionSound", Scene.Sound("Explosion", 1f)));
        Prefab(rocket);
        // The replay button, UI and shadow start hidden. The border, boxes and pointers are active
        // children.
        Scene.Add<MultiplayerGameHandler>(two, ("backButton", back), ("replayButton", Scene.Make("ReplayButton", two)),
            ("UICanvas", Scene.Make("UI", two)), ("border", Child("Border", two)), ("rockets", new[] { rocket }),
            ("boxPaths", new[] { Scene.Add<FollowPath>(Child("Box1", two)), Scene.Add<FollowPath>(Child("Box2", two)) }),
            ("pointers", new[] { Child("Pointer1", two), Child("Pointer2", two) }), ("shadow", Scene.Make("Shadow", two)));
        return two;
    }

    /// <summary>The Resources prefab "MultiplayerGameboard-ID": a camera, the board's game (off while it is the other player's turn),
    /// its buttons BoardIDButton0..3, always shown, and a character to cheer or cry.</summary>
    private static void MultiplayerBoard(int id)
    {
        GameObject root = Scene.Make("MultiplayerGameboard-" + id);
        // Each board carries its own camera, handed to SSMulitplayerInfo as cam.
        Camera camera = Scene.Add<Camera>(Child("BoardCamera", root));
        GameObject game = Child("Game", root);
        // The buttons hang off the root, while SSInfo sits on Game. Switching Game off through
        // conflictObjects stops the game but leaves the buttons shown. Zero rounds makes the game
        // unwinnable.
        SSInfo info = Info(game, Buttons(root, "Board" + id + "Button"), 0);
        SSMultiplayerGameController controller = Scene.Add<SSMultiplayerGameController>(game, ("simonSaysInfo", info), ("indicators", Child("Indicators", game)));
        GameObject character = Child("Character", root, 0f, 4f);
        // Each of cheer and cry lasts one second.
        Scene.Skeleton(character, ("cheer", 1f), ("cry", 1f));
        AnimationController animations = Scene.Add<AnimationController>(character);
        // The entry objects are named Cheer and Cry, which are the keys for
        // AnimationController.Play. Their animation fields name the skeleton animations cheer and
        // cry.
        PlayRandomAnimation correct = Scene.Add<PlayRandomAnimation>(character, ("animController", animations),
            ("animations", new[] { Scene.Add<AnimationEntry>(Child("Cheer", character), ("animation", "cheer")) }));
        PlayRandomAnimation wrong = Scene.Add<PlayRandomAnimation>(character, ("animController", animations),
            ("animations", new[] { Scene.Add<AnimationEntry>(Child("Cry", character), ("animation", "cry")) }));
        Scene.Add<SSMulitplayerInfo>(root, ("cam", camera), ("gameController", controller), ("correctAnimations", correct),
            ("wrongAnimations", wrong), ("conflictObjects", new[] { game }));
        Prefab(root);
    }

    /// <summary>Four buttons NAME0..NAME3 (top right, top left, bottom right, bottom left) with show and tap animations.</summary>
    private static SSButton[] Buttons(GameObject parent, string name)
    {
        // The element type of SSButton's private animations array is read by reflection. The
        // entries are then built without naming that type.
        Type animationType = typeof(SSButton).GetField("animations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).FieldType.GetElementType();
        SSButton[] buttons = new SSButton[4];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Index 0 gives (2, 1.5), 1 gives (-2, 1.5), 2 gives (2, -1.5) and 3 gives (-2, -1.5).
            // The 2x2 colliders span 1..3 or -3..-1 across and 0.5..2.5 or -2.5..-0.5 down, so
            // they do not overlap.
            GameObject button = Child(name + i, parent, i % 2 == 0 ? 2f : -2f, i < 2 ? 1.5f : -1.5f);
            Scene.Skeleton(button, ("show", 0.5f), ("tap", 0.5f));
            // With LocalEvents present, the button's AnimationController sends AnimationStartEvent
            // and AnimationStopEvent. Without it, those events are skipped.
            Scene.Add<LocalEvents>(button);
            AnimationController controller = Scene.Add<AnimationController>(button);
            Scene.Add<Tap>(button, ("tapArea", Scene.Collider(button, 2, 2)));
            Array animations = Array.CreateInstance(animationType, 2);
            for (int a = 0; a < 2; a++)
            {
                object animation = Activator.CreateInstance(animationType);
                string kind = a == 0 ? "show" : "tap";
                World.SetField(animation, "Name", kind);
                // Enum.Parse needs "show" and "tap" to be exact member names of ListenTo, or it
                // throws.
                World.SetField(animation, "ListenTo", Enum.Parse(animationType.GetField("ListenTo").FieldType, kind));
                animations.SetValue(animation, a);
            }
            // The cast ties index i to the ButtonPlace value i.
            buttons[i] = Scene.Add<SSButton>(button, ("animController", controller), ("buttonPosition", (SSButton.ButtonPlace)i), ("animations", animations));
        }
        return buttons;
    }

    /// <summary>SSInfo timed by the buttons' animations; winnable after that many rounds when rounds is above 0.</summary>
    private static SSInfo Info(GameObject gameObject, SSButton[] buttons, int rounds)
    {
        // The main character is button 0's AnimationController, read back from the button. winable
        // follows rounds: 3 for the board, 4 for the tutorial and 0 for the multiplayer boards.
        return Scene.Add<SSInfo>(gameObject, ("buttons", buttons), ("mainCharacter", World.GetField<AnimationController>(buttons[0], "animController")),
            ("useSubCharacter", true), ("winable", rounds > 0), ("rounds", rounds), ("showDelayDevider", 1f), ("nextRoundDelay", 0.5f));
    }

    /// <summary>SSHighScore or SSRoundCounter with its two digits and its particles.</summary>
    private static void Counter<T>(GameObject board, string name, float x, SSGameController game) where T : Component
    {
        Sprite[] numbers = new Sprite[10];
        for (int i = 0; i < numbers.Length; i++)
        {
            // Index i holds the sprite named i, so a digit value picks its own picture.
            numbers[i] = Picture(i.ToString());
        }
        GameObject counter = Child(name, board, x, 4f);
        Scene.Add<T>(counter, ("numbers", numbers), ("leftNumber", Scene.Add<SpriteRenderer>(counter)),
            ("rightNumber", Scene.Add<SpriteRenderer>(Child(name + "Right", counter, 1f, 0f))), ("gameController", game),
            ("particles", Scene.Add<ParticleSystem>(counter)));
    }

    private static FollowPathParticles Particles(string name, GameObject parent, Transform target)
    {
        // Each trail starts 2 units below its parent and moves at speed 10 toward a single target.
        GameObject trail = Child(name, parent, 0f, -2f);
        return Scene.Add<FollowPathParticles>(trail, ("particles", Scene.Add<ParticleSystem>(trail)), ("path", new[] { target }), ("speed", 10f));
    }

    /// <summary>The back button, with the image it hides while a web view is open.</summary>
    private static GameObject Back(GameObject screen)
    {
        // The back button sits at the top left, (-7, 4).
        GameObject back = Child("BackButton", screen, -7f, 4f);
        Scene.Collider(back, 2, 2);
        Scene.Add<UnityEngine.UI.Image>(back);
        Scene.Add<BackButton>(back);
        return back;
    }

    private static void MenuButton(GameObject menu, string name, string stateEvent, float x)
    {
        GameObject button = Child(name, menu, x, 0f);
        Scene.Collider(button, 3, 2);
        Scene.Add<MainMenuButton>(button, ("stateEvent", stateEvent));
    }

    private static StateMachine.State State(string eventType, GameObject screen)
    {
        return new StateMachine.State { eventType = eventType, screen = screen };
    }

    /// <summary>A child that wakes with its (still inactive) root.</summary>
    private static GameObject Child(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        GameObject child = Scene.Make(name, parent, x, y);
        // Only the child's own flag is set, so it wakes once every ancestor is active. Objects
        // meant to stay hidden are made with Make instead.
        child.SetActive(true);
        return child;
    }

    private static void Prefab(GameObject prefab)
    {
        // The object's name is its resource name. The object is activated right after it is
        // registered.
        World.RegisterResource(prefab.name, prefab);
        prefab.SetActive(true);
    }

    private static Sprite Picture(string name)
    {
        // The sprite has no texture and an empty rect. Its name is all that tells one sprite from
        // another.
        Sprite sprite = Sprite.Create(null, new Rect(), Vector2.zero);
        sprite.name = name;
        return sprite;
    }
}
