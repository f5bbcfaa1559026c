using System;
using System.Collections.Generic;
using System.Reflection;
using SimonSays;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;

public class AnimationInputTests : WorldTest
{
    /// <summary>
    /// Every test needs this camera, because At converts world points through Camera.main.
    /// </summary>
    public AnimationInputTests()
    {
        Scene.MainCamera();
    }

    /// <summary>
    /// Adds a MeshRenderer, a skeleton holding the given (name, length in seconds) animations and
    /// LocalEvents, and puts the AnimationController on the object after them.
    /// </summary>
    private static AnimationController Controller(GameObject go, params (string, float)[] animations)
    {
        Scene.Add<MeshRenderer>(go);
        Scene.Skeleton(go, animations);
        Scene.Add<LocalEvents>(go);
        return Scene.Add<AnimationController>(go);
    }

    /// <summary>
    /// Makes a child named by the key, holding an AnimationEntry for the given animation, and
    /// activates only that child; whether the entry runs still depends on the parent being active.
    /// </summary>
    private static AnimationEntry Entry(GameObject parent, string key, string animation)
    {
        var go = Scene.Make(key, parent);
        var entry = Scene.Add<AnimationEntry>(go, ("animation", animation));
        go.SetActive(true);
        return entry;
    }

    /// <summary>
    /// Stores AnimationName each time OnAnimationBegin fires, so the list gives the animations
    /// begun from this call on, in order; the tests expect each stored name to be the animation
    /// that has just begun.
    /// </summary>
    private static List<string> Began(AnimationController controller)
    {
        var played = new List<string>();
        controller.OnAnimationBegin += () => played.Add(controller.AnimationName);
        return played;
    }

    /// <summary>
    /// Maps a world point on the z = 0 plane to the screen position the touch calls take and drops
    /// the depth, so At(0.5f, 0f) is a touch over world x 0.5.
    /// </summary>
    private static Vector2 At(float x, float y)
    {
        var screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
        return new Vector2(screen.x, screen.y);
    }

    [Fact]
    public void CharacterPlaysEntryChainsAndSendsEvents()
    {
        var character = Scene.Make("Character");
        var controller = Controller(character, ("idle", 2f));
        // Gives the skeleton a 1 s wave animation with a sparkle event 0.5 s in; that event name
        // is the one mapped to the particle further down.
        character.GetComponent<SkeletonAnimation>().AnimationState.AddAnimation("wave", 1f, ("sparkle", 0.5f));
        Scene.Add<PlayAnimationOnComplete>(Entry(character, "Wave", "wave").gameObject, ("key", "Idle"));
        Entry(character, "Idle", "idle");
        Scene.Add<PlayAnimationOnEnable>(character, ("animationController", controller), ("key", "Wave"), ("delay", 0.5f));
        var particle = new GameObject("Sparkle").AddComponent<ParticleSystem>();
        // The Data type is nested and non-public, so it and the one-element array for the data
        // field are built through reflection.
        var type = typeof(PlayParticleOnAnimationEvent).GetNestedType("Data", BindingFlags.NonPublic);
        var data = Activator.CreateInstance(type);
        type.GetField("name").SetValue(data, "sparkle");
        type.GetField("system").SetValue(data, particle);
        var array = Array.CreateInstance(type, 1);
        array.SetValue(data, 0);
        Scene.Add<PlayParticleOnAnimationEvent>(character, ("data", array));
        var events = new List<string>();
        var local = character.GetComponent<LocalEvents>();
        // Records start and stop events with their keys in the order they arrive, so the final
        // check also tests their order.
        local.AddListener<AnimationStartEvent>(e => events.Add("start " + e.Key));
        local.AddListener<AnimationStopEvent>(e => events.Add("stop " + e.Key));
        character.SetActive(true);

        // PlayAnimationOnEnable waits 0.5 s, so no event has come at 0.4 s.
        World.Run(0.4f);
        Assert.Empty(events);
        // At 1.8 s Wave has begun at 0.5 s and its 1 s length ended at 1.5 s. The complete handler
        // on the Wave entry then started Idle. The sparkle event, 0.5 s into Wave, started the
        // particle.
        World.Run(1.4f);
        Assert.True(particle.isPlaying);
        Assert.Equal(new[] { "start Wave", "stop Wave", "start Idle" }, events);
        Assert.Equal("Idle", controller.AnimationName);
    }

