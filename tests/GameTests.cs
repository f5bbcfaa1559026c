// The game through the example's scene (Game), driven by its commands.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SimonSays;
using UnityEngine;
using UnityEngine.Audio;
using Utils;
using Xunit;

/// <summary>
/// Drives the built game with text commands such as wait, tap and key. It reads private fields
/// through World and detects a screen by whether its clone object exists.
/// </summary>
public class GameTests : WorldTest
{
    [Fact]
    public void LoadingLeadsToTheMenuWhoseButtonsOpenTheirScreens()
    {
        // Each pass rebuilds the game, so every menu button is tested from a fresh menu.
        foreach ((string button, string screen) in new[] { ("BoardOneButton", "Board"), ("TutorialButton", "Tutorial"), ("TwoPlayerButton", "TwoPlayer") })
        {
            Game.Build();
            // Marking the tutorial as played makes the board button open the board rather than the
            // tutorial.
            PlayerPrefs.SetInt("TutorialPlayed", 1);
            Assert.True(Shown("Loading"));
            Run("wait 0.1");
            Assert.False(Shown("Loading"));
            Assert.True(Shown("MainMenu"));
            Run("tap " + button, "wait 1.5");
            Assert.False(Shown("MainMenu"));
            Assert.True(Shown(screen));
        }
    }

    [Fact]
    public void LoadingReportsDoneOnce()
    {
        GameObject loading = Scene.Make("Loading");
        Scene.Add<AudioManager>(loading);
        BoardReactionTests.Dispatcher dispatcher = new BoardReactionTests.Dispatcher();
        // The initializer's only object is the loading object itself, and it reports to a counting
        // dispatcher. After 0.5 s exactly one report must have arrived.
        Scene.Add<Initializer>(loading, ("initializerObjects", new[] { loading })).RegisterEventDispatcher(dispatcher);
        loading.SetActive(true);
        World.Run(0.5f);
        Assert.Equal(1, dispatcher.Count);
    }

    [Fact]
    public void RightTapsCompleteRoundsAndAWrongTapStartsANewGame()
    {
        SSGameController game = Board();
        // This is the game's live list, so the checks below see the sequence grow.
        List<int> sequence = World.GetField<List<int>>(game, "simonSays");
        Repeat(game);
        int first = sequence[0];
        Repeat(game);
        Await(game);
        // Two repeated rounds leave the game at round 2 with three entries, and the first entry
        // unchanged.
        Assert.Equal(2, game.Round);
        Assert.Equal(3, sequence.Count);
        Assert.Equal(first, sequence[0]);

        // (first + 1) % 4 is always a button other than the expected one; for example, if first is
        // 3, Button0 is tapped.
        Run("tap Button" + (first + 1) % 4, "wait 0.5");
        Assert.False(World.GetField<bool>(game, "roundStarted"));
        Await(game);
        // After the wrong tap the game starts over at round 0 with a one-entry sequence.
        Assert.Equal(0, game.Round);
        Assert.Single(World.GetField<List<int>>(game, "simonSays"));
    }

    [Fact(Timeout = 10000)]
    public async Task OnlyDifferentButtonsGoesOnOnceEveryButtonWasShown()
    {
        SSGameController game = Board();
        // The board is set to require a different button each round and to be unwinnable, so the
        // rounds keep going.
        World.SetField(game.GetComponent<SSInfo>(), "onlyDifferentButtons", true);
        World.SetField(game.GetComponent<SSInfo>(), "winable", false);
        for (int round = 0; round < 4; round++)
        {
            Repeat(game);
        }
        // No button is left unused for the fifth round: it must still come (the timeout fails a hang).
        await Task.Run(() => Await(game));
        List<int> sequence = World.GetField<List<int>>(game, "simonSays");
        Assert.Equal(5, sequence.Count);
        // The first four entries use all four buttons.
        Assert.Equal(4, sequence.Take(4).Distinct().Count());
    }

