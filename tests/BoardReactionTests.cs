/*
 * Tests that build small scenes in a simulated Unity world, then advance time or raise global
 * events and check how Simon Says boards and the components reacting to them respond. Helper
 * methods build animated characters, a camera that can shake and a two-button board, and Data
 * fills the private struct arrays those components read. A test first adds components to inactive
 * objects along with their field values, then activates the objects, steps the world and asserts
 * visible state, sounds, animations and saved preferences. Counted.Made is static and shared
 * between tests, so the test that reads it clears it first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SimonSays;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Audio;
using Utils;
using Xunit;

public class BoardReactionTests : WorldTest
{
    /// <summary>
    /// Counts every event passed to it without forwarding any, so a test can assert that nothing
    /// was dispatched.
    /// </summary>
    internal class Dispatcher : IEventDispatcher
    {
        public int Count;

        public void Invoke<T>(T evt) where T : IEvent
        {
            Count++;
        }
    }

    /// <summary>
    /// Records the name of each instance when Awake runs. Instantiated copies carry Unity's
    /// "(Clone)" suffix, so the list shows which prefabs were spawned and in what order.
    /// </summary>
    private class Counted : MonoBehaviour
    {
        public static List<string> Made = new List<string>();

        private void Awake()
        {
            Made.Add(name);
        }
    }

    /// <summary>An array of T's private struct, given its public fields item after item.</summary>
    private static Array Data<T>(params object[] values)
    {
        // Uses the first non-public nested value type that is not an enum; T is assumed to declare
        // exactly one such struct.
        Type t = typeof(T).GetNestedTypes(BindingFlags.NonPublic).First(n => n.IsValueType && !n.IsEnum);
        FieldInfo[] fields = t.GetFields();
        // The flat values list is read n at a time, one struct per n values, in the order
        // GetFields returns. For example, SSButton with ("show", 1, "tap", 0) and two fields gives
        // two structs. The count must be a multiple of n, or the last index i / n falls past the
        // array.
        int n = fields.Length;
        Array array = Array.CreateInstance(t, values.Length / n);
        for (int i = 0; i < values.Length; i++)
        {
            // A new struct is boxed at the first field of each item. Later fields fetch the boxed
            // copy back from the array, because a struct read out of the array is a copy.
            object item = i % n == 0 ? Activator.CreateInstance(t) : array.GetValue(i / n);
            FieldInfo field = fields[i % n];
            // Enum fields get their plain integer turned into the enum type, because SetValue does
            // not accept a boxed int for an enum field.
            field.SetValue(item, field.FieldType.IsEnum ? Enum.ToObject(field.FieldType, values[i]) : values[i]);
            array.SetValue(item, i / n);
        }
        return array;
    }

    /// <summary>
    /// Builds a character that can animate: renderer, skeleton with each animation name paired with
    /// 0.5f, local events, then the controller that uses them.
    /// </summary>
    private static AnimationController Character(GameObject go, params string[] animations)
    {
        Scene.Add<MeshRenderer>(go);
        Scene.Skeleton(go, animations.Select(a => (a, 0.5f)).ToArray());
        Scene.Add<LocalEvents>(go);
        return Scene.Add<AnimationController>(go);
    }

    private static Camera ShakyCamera()
    {
        Camera cam = Scene.MainCamera();
        // Components added to an inactive object do not wake until it is activated, so the shake
        // component gets its "cam" field before its Awake runs.
        cam.gameObject.SetActive(false);
        Scene.Add<ScreenShake>(cam.gameObject, ("cam", cam));
        cam.gameObject.SetActive(true);
        return cam;
    }

    /// <summary>
    /// Builds two tappable buttons under a board. They sit at x = 3*i - 1.5, that is -1.5 and 1.5.
    /// Their places are ButtonPlace.Left and the enum member after it. The board stays inactive so
    /// the caller can add more components first.
    /// </summary>
    private static SSGameController Board(out SSButton[] buttons)
    {
        Scene.MainCamera();
        GameObject board = Scene.Make("Board");
        buttons = new SSButton[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject go = Scene.Make("Button" + i, board, 3f * i - 1.5f, 0f);
            AnimationController controller = Character(go, "show", "tap");
            Scene.Add<Tap>(go, ("tapArea", Scene.Collider(go, 2f, 2f)));
            // Each button gets two animation entries, "show" with 1 and "tap" with 0. Button 0
            // also serves as the main character below.
            buttons[i] = Scene.Add<SSButton>(go, ("animController", controller), ("buttonPosition", SSButton.ButtonPlace.Left + i),
                ("animations", Data<SSButton>("show", 1, "tap", 0)));
            go.SetActive(true);
        }
        SSInfo info = Scene.Add<SSInfo>(board, ("buttons", buttons), ("mainCharacter", buttons[0].GetComponent<AnimationController>()),
            ("showDelayDevider", 1f), ("nextRoundDelay", 0.5f));
        return Scene.Add<SSGameController>(board, ("simonSaysInfo", info));
    }

    [Fact]
    public void RoundRewardShowsItsItemAfterItsDelayAndHoldsBackTheNextRound()
    {
        SSGameController game = Board(out SSButton[] buttons);
        GameObject hat = Scene.Make("Hat", game.gameObject);
        hat.SetActive(true);
        Scene.Add<Gameboard>(game.gameObject, ("id", 3));
        Scene.Add<SetActiveOnRoundCompleted>(game.gameObject, ("delay", 1f),
            ("objects", Data<SetActiveOnRoundCompleted>(1, hat, null, true, true)));
        game.gameObject.SetActive(true);
        // After one second the first round has started, but the hat reward is still hidden.
        World.Run(1f);
        Assert.False(hat.activeSelf);
        // Keeps a reference to the controller's live sequence list, so later count checks see
        // rounds being added.
        List<int> sequence = World.GetField<List<int>>(game, "simonSays");

        Scene.Tap(game.CurrentButton.gameObject);
        // Two seconds after the correct tap the reward is still hidden. After one more second it
        // shows, and its PlayerPrefs key combines the object name with gameboard id 3.
        World.Run(2f);
        Assert.False(hat.activeSelf);
        World.Run(1f);
        Assert.True(hat.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Hat-3"));
        // The next round is held back while the reward plays. Its sequence grows to two only after
        // a further 1.5 seconds.
        Assert.Single(sequence);
        World.Run(1.5f);
        Assert.Equal(2, sequence.Count);

        World.Run(1f);
        // The second round needs two correct taps. Each tap uses CurrentButton as the controller
        // moves it forward.
        Scene.Tap(game.CurrentButton.gameObject);
        Scene.Tap(game.CurrentButton.gameObject);
        World.Run(2.5f);
        Assert.Equal(3, sequence.Count);
    }

    [Fact]
    public void WrongTapTakesBackRewardsAndSlotsButKeepsPermanentOnes()
    {
        // Marks the crown as already earned on gameboard 0, so it shows on the first step even
        // though its entry is listed for a later round.
        PlayerPrefs.SetInt("Crown-0", 1);
        GameboardStatus.currentGameboard = 0;
        GameObject root = Scene.Make("Root");
        GameObject crown = Scene.Make("Crown", root), bow = Scene.Make("Bow", root);
        AnimationController character = Character(root, "idle");
        SkeletonAnimation animation = root.GetComponent<SkeletonAnimation>();
        Spine.Skeleton skeleton = animation.Skeleton;
        skeleton.AddSlot("head", "hair", "hat");
        SlotsChanger changer = Scene.Add<SlotsChanger>(root, ("mySkeletonAnimation", animation),
            ("myAnimController", character));
        Scene.Add<ChangeSlotOnRoundCompleted>(root, ("slotChanger", changer), ("restartOnStartGame", true),
            ("slots", Data<ChangeSlotOnRoundCompleted>(2, "head", "hat", null)));
        Scene.Add<SetActiveOnRoundCompleted>(root, ("restartOnStartGame", true),
            ("objects", Data<SetActiveOnRoundCompleted>(9, crown, null, true, true, 1, bow, null, true, false)));
        root.SetActive(true);
        World.Step();
        Assert.True(crown.activeSelf);

        // Two show-item events bring out the bow and apply the head slot change to "hat".
        GlobalEvents.Invoke(new OnShowItemEvent());
        GlobalEvents.Invoke(new OnShowItemEvent());
        World.Step();
        Assert.True(bow.activeSelf);
        // The changed slot wins over both a direct attachment change and a slot activation, as
        // long as the animation is replayed afterwards.
        skeleton.SetAttachment("head", "hair");
        character.Play("idle");
        Assert.Equal("hat", skeleton.FindSlot("head").Attachment.Name);
        changer.ActivateSlot("head", "crown");
        character.Play("idle");
        Assert.Equal("hat", skeleton.FindSlot("head").Attachment.Name);

        // A wrong tap takes back the bow and the slot change. The crown stays because it was
        // stored in PlayerPrefs.
        GlobalEvents.Invoke(new WrongButtonPressedEvent());
        Assert.False(bow.activeSelf);
        Assert.True(crown.activeSelf);
        Assert.Equal("hair", skeleton.FindSlot("head").Attachment.Name);
    }

    [Fact]
    public void RoundCountersInstantiateEachRoundsObjectsAndUpgradeParticlesAtTheirRound()
    {
        Counted.Made.Clear();
        GameObject Prefab(string name)
        {
            GameObject go = Scene.Make(name);
            Scene.Add<Counted>(go);
            // Registering each prefab as a resource under its name is how the spawner's object
            // list can be instantiated by the world.
            World.RegisterResource(name, go);
            go.SetActive(true);
            return go;
        }
        ParticleSystem sparks = Scene.Add<ParticleSystem>(Scene.Make("Sparks"));
        GameObject go = Scene.Make("Rewards");
        Scene.Add<InstantiateObjectsOnRoundCompleted>(go, ("extendOnMax", true),
            ("objects", Data<InstantiateObjectsOnRoundCompleted>(1, new[] { Prefab("Star") }, 2, new[] { Prefab("Moon") })));
        Scene.Add<UpgradeParticlesOnRound>(go, ("particles", new[] { sparks }), ("roundToUpgrade", 2));
        go.SetActive(true);

        // After the second round the particle upgrade has applied: emission 20 and start size
        // 1.25.
        GlobalEvents.Invoke(new RoundCompletedEvent());
        GlobalEvents.Invoke(new RoundCompletedEvent());
        Assert.Equal(20f, sparks.emission.rate.constantMax);
        Assert.Equal(1.25f, sparks.startSize);
        // A third round leaves the particles as they were, so the upgrade happens only at
        // roundToUpgrade.
        GlobalEvents.Invoke(new RoundCompletedEvent());
        Assert.Equal(20f, sparks.emission.rate.constantMax);
        GlobalEvents.Invoke(new StartGameEvent());
        GlobalEvents.Invoke(new RoundCompletedEvent());
        // Rounds one and two spawn Star and Moon. Round three runs past the list and, with
        // extendOnMax, repeats Moon. StartGame resets the count, so the next round spawns Star
        // again.
        Assert.Equal(new[] { "Star(Clone)", "Moon(Clone)", "Moon(Clone)", "Star(Clone)" }, Counted.Made);
    }

    [Fact]
    public void CharactersGreetLookAtButtonsCheerAndSulkThroughTheRounds()
    {
        SSGameController game = Board(out SSButton[] buttons);
        GameObject board = game.gameObject;
        AnimationController eyes = Character(new GameObject("Eyes"), "left", "right", "blink");
        AnimationController body = Character(new GameObject("Body"), "hello", "cheer", "sad");
        Scene.Add<PlayAnimationOnStartGame>(board, ("animationController", body), ("animationName", "hello"));
        Scene.Add<EyeAnimationController>(board, ("animationController", eyes),
            ("animations", Data<EyeAnimationController>(SSButton.ButtonPlace.Left, "left", SSButton.ButtonPlace.Right, "right")));
        Scene.Add<PlayAnimationOnRoundStarted>(board, ("animationController", eyes), ("animationName", "blink"));
        Scene.Add<PlayAnimationOnRoundCompleted>(board, ("animationController", body), ("animations", Data<PlayAnimationOnRoundCompleted>("cheer", 0)));
        Scene.Add<PlayAnimationOnWrongButton>(board, ("animationController", body), ("animations", Data<PlayAnimationOnWrongButton>("sad", 0)));
        Light light = new GameObject("Spot").AddComponent<Light>();
        Scene.Add<MoveOnTapOrShow>(light.gameObject, ("buttonsToListenTo", buttons.ToList()), ("myLight", light), ("delay", 0.5f), ("moveX", true));
        ParticleSystem shown = new GameObject("Shown").AddComponent<ParticleSystem>(), tapped = new GameObject("Tapped").AddComponent<ParticleSystem>();
        Scene.Add<PlayParticlesOnShowButton>(board, ("simonSaysButton", buttons[0]), ("particles", shown));
        Scene.Add<PlayParticlesOnTapButton>(board, ("simonSaysButton", buttons[1]), ("particles", tapped));
        GameObject balloons = Scene.Make("Balloons", board);
        Scene.Add<EnableObjectsOnStartGame>(board, ("objects", new[] { balloons }));
        board.SetActive(true);
        // After one second the first button is being shown, so the checks below read the
        // controller's choice instead of assuming one.
        World.Run(1f);

        SSButton first = game.CurrentButton;
        Assert.Equal("hello", body.AnimationName);
        Assert.True(balloons.activeSelf);
        // The eyes look to the shown button's side. The spotlight moves onto it, and only button 0
        // has show particles.
        Assert.Equal(first == buttons[0] ? "left" : "right", eyes.AnimationName);
        Assert.Equal(first.transform.position, light.transform.position);
        Assert.Equal(first == buttons[0], shown.isPlaying);
        World.Run(0.3f);
        // The light goes out within 0.3 seconds after it has moved.
        Assert.False(light.enabled);

        Scene.Tap(first.gameObject);
        // Tap particles are wired only to button 1, so they play only when that button was the one
        // tapped.
        Assert.Equal(first == buttons[1], tapped.isPlaying);
        World.Run(0.5f);
        Assert.Equal("cheer", body.AnimationName);
        Assert.Equal("blink", eyes.AnimationName);
        World.Run(3f);
        // Tapping the button that is not current counts as a wrong press.
        Scene.Tap(buttons.First(b => b != game.CurrentButton).gameObject);
        Assert.Equal("sad", body.AnimationName);
    }

    [Fact]
    public void WrongButtonAnimationPicksItsRarityTierAndStaysQuietAfterLongRuns()
    {
        AnimationController body = Character(Scene.Make("Body"), "c", "u", "r", "l");
        PlayAnimationOnWrongButton sulk = Scene.Add<PlayAnimationOnWrongButton>(body.gameObject, ("animationController", body),
            ("uncommonPercentage", 100), ("rarePercentage", 100), ("legendaryPercentage", 100), ("roundsToStop", 2),
            ("animations", Data<PlayAnimationOnWrongButton>("c", 0, "u", 1, "r", 2, "l", 3)));
        body.gameObject.SetActive(true);
        string Sulk(string tier)
        {
            // Sets one tier's field to -1 before each wrong press. With every percentage at 100,
            // the picks below step down from legendary through rare and uncommon to common as more
            // tiers are set to -1.
            World.SetField(sulk, tier, -1);
            GlobalEvents.Invoke(new WrongButtonPressedEvent());
            return body.AnimationName;
        }

        Assert.Equal("l", Sulk("round"));
        Assert.Equal("r", Sulk("legendaryPercentage"));
        Assert.Equal("u", Sulk("rarePercentage"));
        Assert.Equal("c", Sulk("uncommonPercentage"));
        // Two completed rounds reach roundsToStop. The next wrong press leaves the playing "r"
        // alone, and the press after that plays the common "c" again.
        GlobalEvents.Invoke(new RoundCompletedEvent());
        GlobalEvents.Invoke(new RoundCompletedEvent());
        body.Play("r");
        Assert.Equal("r", Sulk("uncommonPercentage"));
        Assert.Equal("c", Sulk("uncommonPercentage"));
    }

    [Fact]
    public void ButtonsAndRoundsPlayTheirSounds()
    {
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        SSGameController game = Board(out SSButton[] buttons);
        AudioAsset[] shows = new AudioAsset[2], taps = new AudioAsset[2];
        for (int i = 0; i < 2; i++)
        {
            shows[i] = Scene.Sound("show" + i, 5f);
            taps[i] = Scene.Sound("tap" + i, 5f);
            Scene.Add<PlaySoundOnShowButton>(game.gameObject, ("button", buttons[i]), ("delay", 0.1f),
                ("sound", Data<PlaySoundOnShowButton>("", shows[i]).GetValue(0)));
            Scene.Add<PlaySoundOnTapButton>(game.gameObject, ("button", buttons[i]),
                ("sound", Data<PlaySoundOnTapButton>("", taps[i]).GetValue(0)));
        }
        AudioAsset cheer = Scene.Sound("cheer", 5f), boo = Scene.Sound("boo", 5f);
        Scene.Add<PlayRandomSoundOnRoundCompleted>(game.gameObject, ("sounds", Data<PlayRandomSoundOnRoundCompleted>("", cheer)));
        Scene.Add<PlayRandomSoundOnWrongButtonPressed>(game.gameObject, ("sounds", Data<PlayRandomSoundOnWrongButtonPressed>("", boo)));
        game.gameObject.SetActive(true);
        World.Run(1f);

        // Finds which button the controller chose first, so each check works for either choice.
        int first = Array.IndexOf(buttons, game.CurrentButton);
        Assert.True(audio.IsPlaying(shows[first]));
        Assert.False(audio.IsPlaying(shows[1 - first]));
        Scene.Tap(buttons[first].gameObject);
        Assert.True(audio.IsPlaying(taps[first]));
        Assert.False(audio.IsPlaying(taps[1 - first]));
        World.Run(0.5f);
        Assert.True(audio.IsPlaying(cheer));
        World.Run(3f);
        // The boo sound must not have played before the wrong tap, so the final check shows that
        // the tap itself started it.
        Assert.False(audio.IsPlaying(boo));
        Scene.Tap(buttons.First(b => b != game.CurrentButton).gameObject);
        Assert.True(audio.IsPlaying(boo));
    }

    [Fact]
    public void SwappedButtonSoundGoesBackWhenTheSwapIsDisabled()
    {
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        AudioAsset plain = Scene.Sound("plain", 5f), party = Scene.Sound("party", 5f);
        GameObject go = Scene.Make("Button");
        PlaySoundOnShowButton show = Scene.Add<PlaySoundOnShowButton>(go, ("sound", Data<PlaySoundOnShowButton>("", plain).GetValue(0)));
        PlaySoundOnTapButton tap = Scene.Add<PlaySoundOnTapButton>(go, ("sound", Data<PlaySoundOnTapButton>("", plain).GetValue(0)));
        ChangeTapShowSoundOnEnable swap = Scene.Add<ChangeTapShowSoundOnEnable>(go, ("playSoundOnShowButton", show),
            ("playSoundOnTapButton", tap), ("asset", party));
        go.SetActive(true);

        // While the swap is enabled, the show sound is replaced by the party asset.
        GlobalEvents.Invoke(new ShowButtonEvent(null));
        World.Step();
        Assert.True(audio.IsPlaying(party));
        // Disabling the swap puts the plain asset back on both the show and tap components.
        swap.enabled = false;
        GlobalEvents.Invoke(new TapButtonEvent(null));
        World.Step();
        Assert.True(audio.IsPlaying(plain));
        Assert.Same(plain, show.AudioAsset);
    }

    [Fact]
    public void WrongTapShakesTheCameraAndPutsItBack()
    {
        Camera cam = ShakyCamera();
        Scene.Add<ShakeOnWrongButtonPressed>(cam.gameObject, ("intensity", 0.5f), ("time", 0.3f));
        // One step lets the camera shake set up before the wrong press.
        World.Step();
        GlobalEvents.Invoke(new WrongButtonPressedEvent());
        // Right after the event the camera is pushed 0.5 along x, in either direction, checked to
        // four decimals.
        Assert.Equal(0.5f, Math.Abs(cam.transform.position.x), 4);
        // Waiting 0.35 seconds, longer than the 0.3-second shake, returns the camera to its start
        // position.
        World.Run(0.35f);
        Assert.Equal(new Vector3(0f, 0f, -10f), cam.transform.position);
    }

    [Fact]
    public void RocketFliesExplodesWithABangShakesTheScreenAndGoes()
    {
        Camera cam = ShakyCamera();
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        AudioAsset bang = Scene.Sound("bang", 1f);
        GameObject rocket = Scene.Make("Rocket");
        GameObject trail = Scene.Make("Trail", rocket), explosion = Scene.Make("Explosion", rocket);
        Scene.Add<FireworksRocket>(rocket, ("rocketRenderer", Scene.Add<SpriteRenderer>(rocket)), ("trail", trail), ("explosion", explosion),
            ("pointLight", Scene.Add<Light>(rocket)), ("minHeight", 4f), ("maxHeight", 4f), ("speed", 10f),
            ("soundComponent", Scene.Add<PlaySound>(rocket)), ("explosionSound", bang));
        rocket.SetActive(true);

        // Steps until the explosion shows. The two-second limit stops the loop if the rocket never
        // explodes.
        while (!explosion.activeSelf && Time.time < 2f)
        {
            World.Step();
        }
        Assert.True(audio.IsPlaying(bang));
        Assert.NotEqual(new Vector3(0f, 0f, -10f), cam.transform.position);
        World.Run(3f);
        // The rocket removes itself. Unity's equality check treats a destroyed object as null.
        Assert.True(rocket == null);
    }

    [Fact]
    public void CompletionSignalsEndTheBoardAndKeepTheBackButtonFromLeaving()
    {
        Scene.MainCamera();
        AudioManager audio = new GameObject("Audio").AddComponent<AudioManager>();
        AudioMixer mixer = new AudioMixer();
        World.RegisterResource("AudioMixer", mixer);
        Scene.Add<MusicMuzzler>(audio.gameObject);
        GameboardStatusManager status = Scene.Add<GameboardStatusManager>(audio.gameObject);
        AudioAsset win = Scene.Sound("win", 5f);
        GameObject board = Scene.Make("Board");
        Scene.Add<Gameboard>(board, ("id", 7));
        GameObject go = new GameObject("Character");
        AnimationController character = Character(go, "CompletedGameboard");
        Scene.Add<Tap>(go, ("tapArea", Scene.Collider(go)), ("animationController", character), ("animationToPlay", "CompletedGameboard"));
        // The board completes after three completion events. The character's local events can feed
        // them, and the finale object can also end the board.
        GeneralGameboardFunctions ends = Scene.Add<GeneralGameboardFunctions>(board, ("localEvents", new[] { go.GetComponent<LocalEvents>() }),
            ("completeEventsRequired", 3), ("completionAudioAsset", win), ("completionDelay", 0.5f));
        GameObject finale = Scene.Make("Finale", board);
        Scene.Add<CompleteOnEnable>(finale, ("gameboardFunction", ends), ("delay", 0.2f));
        GameObject back = Scene.Make("Back", board, -3f, 3f);
        Scene.Collider(back);
        Dispatcher dispatcher = new Dispatcher();
        Scene.Add<BackButton>(back).RegisterEventDispatcher(dispatcher);
        back.SetActive(true);
        board.SetActive(true);
        World.Step();

        Scene.Tap(go);
        World.Run(0.6f);
        // One tap on the character with 0.6 seconds of waiting has not yet lowered the music.
        Assert.False(mixer.GetFloat("MusicGroup", out float volume));
        finale.SetActive(true);
        World.Run(0.3f);
        // Enabling the finale completes the board after 0.2 seconds. This lowers the music group
        // to -20 and plays the win sound.
        Assert.True(mixer.GetFloat("MusicGroup", out volume) && volume == -20f);
        Assert.True(audio.IsPlaying(win));

        // The back tap comes while the board is ending, so the test later checks that it
        // dispatched nothing.
        Scene.Tap(back);
        Scene.Tap(go);
        World.Run(0.6f);
        // The overall volume fades before the board is stored as completed. The completion is
        // saved only after about another second.
        Assert.True(AudioListener.volume < 1f);
        Assert.False(status.IsCompleted(7));
        World.Run(1f);
        Assert.True(status.IsCompleted(7));
        // Once the board is stored as completed, the music group is back at 0, the back button has
        // dispatched no events and no "Fade" object is left.
        Assert.True(mixer.GetFloat("MusicGroup", out volume) && volume == 0f);
        Assert.Equal(0, dispatcher.Count);
        Assert.True(GameObject.Find("Fade") == null);
    }
}
