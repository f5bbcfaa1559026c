/*
 * Drives the game's service components (analytics, store rating, mail and link opening, sharing,
 * picture downloading, the parental lock, localisation and audio) through the test scene. Each
 * test then checks what they leave behind: console lines, URLs in Application.OpenedUrls, events
 * on GlobalEvents, mixer values and playing sounds. Make and Scene.Add build objects with field
 * values passed by name. Hits captures the console around one action, and One builds a component's
 * one-element Data array. Time only moves when a test calls World.Step or World.Run, so each
 * assertion depends on how far the clock has been advanced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using SimonSays;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Utils;
using Xunit;

public class ServiceTests : WorldTest
{
    /// <summary>
    /// Runs after the WorldTest constructor has reset the world, so the language code is picked
    /// again before each test body.
    /// </summary>
    public ServiceTests()
    {
        LanguageLocalisation.SelectLanguageCode();
    }

    /// <summary>
    /// The object is named after the component type and is activated only after the component and
    /// its fields are in place, so anything run on activation sees the given values.
    /// </summary>
    private static T Make<T>(params (string name, object value)[] fields) where T : Component
    {
        GameObject gameObject = Scene.Make(typeof(T).Name);
        T component = Scene.Add<T>(gameObject, fields);
        gameObject.SetActive(true);
        return component;
    }

    /// <summary>
    /// Finds the nested type Data, which with only BindingFlags.NonPublic must be non-public, and
    /// fills one instance field by field. It then wraps the instance in a one-element array of that
    /// exact type, so it can be assigned to a field typed as an array of Data.
    /// </summary>
    private static Array One(Type owner, params (string name, object value)[] fields)
    {
        Type type = owner.GetNestedType("Data", BindingFlags.NonPublic);
        object item = Activator.CreateInstance(type);
        foreach ((string name, object value) in fields)
        {
            World.SetField(item, name, value);
        }
        Array array = Array.CreateInstance(type, 1);
        array.SetValue(item, 0);
        return array;
    }

    /// <summary>
    /// Output is redirected only while the action runs, and the finally restores the previous
    /// writer even when the action throws, so later tests do not keep writing into this
    /// StringWriter.
    /// </summary>
    private static string[] Hits(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        // Empty entries are dropped, so an action that writes nothing yields an empty array, which
        // the tracking-off test relies on.
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// A tap on this object is expected to open one store URL, which both the rate test and the
    /// parental lock test count in Application.OpenedUrls.
    /// </summary>
    private static GameObject RateButton(RateMe rateMe)
    {
        GameObject button = Scene.Make("Rate");
        Scene.Collider(button);
        Scene.Add<RateMeButton>(button, ("rateMe", rateMe));
        button.SetActive(true);
        return button;
    }

    [Fact]
    public void TrackedBoardLogsItsScreenStartAndStopOrFinishWithPlayTimes()
    {
        // The logger and the status manager exist before the board is activated, so its start is
        // both tracked and logged.
        Make<GoogleAnalytics>();
        Make<GameboardStatusManager>();
        GameObject games = Scene.Make("Games");
        GameObject board = Scene.Make("Board");
        // The three game components share one object and supply the stop event's values. Because
        // 12.9 is logged as 12, float values are truncated rather than rounded, while the int 4
        // passes through unchanged.
        AnalyticComponent analytic = Scene.Add<AnalyticComponent>(board, ("screenName", "Jungle"),
            ("gameBoard", Scene.Add<Gameboard>(board, ("id", 3))),
            ("giggleAnimationComponent", Scene.Add<PlayAnimationOnMultiConditionalSwipe>(games, ("timeSwiped", 2.5f))),
            ("simonSaysGame", Scene.Add<SSGameController>(games, ("playTime", 12.9f), ("maxRoundsWon", 4))),
            ("freestyleGame", Scene.Add<SSFreestyle>(games, ("playTime", 7f))));
        Func<string, string> hit = action => "[GoogleAnalytics] Event: category=Jungle, action=" + action;

        // Activation logs the Start event before the screen view.
        Assert.Equal(new[] { hit("Start"), "[GoogleAnalytics] Screen: Jungle" }, Hits(() => board.SetActive(true)));
        Assert.Equal(new[] { hit("Stop"), hit("Giggle Time, value=2"), hit("SimonSays Play Time, value=12"),
            hit("Highest Rounds Won, value=4"), hit("Freestyle Play Time, value=7") }, Hits(analytic.OnStoppedBoard));

        // After the completion event, the next start and stop report "Start after finish" and
        // "Finish" instead of Start and Stop; only the first line of each is compared.
        GlobalEvents.Invoke(new GameboardCompletionEvent());
        board.SetActive(false);
        Assert.Equal(hit("Start after finish"), Hits(() => board.SetActive(true))[0]);
        Assert.Equal(hit("Finish"), Hits(analytic.OnStoppedBoard)[0]);
    }

    [Fact]
    public void NothingIsLoggedWhenTrackingIsOff()
    {
        // Tracking is switched off on the shared app info before any component is made.
        World.SetField(GlobalAppInfoData.Instance, "isTracking", false);
        Make<GoogleAnalytics>();
        Make<GameboardStatusManager>();
        GameObject board = Scene.Make("Board");
        AnalyticComponent analytic = Scene.Add<AnalyticComponent>(board, ("screenName", "Jungle"), ("gameBoard", Scene.Add<Gameboard>(board)));

        Assert.Empty(Hits(() => board.SetActive(true)));
        Assert.Empty(Hits(analytic.OnStoppedBoard));
        // Besides logging nothing, the component ends up disabled.
        Assert.False(analytic.enabled);
    }

    [Fact]
    public void RateButtonOpensTheStoreOfTheSettingsAndStarsShowTheRating()
    {
        Scene.MainCamera();
        Image[] stars = { Make<Image>(), Make<Image>(), Make<Image>() };
        RateMe rateMe = Make<RateMe>(("images", stars.ToList()));
        Scene.Tap(RateButton(rateMe));
        Assert.Equal(new[] { "market://details?id=com.evtetorkids.GAME.GAME.VERSION" }, Application.OpenedUrls);

        // The flag on the shared app info changes which store GoToStore opens. Called with 2, it
        // also colours the stars: the first two white and the third gray.
        World.SetField(GlobalAppInfoData.Instance, "isAmazon", true);
        rateMe.GoToStore(2);
        Assert.Equal("amzn://apps/android?asin=amazonAPPID", Application.OpenedUrls[1]);
        Assert.Equal(new[] { Color.white, Color.white, Color.gray }, stars.Select(star => star.color));
    }

    [Fact]
    public void MailOpensFeedbackOrReferralMailAndUrlOpensItsAddress()
    {
        Make<GoToMail>().GoToTheMail();
        Make<GoToMail>(("isReferal", true)).GoToTheMail();
        Make<GoToURL>(("URL", "https://example.com/games")).GoToTheURL();

        // Newlines in a mail body are percent-encoded, so the expected strings use the escaped
        // platform newline. The comparison ignores case, so the hex escapes may come out upper or
        // lower case.
        string line = Uri.EscapeDataString(Environment.NewLine);
        Assert.Equal(new[]
        {
            "mailto:info@evtetor.com?subject=Feedback%3AGameName&body=Feedback%3A%20" + line + "Specs%3A%20"
                + Uri.EscapeDataString(SystemInfo.deviceModel + " " + SystemInfo.operatingSystem),
            "mailto:?subject=GameName&body=Check%20out%20this%20app%21" + line + "Link%3A%20http%3A%2F%2Fonelink.to%2FID",
            "https://example.com/games"
        }, Application.OpenedUrls, StringComparer.OrdinalIgnoreCase);
    }

    [Fact]
    public void TwitterOpensTheTweetPageInTheSystemLanguage()
    {
        // French is set before the component is made, so both the tweet text and the lang
        // parameter come out in French.
        Application.systemLanguage = SystemLanguage.French;
        List<string> webView = new List<string>();
        // Collects the key of each WebViewEvent raised while sharing; the listener is removed
        // before the asserts.
        Action<WebViewEvent> listener = evt => webView.Add(evt.Key);
        GlobalEvents.AddListener(listener);
        Make<Twitter>(("webview", Make<WebViewComponent>())).ShareToTwitter();
        GlobalEvents.RemoveListener(listener);

        Assert.Equal("http://twitter.com/intent/tweet?text=GameName%20-%20Viens%20t%27amuser%20avec%20nous"
            + "%20%3A%20http%3A%2F%2Fonelink.to%2FID&lang=fr", Application.OpenedUrls.Single(), ignoreCase: true);
        Assert.Equal(new[] { "Open" }, webView);
    }

    [Fact]
    public void PictureDownloaderShowsTheDownloadedPicturesInTurn()
    {
        // The picture is written to a temporary folder and addressed by its file URL.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string picture = Path.Combine(folder, "game.png");
        File.WriteAllBytes(picture, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
        string url = new Uri(picture).AbsoluteUri;
        GameObject container = Scene.Make("MoreGames");
        SpriteRenderer renderer = Make<SpriteRenderer>();
        // The middle URL points at no file, so only two of the three downloads can succeed.
        MoreGamesPictureDownloader downloader = Make<MoreGamesPictureDownloader>(("container", container),
            ("getTexture", Make<WWWGetTexture>()), ("spriteRenderer", renderer), ("switchTime", 1f),
            ("urls", new[] { url, url + ".missing", url }));
        // Polls up to 2000 steps, sleeping 1 ms each, and treats activation of the container as
        // the sign that loading is over.
        for (int i = 0; i < 2000 && !container.activeSelf; i++)
        {
            World.Step();
            Thread.Sleep(1);
        }
        Directory.Delete(folder, true);

        List<Sprite> sprites = World.GetField<List<Sprite>>(downloader, "sprites");
        // The failed download adds no sprite.
        Assert.Equal(2, sprites.Count);
        List<Sprite> shown = new List<Sprite> { renderer.sprite };
        // Records each change of the shown sprite over 200 steps; with switchTime 1 the display
        // must alternate between the two sprites.
        for (int i = 0; i < 200; i++)
        {
            World.Step();
            if (renderer.sprite != shown.Last())
            {
                shown.Add(renderer.sprite);
            }
        }
        // Which sprite shows first is not fixed, so the expected order is built from it. With
        // first = 0 the order is sprites 0, 1, 0; with first = 1 it is 1, 0, 1.
        int first = sprites.IndexOf(shown[0]);
        Assert.Equal(new[] { sprites[first], sprites[1 - first], sprites[first] }, shown.Take(3));
    }

    [Fact]
    public void ParentalLockBlocksTapsUntilItsListenerIsCalledAfterTheRequiredTaps()
    {
        Scene.MainCamera();
        GameObject button = RateButton(Make<RateMe>());
        // German is chosen before the lock is made, and its prompt text is asserted below.
        Application.systemLanguage = SystemLanguage.German;
        GameObject menu = Scene.Make("Menu");
        Text text = Make<Text>();
        ParentalLock parentalLock = Make<ParentalLock>(("parentalUI", menu), ("text", text), ("requiredTaps", 3));
        int answers = 0;
        parentalLock.onAnswerCorrect += () => answers++;

        parentalLock.DisplayParentalLock();
        Assert.True(menu.activeSelf);
        Assert.Equal("Eltern: Zum Fortfahren mehrmals auf den Kreis tippen", text.text);
        // While the lock is shown, the tap on the rate button opens nothing.
        Scene.Tap(button);
        Assert.Empty(Application.OpenedUrls);
        parentalLock.AddTap();
        parentalLock.AddTap();
        Assert.Equal(0, answers);
        // The third tap reaches requiredTaps = 3 and calls the listener exactly once.
        parentalLock.AddTap();
        Assert.Equal(1, answers);

        // Once answered, displaying again keeps the menu hidden and lets taps through, and a
        // further call does the same.
        parentalLock.DisplayParentalLock();
        Assert.False(menu.activeSelf);
        Scene.Tap(button);
        Assert.Single(Application.OpenedUrls);

        parentalLock.DisplayParentalLock();
        Assert.False(menu.activeSelf);
        Scene.Tap(button);
        Assert.Equal(2, Application.OpenedUrls.Count);
    }

    [Fact]
    public void DisablingTheParentalLockFreesTaps()
    {
        GameObject menu = Scene.Make("Menu");
        ParentalLock parentalLock = Make<ParentalLock>(("parentalUI", menu), ("text", Make<Text>()), ("requiredTaps", 1));
        parentalLock.onAnswerCorrect += () => { };
        parentalLock.DisplayParentalLock();
        // The base constructor sets tapEnabled to true, so this false comes from the lock itself,
        // and deactivating its object sets it back.
        Assert.False(TapUtils.tapEnabled);
        parentalLock.gameObject.SetActive(false);
        Assert.True(TapUtils.tapEnabled);
    }

    [Fact]
    public void LocaliseTextShowsTheSystemLanguagesTranslation()
    {
        Application.systemLanguage = SystemLanguage.Japanese;
        Text text = Make<Text>();
        // The component loads the named resource and needs one step to fill the text.
        Make<LocaliseText>(("text", text), ("textFilePath", "JTFTranslations"));
        World.Step();
        Assert.Equal("一緒に楽しもう", text.text);
    }

    [Fact]
    public void EachListedLanguageHasItsCodeAndOwnTranslationsAndOthersGetEnglish()
    {
        // Arabic is listed last but has no code of its own, so it falls back to English.
        SystemLanguage[] languages =
        {
            SystemLanguage.English, SystemLanguage.Portuguese, SystemLanguage.French, SystemLanguage.Danish,
            SystemLanguage.Dutch, SystemLanguage.Finnish, SystemLanguage.German, SystemLanguage.Greek,
            SystemLanguage.Indonesian, SystemLanguage.Italian, SystemLanguage.Japanese, SystemLanguage.Korean,
            SystemLanguage.Spanish, SystemLanguage.Norwegian, SystemLanguage.Russian, SystemLanguage.ChineseSimplified,
            SystemLanguage.Swedish, SystemLanguage.Thai, SystemLanguage.ChineseTraditional, SystemLanguage.Turkish,
            SystemLanguage.Vietnamese, SystemLanguage.Arabic
        };
        List<string> codes = new List<string>();
        List<string> texts = new List<string>();
        foreach (SystemLanguage language in languages)
        {
            Application.systemLanguage = language;
            LanguageLocalisation.SelectLanguageCode();
            // Concatenates the index with the code, for example 15 and zh-cn give "15zh-cn".
            codes.Add(LanguageLocalisation.Language + LanguageLocalisation.StrLanguage);
            texts.Add(LanguageLocalisation.GetLanguageText("JTFTranslations") + LanguageLocalisation.GetLanguageText("ParentalLockTranslations"));
        }

        Assert.Equal("0en 1pt 2fr 3da 4nl 5fi 6de 7gr 8id 9it 10ja 11ko 12es 13no 14ru 15zh-cn 16sv 17th 18zh-tw 19tr 20ve 0en",
            string.Join(" ", codes));
        // Of the 22 text pairs, 21 differ because only Arabic repeats English.
        Assert.Equal(21, texts.Distinct().Count());
        Assert.Equal(texts[0], texts[21]);
        // Each resource has one comma-separated entry per language index, 0 to 20.
        Assert.All(new[] { "JTFTranslations", "ParentalLockTranslations" },
            file => Assert.Equal(21, Resources.Load<TextAsset>(file).text.Split(',').Length));
    }

    [Fact]
    public void AudioManagerEndsSoundsWithTheirClipAndStopAllStopsOnlyTheKindsAsked()
    {
        AudioManager audio = Make<AudioManager>();
        AudioAsset pop = Scene.Sound("Pop", 1f);
        AudioAsset theme = Scene.Sound("Theme", 1f, true);
        audio.Play(pop);
        audio.Play(theme, true);
        // After 0.9 s the 1 s pop still plays, after 1.1 s it has ended, and the theme keeps
        // playing.
        World.Run(0.9f);
        Assert.True(audio.IsPlaying(pop));
        World.Run(0.2f);
        Assert.False(audio.IsPlaying(pop));
        Assert.True(audio.IsPlaying(theme));

        audio.Play(pop);
        // The first flag stops only pop and the second stops only the theme.
        audio.StopAll(true, false);
        Assert.False(audio.IsPlaying(pop));
        Assert.True(audio.IsPlaying(theme));
        audio.Play(pop);
        audio.StopAll(false, true);
        Assert.True(audio.IsPlaying(pop));
        Assert.False(audio.IsPlaying(theme));
    }

    [Fact]
    public void SavedSettingsMuteMixerGroupsAndMuzzleEventsLowerAndResetTheMusic()
    {
        AudioMixer mixer = new AudioMixer();
        // The mixer is registered under the resource name "AudioMixer" as well as being passed as
        // a field.
        World.RegisterResource("AudioMixer", mixer);
        // SFXVolume 1 gives SFXGroup -80 after one step and leaves MusicGroup unset, even when a
        // muzzle event arrives.
        PlayerPrefs.SetInt("SFXVolume", 1);
        Make<SoundStartSetup>(("audioMixer", mixer));
        Make<MusicMuzzler>();
        World.Step();
        Assert.True(mixer.GetFloat("SFXGroup", out float volume) && volume == -80f);
        Assert.False(mixer.GetFloat("MusicGroup", out volume));
        GlobalEvents.Invoke(new MuzzleBackgroundMusicEvent("Muzzle"));
        Assert.False(mixer.GetFloat("MusicGroup", out volume));

        // With SFXVolume 0, Muzzle sets MusicGroup to -20 and Reset sets it back to 0.
        PlayerPrefs.SetInt("SFXVolume", 0);
        GlobalEvents.Invoke(new MuzzleBackgroundMusicEvent("Muzzle"));
        Assert.True(mixer.GetFloat("MusicGroup", out volume) && volume == -20f);
        GlobalEvents.Invoke(new MuzzleBackgroundMusicEvent("Reset"));
        Assert.True(mixer.GetFloat("MusicGroup", out volume) && volume == 0f);
    }

    [Fact]
    public void AnimationEventAndStartPlayTheirSoundsAndStopSoundStopsByName()
    {
        AudioManager audio = Make<AudioManager>();
        AudioAsset step = Scene.Sound("Step", 5f);
        AudioAsset laugh = Scene.Sound("Laugh", 5f);
        // Sound data is given only for the "step" event name, so the blink event at 0.1 s plays
        // nothing.
        Make<PlaySoundOnAnimationEvent>(("data", One(typeof(PlaySoundOnAnimationEvent), ("name", "step"), ("audioAsset", step))));
        GameObject character = Scene.Make("Character");
        Scene.Add<SkeletonAnimation>(character).AnimationState.AddAnimation("jump", 1f, ("blink", 0.1f), ("step", 0.5f));
        AnimationController controller = Scene.Add<AnimationController>(character);
        GameObject entry = Scene.Make("Jump", character);
        Scene.Add<AnimationEntry>(entry, ("animation", "jump"));
        Scene.Add<PlayRandomSoundOnAnimStart>(entry, ("audioAssets", new[] { laugh }), ("delay", 0.2f));
        entry.SetActive(true);
        character.SetActive(true);

        // Laugh starts between 0.1 s and 0.3 s, after its 0.2 s delay, and Step starts between 0.3
        // s and 0.6 s, after its event at 0.5 s.
        controller.Play("Jump");
        World.Run(0.1f);
        Assert.False(audio.IsPlaying(laugh));
        World.Run(0.2f);
        Assert.True(audio.IsPlaying(laugh));
        Assert.False(audio.IsPlaying(step));
        World.Run(0.3f);
        Assert.True(audio.IsPlaying(step));
        // Creating StopSound with "Step" stops that sound at once and leaves Laugh playing.
        Make<StopSound>(("disableThis", "Step"));
        Assert.False(audio.IsPlaying(step));
        Assert.True(audio.IsPlaying(laugh));
    }

    [Fact]
    public void VisibleObjectPlaysItsSoundLouderNearerTheCameraAndStopsOutOfView()
    {
        Camera camera = Scene.MainCamera();
        AudioManager audio = Make<AudioManager>();
        AudioAsset hum = Scene.Sound("Hum", 1f);
        MeshRenderer bee = Make<MeshRenderer>();
        // At this position the looping sound plays at volume 0.5; moving the object to x = 20
        // takes it out of view and stops the sound.
        bee.transform.position = new Vector3(4.4444f, 0f, 0f);
        Make<PlaySoundOnBecameVisible>(("cam", camera),
            ("data", One(typeof(PlaySoundOnBecameVisible), ("meshRenderer", bee), ("asset", hum), ("loop", true))));
        World.Run(0.1f);
        Assert.True(audio.IsPlaying(hum));
        Assert.Equal(0.5f, audio.GetComponent<AudioSource>().volume, 3);

        bee.transform.position = new Vector3(20f, 0f, 0f);
        World.Step();
        Assert.False(audio.IsPlaying(hum));
    }
}