    [Fact]
    public void LoopingIntervalRepeatsAfterIntervalPlusLength()
    {
        var a = Scene.Make("A");
        var looping = Controller(a, ("jump", 2f));
        Scene.Add<PlayAnimationOnInterval>(a, ("animController", looping), ("animationName", "jump"), ("interval", 1f), ("loop", true));
        var loops = Began(looping);
        a.SetActive(true);

        // The first jump begins only once the 1 s interval is over, so there is none at 0.9 s and
        // one by 1.1 s.
        World.Run(0.9f);
        Assert.Empty(loops);
        World.Run(0.2f);
        Assert.Single(loops);
        // The 2 s jump runs until 3 s and the next interval ends at 4 s, so there is still one
        // play at 3.8 s and a second one by 4.2 s.
        World.Run(2.7f);
        Assert.Single(loops);
        World.Run(0.4f);
        Assert.Equal(2, loops.Count);
    }

    [Fact]
    public void RandomIntervalCountsOnlyDuringListenedAnimation()
    {
        var go = Scene.Make("Char");
        // Every animation lasts 100 s, so no animation ends during the test and only the blink
        // timer can change what plays.
        var controller = Controller(go, ("idle", 100f), ("walk", 100f), ("blink", 100f));
        Scene.Add<PlayAnimationOnRandomInterval>(go, ("animController", controller), ("animationName", "blink"),
            ("minimumInterval", 1), ("maximumInterval", 2), ("onlyCountOnAnimName", true), ("listenAnimName", "idle"));
        go.SetActive(true);
        // While walk plays, the timer counts only during idle, so 5 s pass with walk still
        // playing.
        controller.Play("walk");
        World.Run(5f);
        Assert.Equal("walk", controller.AnimationName);

        // Counting starts when idle plays. The interval is 1 to 2 s, so blink has not come at 0.95
        // s and has come by 2.15 s.
        controller.Play("idle");
        World.Run(0.95f);
        Assert.Equal("idle", controller.AnimationName);
        World.Run(1.2f);
        Assert.Equal("blink", controller.AnimationName);
    }

    [Fact]
    public void OtherControllersFollowTheMainOne()
    {
        var main = Scene.Make("Main");
        var lead = Controller(main, ("wave", 1f), ("jump", 1f));
        var wave = Entry(main, "wave", "wave");
        var mirror = Controller(Scene.Make("Mirror"), ("wave", 1f), ("jump", 1f));
        var copy = Controller(Scene.Make("Copy"), ("wave", 1f), ("jump", 1f));
        var follow = Scene.Add<PlayAnimationOnPlayAnimation>(main, ("animController", lead), ("otherControllers", new[] { mirror }), ("animationsToListenTo", new[] { wave }));
        Scene.Add<TestAnimator>(main, ("animController", lead), ("otherControllers", new[] { copy }));
        mirror.gameObject.SetActive(true);
        copy.gameObject.SetActive(true);
        main.SetActive(true);
        // One frame lets Start run on every behaviour before the plays below.
        World.Step();

        // A follower reacts within the same Play call, with no frame step. The mirror takes only
        // the entries listed in animationsToListenTo (wave here), while the copy takes every
        // animation, so jump reaches the copy only.
        lead.Play("wave");
        Assert.Equal("wave", mirror.AnimationName);
        Assert.Equal("wave", copy.AnimationName);
        lead.Play("jump");
        Assert.Equal("wave", mirror.AnimationName);
        Assert.Equal("jump", copy.AnimationName);

        // Disabling the follower stops it from passing wave on, and re-enabling it restores that.
        var mirrored = Began(mirror);
        follow.enabled = false;
        lead.Play("wave");
        Assert.Empty(mirrored);
        follow.enabled = true;
        lead.Play("wave");
        Assert.Single(mirrored);
    }