    [Fact]
    public void WinningTheBoardLocksTheBackButtonMuzzlesPlaysTheSoundAndFadesToTheMenu()
    {
        SSGameController game = Board();
        for (int round = 0; round < 3; round++)
        {
            Repeat(game);
        }
        Run("wait 0.5");
        Assert.True(World.GetField<bool>(GameObject.Find("BackButton").GetComponent<BackButton>(), "isLocked"));
        // The music group is lowered to -20 while the completion sound plays.
        Assert.Equal(-20f, Music());
        AudioAsset completed = World.GetField<AudioAsset>(Object.FindObjectOfType<SSManager>(), "completionAudioAsset");
        Assert.True(Object.FindObjectOfType<AudioManager>().IsPlaying(completed));
        Assert.True(Shown("Board"));
        Run("wait 2");
        Assert.True(Shown("MainMenu"));
        Run("wait 1");
        // Once back at the menu, the fade object has been removed.
        Assert.True(GameObject.Find("Fade") == null);
    }

    [Fact]
    public void HighScoreKeepsTheBestRoundAndTheCounterTheCurrentOne()
    {
        SSGameController game = Board();
        Repeat(game);
        Repeat(game);
        Await(game);
        // The counters are read through the names of their digit sprites.
        Assert.Equal("2", Digit("RoundCounterRight"));
        Assert.Equal("2", Digit("HighScoreRight"));
        Assert.Equal(2, PlayerPrefs.GetInt("SSHighScore1"));

        // Adding 1 modulo 4 to the first entry gives a wrong button, which ends the game.
        Run("tap Button" + (World.GetField<List<int>>(game, "simonSays")[0] + 1) % 4);
        Await(game);
        // The round counter resets to 0, while the displayed and stored high score stay at 2.
        Assert.Equal("0", Digit("RoundCounterRight"));
        Assert.Equal("2", Digit("HighScoreRight"));
        Assert.Equal(2, PlayerPrefs.GetInt("SSHighScore1"));
    }

    [Fact]
    public void HelpButtonShowsTheSequenceAgainFromItsStart()
    {
        SSGameController game = Board();
        Repeat(game);
        Await(game);
        int first = World.GetField<List<int>>(game, "simonSays")[0];
        Run("tap Button" + first);
        // After the help tap the button switches from the tap animation to the show animation,
        // meaning the sequence is replayed from its start.
        Assert.Equal("tap", Controller("Button" + first).AnimationName);
        Run("tap HelpButton");
        Assert.Equal("show", Controller("Button" + first).AnimationName);
        Repeat(game);
        Await(game);
        Assert.Equal(2, game.Round);
        Vector3 size = GameObject.Find("HelpButton").transform.localScale;
        // Two help taps 0.3 s apart must leave the help button at its original scale after 2 s.
        Run("tap HelpButton", "wait 0.3", "tap HelpButton", "wait 2");
        Assert.True(GameObject.Find("HelpButton").transform.localScale == size);
    }

    [Fact]
    public void TwoPlayerHelpWorksOnlyOnceTheHandlerAllowsIt()
    {
        Game.Build();
        StartTwoPlayer();
        GameObject help = GameObject.Find("HelpButton-0");
        // Help tapped before any move does nothing, so the button still exists.
        Scene.Tap(help);
        Run("wait 1");
        Assert.True(help != null);

        // After the first board tap, help is allowed and the button is destroyed when used.
        // Leaving and starting a new game blocks help again.
        Run("tap Board1Button0", "wait 0.5");
        help = GameObject.Find("HelpButton-0");
        Scene.Tap(help);
        Run("wait 1");
        Assert.True(help == null);

        Run("tap BackButton", "wait 3");
        StartTwoPlayer();
        help = GameObject.Find("HelpButton-0");
        Scene.Tap(help);
        Run("wait 1");
        Assert.True(help != null);
    }

    [Fact]
    public void TwoPlayerHelpBeforeTheTurnsSequenceShowsLetsThePlayerRepeatIt()
    {
        Game.Build();
        StartTwoPlayer();
        Run("tap Board1Button0", "wait 1");
        // A null sequence replays the game's own sequence, using the second board's button names.
        Repeat(Object.FindObjectOfType<SSMultiplayerGameController>(), null, "Board2Button");
        Run("tap Board2Button1", "wait 0.5", "tap HelpButton-0");
        SSMultiplayerGameController first = Object.FindObjectOfType<SSMultiplayerGameController>();
        Await(first);
        Run("tap Board1Button0", "wait 1", "tap Board1Button1", "wait 0.5");
        // No replay button appears, and the player can now choose a button.
        Assert.True(GameObject.Find("ReplayButton") == null);
        Assert.True(World.GetField<bool>(first, "chooseButton"));
    }

    [Fact]
    public void FreestyleLetsEveryButtonPlayUntilSwitchedOff()
    {
        SSGameController game = Board();
        Await(game);
        Run("tap FreestyleButton");
        Assert.False(game.enabled);
        for (int button = 0; button < 4; button++)
        {
            Run("tap Button" + button);
            Assert.Equal("tap", Controller("Button" + button).AnimationName);
        }
        Assert.True(Object.FindObjectOfType<SSFreestyle>().PlayTime > 0f);
        Assert.True(Shown("Board"));

        Run("tap FreestyleButton");
        Assert.True(game.enabled);
        Await(game);
        Assert.Single(World.GetField<List<int>>(game, "simonSays"));
    }

    [Fact]
    public void TutorialComesFirstUntilPlayedAndShowsOneTwoThreeZero()
    {
        Game.Build();
        Run("wait 1", "tap BoardOneButton", "wait 2");
        Assert.True(Shown("Tutorial"));
        Assert.False(Shown("Board"));
        SSTutorial tutorial = Object.FindObjectOfType<SSTutorial>();
        for (int round = 1; round <= 4; round++)
        {
            Await(tutorial);
            if (round == 1)
            {
                Run("wait 1");
                Assert.True(GameObject.Find("Indicator").GetComponent<MeshRenderer>().enabled);
                Assert.True(Vector3.Distance(new Vector3(-2f, 3f, 0f), GameObject.Find("Indicator").transform.position) < 0.1f);
            }
            Repeat(tutorial, new[] { 1, 2, 3, 0 }.Take(round));
        }
        Run("wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialPlayed"));
        Assert.True(Shown("MainMenu"));
        Run("tap BoardOneButton", "wait 2");
        Assert.True(Shown("Board"));
    }

    [Fact]
    public void TwoPlayersTakeTurnsUntilAWrongTapSetsOffFireworks()
    {
        Game.Build();
        // After these taps Player1 ends at scale one, showing the turtle, and Player2 shows the
        // beaver.
        Run("wait 1", "tap TwoPlayerButton", "wait 1.5", "tap Player1", "tap Player1", "tap Turtle", "wait 1", "tap Beaver", "wait 2");
        Assert.True(GameObject.Find("Player1").transform.localScale == Vector3.one);
        Assert.Equal("turtle", GameObject.Find("Player1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("beaver", GameObject.Find("Player2").GetComponent<SpriteRenderer>().sprite.name);
        Run("tap Play", "wait 1");
        Assert.True(GameObject.Find("Select") == null);
        Assert.True(GameObject.Find("MultiplayerGameboard-1(Clone)") != null && GameObject.Find("MultiplayerGameboard-2(Clone)") != null);
        Assert.True(GameObject.Find("HelpButton-0") != null);

        SSMultiplayerGameController first = Object.FindObjectOfType<SSMultiplayerGameController>();
        Run("tap Board1Button0");
        // A tap on board one shows the same button on board two before that player's turn.
        Assert.Equal("show", Controller("Board2Button0").AnimationName);
        Run("wait 0.5");
        SSMultiplayerGameController second = Object.FindObjectOfType<SSMultiplayerGameController>();
        Assert.NotSame(first, second);
        Repeat(second, null, "Board2Button");
        Run("tap Board2Button1", "wait 0.5");
        // Control returns to the first controller, whose sequence has grown to 0 then 1.
        Assert.Same(first, Object.FindObjectOfType<SSMultiplayerGameController>());
        Assert.Equal(new[] { 0, 1 }, first.SimonSays);

        Await(first);
        // Button2 is a wrong tap. It sets off fireworks and shows the replay button in place of
        // the back button until the fireworks end.
        Run("tap Board1Button2", "wait 1");
        Assert.True(Object.FindObjectOfType<FireworksRocket>() != null);
        Assert.True(GameObject.Find("ReplayButton") != null);
        Assert.True(GameObject.Find("BackButton") == null);
        Run("wait 10");
        Assert.True(GameObject.Find("ReplayButton") == null);
        Assert.True(GameObject.Find("BackButton") != null);
    }

    [Fact]
    public void ReplayDuringTheFireworksIsNotRestartedWhenTheyEnd()
    {
        Game.Build();
        StartTwoPlayer();
        Run("tap Board1Button0", "wait 1.5", "tap Board2Button1", "wait 1");
        // A new game is started while the fireworks are still running.
        Object.FindObjectOfType<MultiplayerGameHandler>().StartNewGame();
        SSMultiplayerGameController game = Object.FindObjectOfType<SSMultiplayerGameController>();
        Scene.Tap(game.GetComponent<SSInfo>().GetButtons()[0].gameObject);
        Run("wait 10");
        // When the fireworks end, the game started during them is kept with a single entry, and
        // help is allowed again.
        Assert.Single(Object.FindObjectOfType<SSMultiplayerGameController>().SimonSays);
        Assert.True(MultiplayerGameHandler.canUseHelpButton);
    }

    [Fact]
    public void BackButtonAndEscapeLeaveTheBoardUnlessAWebViewIsOpenAndEscapeQuitsTheMenu()
    {
        Board();
        // While a web view is open, both the back button and escape leave the board in place.
        GlobalEvents.Invoke(new WebViewEvent("Open"));
        Run("tap BackButton", "key escape", "wait 1.5");
        Assert.True(Shown("Board"));
        GlobalEvents.Invoke(new WebViewEvent("Closed"));
        Run("tap BackButton", "wait 0.5");
        Assert.True(Shown("Board"));
        Run("wait 1");
        Assert.True(Shown("MainMenu"));

        // Escape on the board returns to the menu. A second escape on the menu requests that the
        // application quit.
        Run("tap BoardOneButton", "wait 1.5", "key escape");
        Assert.True(Shown("MainMenu"));
        Assert.False(Application.QuitRequested);
        Run("key escape");
        Assert.True(Application.QuitRequested);
    }

    /// <summary>
    /// Builds the game, skips the tutorial, sets the stored high score to best, and opens board
    /// one.
    /// </summary>
    private static SSGameController Board(int best = 0)
    {
        Game.Build();
        PlayerPrefs.SetInt("TutorialPlayed", 1);
        PlayerPrefs.SetInt("SSHighScore1", best);
        Run("wait 1", "tap BoardOneButton", "wait 1.5");
        return Object.FindObjectOfType<SSGameController>();
    }

    private static void StartTwoPlayer()
    {
        Run("wait 1", "tap TwoPlayerButton", "wait 1.5", "tap Turtle", "wait 1", "tap Beaver", "wait 2", "tap Play", "wait 1");
    }

    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Game.Execute(line);
        }
    }

    /// <summary>
    /// Steps frames until the private roundStarted flag is set. It gives up after 900 frames, so a
    /// stuck game fails a later assertion instead of looping forever.
    /// </summary>
    private static void Await(MonoBehaviour game)
    {
        for (int frame = 0; frame < 900 && !World.GetField<bool>(game, "roundStarted"); frame++)
        {
            World.Step();
        }
    }

    /// <summary>Waits for the round to start, then taps the sequence back (the game's own by default).</summary>
    private static void Repeat(MonoBehaviour game, IEnumerable<int> sequence = null, string name = "Button")
    {
        Await(game);
        // The sequence is copied first, so taps that change the live list cannot disturb this
        // loop.
        foreach (int button in (sequence ?? World.GetField<List<int>>(game, "simonSays")).ToList())
        {
            Run("tap " + name + button);
        }
    }

    private static bool Shown(string screen)
    {
        // Screens are instantiated from prefabs, so a screen is shown when its clone name exists.
        return GameObject.Find(screen + "(Clone)") != null;
    }

    private static float Music()
    {
        // Reads the value of the mixer's exposed MusicGroup parameter.
        Resources.Load<AudioMixer>("AudioMixer").GetFloat("MusicGroup", out float music);
        return music;
    }

    private static string Digit(string renderer)
    {
        return GameObject.Find(renderer).GetComponent<SpriteRenderer>().sprite.name;
    }

    private static AnimationController Controller(string button)
    {
        return GameObject.Find(button).GetComponent<AnimationController>();
    }
}