    [Fact]
    public void RandomPicksReachEveryEntryAndTapsNeverRepeat()
    {
        var fish = Scene.Make("Fish");
        var controller = Controller(fish, ("swim", 1f), ("dive", 1f), ("catch", 1f));
        var random = Scene.Add<PlayRandomAnimation>(fish, ("animController", controller),
            ("animations", new[] { Entry(fish, "swim", "swim"), Entry(fish, "dive", "dive") }));
        var tapper = Scene.Make("Tapper", null, -3f, 0f);
        Scene.Add<PlayRandomAnimationOnTap>(tapper, ("tapArea", Scene.Collider(tapper)), ("animController", controller), ("keys", new[] { "swim", "dive", "catch" }));
        var played = Began(controller);
        fish.SetActive(true);
        tapper.SetActive(true);

        // Thirty picks from two entries: the test expects both names to appear.
        for (int i = 0; i < 30; i++)
        {
            random.Play();
        }
        Assert.Contains("swim", played);
        Assert.Contains("dive", played);

        played.Clear();
        // Ten taps on the tapper's collider begin ten animations, and the test expects no two in a
        // row to be equal.
        for (int i = 0; i < 10; i++)
        {
            Scene.Tap(tapper);
        }
        Assert.Equal(10, played.Count);
        for (int i = 1; i < played.Count; i++)
        {
            Assert.NotEqual(played[i - 1], played[i]);
        }
    }

    [Fact]
    public void BecomingVisiblePlaysOncePerAppearance()
    {
        var bird = Scene.Make("Bird", null, 20f, 0f);
        var controller = Controller(bird, ("hello", 1f));
        Scene.Add<PlayAnimationOnBecameVisible>(bird, ("meshRenderer", bird.GetComponent<MeshRenderer>()), ("animController", controller), ("animName", "hello"));
        var played = Began(controller);
        bird.SetActive(true);

        // At x = 20 the bird is outside the camera's view, so nothing plays until it moves to the
        // origin, where it plays once.
        World.Run(0.5f);
        Assert.Empty(played);
        bird.transform.position = Vector3.zero;
        World.Run(0.5f);
        Assert.Single(played);
        // Out of view for one frame and back again counts as a new appearance, giving a second
        // play.
        bird.transform.position = new Vector3(20f, 0f, 0f);
        World.Step();
        bird.transform.position = Vector3.zero;
        World.Step();
        Assert.Equal(2, played.Count);
    }

    [Fact]
    public void PreviewLoopsEntriesWithSliderWaitAndSwitchesCharacters()
    {
        new GameObject("Audio").AddComponent<AudioManager>();
        var first = Scene.Make("First");
        var rig = Scene.Make("Rig", first);
        var one = Controller(rig, ("a", 1f), ("b", 1f));
        AnimationEntry[] entries = { Entry(rig, "A", "a"), Entry(rig, "B", "b") };
        rig.SetActive(true);
        var second = Scene.Make("Second");
        var rig2 = Scene.Make("Rig", second);
        var two = Controller(rig2, ("c", 1f));
        Entry(rig2, "C", "c");
        // The rigs are active but their roots are not, so neither controller runs until its root
        // is activated.
        rig2.SetActive(true);
        var ui = Scene.Make("UI");
        var slider = Scene.Add<Slider>(ui);
        Text wait = Scene.Add<Text>(ui), name = Scene.Add<Text>(ui);
        var loop = Scene.Add<LoopThroughAnimations>(ui, ("slider", slider), ("valueText", wait), ("animationNameText", name),
            ("animController", one), ("animationEntries", entries), ("allAnimControllers", new[] { one, two }));
        first.SetActive(true);
        ui.SetActive(true);
        // Slider value 1 sets a one-second wait between entries, and the wait text shows that
        // value.
        slider.value = 1f;
        loop.SetLoopSpeed();
        Assert.Equal("Animatie WachtTijd: 1", wait.text);

        // Each 1 s entry is followed by the 1 s wait, so a still plays at 1.9 s and b has begun by
        // 2.2 s.
        World.Run(1.9f);
        Assert.Equal("a", one.AnimationName);
        World.Run(0.3f);
        Assert.Equal("b", one.AnimationName);
        // By 4.2 s the loop has passed b and its wait and is back at a, which the name text shows.
        World.Run(2f);
        Assert.Equal("a", name.text);

        // With two controllers, going back from one deactivates the first root, activates the
        // second and plays c; going forward returns to one and its first entry, a.
        loop.PreviousAnimationController();
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);
        Assert.Equal("c", two.AnimationName);
        loop.NextAnimationController();
        Assert.Equal("a", name.text);
    }

    [Fact]
    public void AreaSwipePlaysOnMovedTouchAndFallsBackWhenItLeaves()
    {
        var belly = Scene.Make("Belly");
        Scene.Collider(belly, 2f, 2f);
        var area = Scene.Add<AreaSwipe>(belly);
        var controller = Controller(belly, ("giggle", 9f), ("idle", 9f));
        Scene.Add<PlayAnimationOnAreaSwipe>(belly, ("areaSwipe", area), ("animationController", controller),
            ("animationNames", new[] { "giggle" }), ("fallbackAnimationName", "idle"));
        var played = Began(controller);
        belly.SetActive(true);

        // A touch that only begins inside the 2 x 2 area plays nothing.
        World.BeginTouch(At(-0.5f, 0f));
        World.Run(0.2f);
        Assert.Empty(played);
        // Moving the finger to x 0.5, still inside the area, counts as a swipe and plays giggle
        // once.
        World.MoveTouch(At(0.5f, 0f));
        World.Run(0.5f);
        Assert.Equal(new[] { "giggle" }, played);
        // Moving out to x 3 leaves the area, and the fallback idle plays.
        World.MoveTouch(At(3f, 0f));
        World.Run(0.1f);
        Assert.Equal(new[] { "giggle", "idle" }, played);
    }

    [Fact]
    public void MultiSwipeNeedsEveryAreaAndAddsUpTimeSwiped()
    {
        var left = Scene.Make("Left", null, -3f, 0f);
        Scene.Collider(left);
        var right = Scene.Make("Right", null, 3f, 0f);
        Scene.Collider(right);
        var go = Scene.Make("Char");
        var multi = Scene.Add<MultiConditionalSwipe>(go, ("swipes", new[] { Scene.Add<AreaSwipe>(left), Scene.Add<AreaSwipe>(right) }));
        var controller = Controller(go, ("tickle", 9f), ("idle", 9f));
        var swipe = Scene.Add<PlayAnimationOnMultiConditionalSwipe>(go, ("multiSwipe", multi),
            ("animationController", controller), ("animationNames", new[] { "tickle" }), ("fallbackAnimationName", "idle"));
        var played = Began(controller);
        left.SetActive(true);
        right.SetActive(true);
        go.SetActive(true);

        // Only the left area is swiped, by finger 0, and nothing plays, because every area must be
        // swiped.
        World.BeginTouch(At(-3.2f, 0f), 0);
        World.MoveTouch(At(-2.8f, 0f), 0);
        World.Run(0.5f);
        Assert.Empty(played);
        // In each round both fingers swipe their areas for 1 s and tickle begins, giving an odd
        // count; releasing them plays idle, giving an even count.
        for (int swipes = 1; swipes <= 2; swipes++)
        {
            World.BeginTouch(At(-3.2f, 0f), 0);
            World.MoveTouch(At(-2.8f, 0f), 0);
            World.BeginTouch(At(2.8f, 0f), 1);
            World.MoveTouch(At(3.2f, 0f), 1);
            World.Run(1f);
            Assert.Equal(swipes * 2 - 1, played.Count);
            // TimeSwiped adds up across rounds: round 1 expects 0.93 to 1.01 s and round 2 expects
            // 1.86 to 2.02 s, with the lower bound leaving room for frame steps.
            Assert.InRange(swipe.TimeSwiped, swipes * 0.93f, swipes * 1.01f);
            World.EndTouch(0);
            World.EndTouch(1);
            World.Run(0.2f);
            Assert.Equal(swipes * 2, played.Count);
            Assert.Equal("idle", controller.AnimationName);
        }
    }

    [Fact]
    public void TapSendsEventsPlaysSoundsAndAnimations()
    {
        var audio = new GameObject("Audio").AddComponent<AudioManager>();
        AudioAsset press = Scene.Sound("press", 1f), release = Scene.Sound("release", 1f);
        var button = Scene.Make("Button");
        var controller = Controller(button, ("down", 9f), ("up", 9f));
        Scene.Add<Tap>(button, ("tapArea", Scene.Collider(button)), ("animationController", controller), ("tapSound", press),
            ("tapReleaseSound", release), ("animationToPlay", "down"), ("playOnFail", "up"));
        var heard = new List<object>();
        GlobalEvents.AddListener<TapEvent>(heard.Add);
        GlobalEvents.AddListener<TapReleasedEvent>(heard.Add);
        button.SetActive(true);

        // A touch at (0.2, 0.2) lies inside the button's collider. One frame later there is a
        // single TapEvent for the button, the press sound is playing and down has begun.
        World.BeginTouch(At(0.2f, 0.2f));
        World.Step();
        Assert.Same(button, Assert.IsType<TapEvent>(Assert.Single(heard)).Target);
        Assert.True(audio.IsPlaying(press));
        Assert.Equal("down", controller.AnimationName);
        // After the release, TapReleasedEvent is the second event heard, the release sound plays
        // and the playOnFail animation, up, begins.
        World.EndTouch();
        World.Run(0.03f);
        Assert.Same(button, Assert.IsType<TapReleasedEvent>(heard[1]).Target);
        Assert.True(audio.IsPlaying(release));
        Assert.Equal("up", controller.AnimationName);
        // GlobalEvents is used through static calls, so the listeners are removed again and do not
        // stay registered after this test.
        GlobalEvents.RemoveListener<TapEvent>(heard.Add);
        GlobalEvents.RemoveListener<TapReleasedEvent>(heard.Add);
    }

    [Fact]
    public void TapHelpersActOnTheirTargets()
    {
        var panel = Scene.Make("Panel");
        var slider = Scene.Add<Slider>(panel);
        // The slider starts disabled so that the tap can be seen to enable it.
        slider.enabled = false;
        var enabler = Scene.Make("Enabler", null, -4f, 0f);
        Scene.Add<EnableOnTap>(enabler, ("tapArea", Scene.Collider(enabler)), ("objectToActivate", panel), ("behaviourToActivate", slider), ("enabledBool", true));
        var marker = Scene.Make("Marker");
        var pad = Scene.Make("Pad");
        Scene.Add<ParticleOnMouse>(pad, ("tapArea", Scene.Collider(pad, 2f, 2f)), ("objectToActivate", marker), ("enabledBool", true));
        var particle = new GameObject("Sparks").AddComponent<ParticleSystem>();
        var sparkler = Scene.Make("Sparkler", null, 4f, 0f);
        Scene.Add<PlayParticleOnTap>(sparkler, ("tapArea", Scene.Collider(sparkler)), ("particle", particle));
        enabler.SetActive(true);
        pad.SetActive(true);
        sparkler.SetActive(true);

        // The tap activates the panel and enables the slider.
        Scene.Tap(enabler);
        Assert.True(panel.activeSelf);
        Assert.True(slider.enabled);
        // A touch at world (0.5, 0.5) on the pad activates the marker and moves it to that point
        // at z 0.
        World.BeginTouch(At(0.5f, 0.5f));
        World.Step();
        Assert.True(marker.activeSelf);
        // Vector3 == allows a tiny difference from the world-to-screen-to-world round trip, where
        // Assert.Equal would compare exactly.
        Assert.True(marker.transform.position == new Vector3(0.5f, 0.5f, 0f));
        // The touch is ended and a few frames pass, so no finger is still down when the sparkler
        // is tapped.
        World.EndTouch();
        World.Run(0.1f);
        Scene.Tap(sparkler);
        Assert.True(particle.isPlaying);
    }

    [Fact]
    public void ColorOnTapTintsWhileHeld()
    {
        var flower = Scene.Make("Flower");
        var sprite = Scene.Add<SpriteRenderer>(flower);
        var skeleton = Scene.Skeleton(flower);
        Scene.Add<ColorOnTap>(flower, ("tapArea", Scene.Collider(flower)), ("sprtRenderer", new[] { sprite }), ("skeletons", new[] { skeleton }));
        flower.SetActive(true);

        // While held, the sprite is tinted half grey with alpha 1 and the skeleton's red channel
        // is 0.5.
        World.BeginTouch(At(0f, 0f));
        World.Run(0.1f);
        Assert.Equal(new Color(.5f, .5f, .5f, 1f), sprite.color);
        Assert.Equal(.5f, skeleton.Skeleton.r);
        // One frame after the release, both are back to white, with red at 1.
        World.EndTouch();
        World.Step();
        Assert.Equal(Color.white, sprite.color);
        Assert.Equal(1f, skeleton.Skeleton.r);
    }

    [Fact]
    public void ButtonClicksOnlyWhenReleasedWithinWiggleRoom()
    {
        var panel = Scene.Make("Panel");
        var open = Scene.Make("Open");
        Scene.Collider(open);
        Scene.Add<EnableOnButton>(open, ("enableOnTap", panel), ("enable", true), ("delay", 0.5f));
        open.SetActive(true);

        // Drags are in screen pixels. A 25-pixel drag is expected not to click, a 15-pixel drag to
        // click, and even then the panel waits out the 0.5 s delay. Had the 25-pixel drag clicked,
        // its delay would be over by the second check in the loop.
        foreach (float drag in new[] { 25f, 15f })
        {
            World.BeginTouch(At(0f, 0f));
            World.Step();
            World.MoveTouch(At(0f, 0f) + new Vector2(drag, 0f));
            World.Step();
            World.EndTouch();
            World.Run(0.3f);
            Assert.False(panel.activeSelf);
        }
        // 0.6 s after the second release the 0.5 s delay has passed, so the panel is shown.
        World.Run(0.3f);
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void TouchingColliderChangesElementSprite()
    {
        var board = Scene.Make("Board");
        var item = Scene.Make("Item", board);
        var renderer = Scene.Add<SpriteRenderer>(item);
        var sprite = Sprite.Create(null, new Rect(), Vector2.zero);
        var element = Scene.Add<ChangeSpriteOnTouchElement>(item, ("collisionArea", Scene.Collider(item)),
            ("spriteRenderer", renderer), ("spriteToChangeTo", sprite));
        var finger = Scene.Make("Finger", null, 5f, 0f);
        Scene.Add<ChangeSpriteOnTouch>(board, ("elements", new[] { element }), ("collidersToListenTo", new Collider2D[] { Scene.Collider(finger) }));
        item.SetActive(true);
        finger.SetActive(true);
        board.SetActive(true);

        // The finger at x 5 does not reach the item, so no sprite has been set.
        World.Step();
        Assert.Null(renderer.sprite);
        // At x 0.5 the finger overlaps the item's collider, and after one frame the element's
        // sprite is swapped in.
        finger.transform.position = new Vector3(0.5f, 0f, 0f);
        World.Step();
        Assert.Same(sprite, renderer.sprite);
    }

    [Fact]
    public void EnablingHelpersActOnEnableDisableAndNewNode()
    {
        var shown = Scene.Make("Shown");
        GameObject hidden = new GameObject("Hidden"), seed = new GameObject("Seed"), parts = new GameObject("Parts");
        var slider = Scene.Add<Slider>(parts);
        slider.enabled = false;
        var collider = Scene.Collider(parts);
        collider.enabled = false;
        var sprite = Scene.Add<SpriteRenderer>(parts);
        sprite.sortingOrder = 1;
        var mesh = Scene.Add<MeshRenderer>(parts);
        // The board needs two complete events, so the single CompleteOnEnable call below leaves
        // its count at 1.
        var functions = Scene.Add<GeneralGameboardFunctions>(new GameObject("Board"), ("completeEventsRequired", 2));
        var menu = Scene.Make("Menu");
        Scene.Add<EnableOnEnable>(menu, ("objectsToActivate", new[] { shown }), ("behavioursToActivate", new MonoBehaviour[] { slider }),
            ("collidersToActivate", new Collider2D[] { collider }), ("delay", 0.5f));
        Scene.Add<EnableOnDisable>(menu, ("objectsToActivate", new[] { hidden }), ("enabledBool", false));
        Scene.Add<ChangeOrderOnEnable>(menu, ("spriteRenderer", sprite), ("layerChange", 3));
        Scene.Add<ChangeSpriteLayer>(menu, ("spriteRenderer", new[] { sprite }), ("skeletonRenderers", new[] { mesh }));
        Scene.Add<CompleteOnEnable>(menu, ("gameboardFunction", functions), ("delay", 0.5f));
        Scene.Add<DestroyOnNodeInstantiated>(menu, ("objectToDestroy", seed));
        // Activating the menu changes the sorting at once: together the two layer scripts raise
        // the sprite from 1 to 14 and the mesh from 0 to 10.
        menu.SetActive(true);
        Assert.Equal(14, sprite.sortingOrder);
        Assert.Equal(10, mesh.sortingOrder);

        // EnableOnEnable waits 0.5 s: shown is still inactive at 0.4 s and active by 0.6 s, with
        // the slider and collider enabled. By then CompleteOnEnable has added one complete event.
        World.Run(0.4f);
        Assert.False(shown.activeSelf);
        World.Run(0.2f);
        Assert.True(shown.activeSelf);
        Assert.True(slider.enabled);
        Assert.True(collider.enabled);
        Assert.Equal(1, World.GetField<int>(functions, "currentCompleteEvents"));
        // Raising OnNodeInstantiated makes DestroyOnNodeInstantiated destroy seed, which is
        // checked after the next frame.
        GlobalEvents.Invoke(new OnNodeInstantiated());

        // Disabling the menu makes EnableOnDisable deactivate hidden, since enabledBool is false,
        // and puts the sorting orders back to 1 and 0.
        menu.SetActive(false);
        World.Step();
        // A destroyed object compares equal to null with ==, even though the test still holds the
        // reference.
        Assert.True(seed == null);
        Assert.False(hidden.activeSelf);
        Assert.Equal(1, sprite.sortingOrder);
        Assert.Equal(0, mesh.sortingOrder);
    }

    [Fact]
    public void EnableAfterTimesActiveHidesUntilEnoughActivations()
    {
        var hint = Scene.Make("Hint");
        var counter = Scene.Add<EnableAfterTimesActive>(hint, ("times", 2));
        // The first two activations are undone at once and counted in PlayerPrefs under the
        // object's name plus "-enable". The third activation stays, the counter disables itself
        // and the stored count reads 2.
        hint.SetActive(true);
        Assert.False(hint.activeSelf);
        hint.SetActive(true);
        Assert.False(hint.activeSelf);
        hint.SetActive(true);
        Assert.True(hint.activeSelf);
        Assert.False(counter.enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("Hint-enable"));
    }

    [Fact]
    public void SavedRoundsResetOnlyOnFirstEnable()
    {
        // started is a static field that World.Reset never touches, so it is cleared through
        // reflection to make this the first enable.
        typeof(SSResetItemsOnQuit).GetField("started", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayerPrefs.SetInt("RoundCounter-4", 6);
        PlayerPrefs.SetInt("FreestyleButton-0", 1);
        var reset = new GameObject("Reset");
        // The object is active, so adding the component enables it at once, and the saved round
        // counter and freestyle button become 0.
        reset.AddComponent<SSResetItemsOnQuit>();
        Assert.Equal(0, PlayerPrefs.GetInt("RoundCounter-4"));
        Assert.Equal(0, PlayerPrefs.GetInt("FreestyleButton-0"));

        // The second enable keeps the saved value of 6, because only the first enable resets.
        PlayerPrefs.SetInt("RoundCounter-4", 6);
        reset.SetActive(false);
        reset.SetActive(true);
        Assert.Equal(6, PlayerPrefs.GetInt("RoundCounter-4"));
    }
}
