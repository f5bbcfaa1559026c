/*
 * Tests the effect and utility components by building small scenes in a simulated world, advancing
 * it with Step for one frame or Run for a span of seconds, then checking transforms, active flags,
 * particles, registered resources and console output. Each test creates objects with Make,
 * attaches components with field values through Add, and activates the root object only after all
 * fields are set, so each component first runs with its configured values. Kid activates each
 * child at once, which means activating the root is what wakes the whole tree. Piece keeps a
 * static list of start positions, and that list is how the spawning test counts and places what
 * effects produced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Alpha;
using MagicalFX;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Xunit;
using static Scene;

public class EffectsUtilityTests : WorldTest
{
    /// <summary>
    /// A concrete subclass with no members of its own, so the tests can put real items into an
    /// inventory and a spawner.
    /// </summary>
    public class Toy : SpawnableInventoryItem { }

    public class Piece : MonoBehaviour
    {
        /// <summary>
        /// Static, so it is shared by every Piece and outlives a single test, which is why the test
        /// that reads it clears it first. Entries appear in the order the instances ran Start.
        /// </summary>
        public static readonly List<Vector3> At = new List<Vector3>();

        /// <summary>
        /// Start runs once, on an instance's first active frame, so each entry is the position
        /// where that instance first ran.
        /// </summary>
        private void Start() { At.Add(transform.position); }
    }

    // For every runtime type the interface check adds nothing to IsAssignableFrom; this base
    // type accepts only the interface itself, so the flag decides the result.
    private sealed class OnlyTheInterface : TypeDelegator
    {
        /// <summary>
        /// Passing IInitializer to the base means the delegator reports that interface for
        /// everything it does not override. Only IsAssignableFrom is replaced.
        /// </summary>
        public OnlyTheInterface() : base(typeof(IInitializer)) { }

        public override bool IsAssignableFrom(Type c) { return c == typeof(IInitializer); }
    }

    /// <summary>
    /// The child is set active here, but it stays inactive in the hierarchy until its parent chain
    /// is active. Its components therefore wait for the root's SetActive call.
    /// </summary>
    private static GameObject Kid(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        GameObject kid = Make(name, parent, x, y);
        kid.SetActive(true);
        return kid;
    }

    [Fact]
    public void SpawnerFillsItsPointsFromTheInventoryAndRefillsAReplacedSlot()
    {
        GameObject room = Make("Room");
        // Three toys are children of the room. They are cast to the base type so the list fits the
        // inventory's items field.
        List<InventoryItem> toys = Enumerable.Range(0, 3).Select(i => (InventoryItem)Add<Toy>(Kid("Toy" + i, room))).ToList();
        Transform[] points = { Kid("P0", room, 5f).transform, Kid("P1", room, -5f).transform };
        // The inventory gets its own copy of the list. Removing items while spawning therefore
        // leaves the test's toys list whole for the checks below.
        Inventory inventory = Add<Inventory>(room, ("items", new List<InventoryItem>(toys)));
        InstantInventorySpawner spawner = Add<InstantInventorySpawner>(room, ("inventory", inventory), ("spawnPoints", points));
        int removed = 0;
        inventory.onItemRemovedEvent += item => removed++;
        room.SetActive(true);
        // Activating the room is enough to hide every stored item, before any frame has run.
        Assert.All(toys, toy => Assert.False(toy.gameObject.activeSelf));

        // One frame lets the spawner fill each point with one item. Two points mean two removals,
        // so one item is left in the inventory.
        World.Step();
        InventoryItem first = toys.Single(toy => toy.gameObject.activeSelf && toy.transform.position == points[0].position);
        Assert.Single(toys, toy => toy.gameObject.activeSelf && toy.transform.position == points[1].position);
        Assert.Equal(2, removed);
        InventoryItem last = inventory.Items.Single();
        // A further frame must not spawn the leftover item while both points are still occupied.
        World.Step();
        Assert.False(last.gameObject.activeSelf);

        // Replacing the item at the first point frees that point. On the next frame the last item
        // is shown there and the inventory becomes empty.
        spawner.ReplaceItem((Toy)first);
        World.Step();
        Assert.True(last.gameObject.activeSelf);
        Assert.Equal(points[0].position, last.transform.position);
        Assert.Equal(0, inventory.ItemCount);
    }

    [Fact]
    public void InventoryHidesAddedItemsShowsRemovedOnesAndIgnoresRepeats()
    {
        GameObject box = Make("Box");
        Toy toy = Add<Toy>(Kid("Toy", box));
        Inventory inventory = Add<Inventory>(box, ("items", new List<InventoryItem>()));
        box.SetActive(true);
        List<string> events = new List<string>();
        // The handler records activeSelf at the moment the event fires, which shows the item is
        // already hidden when onItemAddedEvent is raised.
        inventory.onItemAddedEvent += item => events.Add("added, shown " + item.gameObject.activeSelf);
        inventory.onItemRemovedEvent += item => events.Add("removed");

        inventory.AddItem(toy);
        // A second add of the same item must not store it twice or raise the event again. The
        // second RemoveItem below must likewise be ignored.
        inventory.AddItem(toy);
        Assert.True(inventory.ContainsItem(toy));
        Assert.False(toy.gameObject.activeSelf);
        inventory.RemoveItem(toy);
        inventory.RemoveItem(toy);
        Assert.True(toy.gameObject.activeSelf);
        // One entry per event confirms that both repeated calls were ignored.
        Assert.Equal(new[] { "added, shown False", "removed" }, events);
    }

    /// <summary>
    /// Builds a rig whose camera hop starts disabled and targets x = 3 at speed 6 in horizontal
    /// mode. An idle indicator waits 0.5 s without input before showing itself and starting the
    /// hop. The camera, the hop and the indicator are returned to the caller.
    /// </summary>
    private static (Camera, CameraHop, GameObject) IdleHopScene()
    {
        Camera cam = MainCamera();
        GameObject indicator = Make("Indicator");
        GameObject rig = Make("Rig", null, 44.9f);
        CameraHop hop = Add<CameraHop>(rig, ("cam", cam), ("hopTowards", Make("Target", null, 3f).transform), ("speed", 6f), ("horizontal", true));
        // The hop is switched off so that only the idle indicator can start it.
        hop.enabled = false;
        Add<IdleHelpIndicator>(rig, ("timeTillIndicate", 0.5f), ("indicator", indicator), ("camHop", hop));
        rig.SetActive(true);
        return (cam, hop, indicator);
    }

    [Fact]
    public void IdleHelpHopsTheCameraToItsTargetAndTheScalerSizesIt()
    {
        // A portrait screen of 720 by 1280 gives the camera scaler an aspect of 0.5625. The
        // finally block restores a 1280 by 720 screen so later tests see landscape again.
        Screen.width = 720;
        Screen.height = 1280;
        try
        {
            (Camera cam, CameraHop hop, GameObject indicator) = IdleHopScene();
            Add<CameraScaler>(cam.gameObject, ("cam", cam));
            // At 0.4 s the idle time of 0.5 s has not yet passed, so the camera is still at x = 0.
            // By 0.6 s the indicator is showing and the camera has begun to move.
            World.Run(0.4f);
            Assert.Equal(0f, cam.transform.position.x);
            Assert.False(indicator.activeSelf);
            World.Run(0.2f);
            Assert.True(indicator.activeSelf);
            Assert.True(cam.transform.position.x > 0f);

            // After one more second the camera has reached the target near x = 3. The hop has then
            // disabled itself and hidden the indicator.
            World.Run(1f);
            Assert.InRange(cam.transform.position.x, 2.9f, 3.11f);
            Assert.False(hop.enabled);
            Assert.False(indicator.activeSelf);
            // Expected size is 6 - (0.5625 - 0.55) * 7.6 = 6 - 0.095 = 5.905, checked to four
            // decimal places.
            Assert.Equal(6f - (720f / 1280f - 0.55f) * 7.6f, cam.orthographicSize, 4);
        }
        finally
        {
            Screen.width = 1280;
            Screen.height = 720;
        }
    }

    [Fact]
    public void TouchStopsTheCameraHopShortOfItsTarget()
    {
        (Camera cam, CameraHop hop, GameObject indicator) = IdleHopScene();
        // By 0.6 s the idle time has passed, so the hop is already moving when the touch arrives.
        World.Run(0.6f);
        World.BeginTouch(Vector2.zero);
        World.Step();
        // The position is sampled one frame after the touch. It must lie strictly between the
        // start and the target, and another second must not change it.
        float x = cam.transform.position.x;
        World.Run(1f);
        Assert.False(hop.enabled);
        Assert.False(indicator.activeSelf);
        Assert.InRange(x, 0.01f, 2.5f);
        Assert.Equal(x, cam.transform.position.x);
    }

    [Fact]
    public void PathFollowersReachTheirEndsAndStop()
    {
        GameObject root = Make("Root");
        // The path runs from (4, 0) to (4, 4), so each follower's end point is B.
        Transform[] path = { Kid("A", root, 4f).transform, Kid("B", root, 4f, 4f).transform };
        FollowPath box = Add<FollowPath>(Kid("Box", root), ("path", path), ("speed", 0.25f));
        ParticleSystem trail = Add<ParticleSystem>(Kid("Trail", root));
        ParticleSystem death = Add<ParticleSystem>(Kid("Death", root));
        ParticleSystem ring = Add<ParticleSystem>(Kid("Ring", root));
        FollowPathParticles flyer = Add<FollowPathParticles>(Kid("Flyer", root), ("particles", trail), ("deathParticles", death), ("path", path), ("speed", 5f));
        // The ring's radius follows the flyer. It is below 0.9 while the flyer moves and exactly 1
        // once the flyer has arrived.
        Add<ChangeParticleRadiusOnFollow>(ring.gameObject, ("system", ring), ("follows", new[] { flyer }), ("radius", 0.2f), ("speed", 5f));
        GameObject mic = Kid("Mic", root, 0f, 1f);
        // Right after activation the mic sits at startY = 4. Over the next 3.2 s it returns to its
        // own y of 1.
        Add<MicMovement>(root, ("microphone", mic.transform), ("moveSpeed", 3f), ("startY", 4f));
        GameObject belt = Kid("Belt", root);
        // The belt moves back and forth between -2 and 2. The test checks only that it is past x =
        // 1 after 0.2 s and somewhere in [-2, 0] after 3.2 s.
        Add<LoopingMovement>(belt, ("maxX", 2f), ("minX", -2f), ("speed", 6f));
        root.SetActive(true);
        Assert.Equal(4f, mic.transform.position.y);

        box.Trigger();
        flyer.Trigger();
        World.Run(0.2f);
        // The trail plays while the flyer travels. After arrival the trail has stopped and the
        // death particles are playing.
        Assert.True(trail.isPlaying);
        Assert.True(ring.shape.radius < 0.9f);
        Assert.True(belt.transform.position.x > 1f);

        World.Run(3f);
        Assert.True(Vector3.Distance(box.transform.position, path[1].position) < 1f);
        Assert.True(Vector3.Distance(flyer.transform.position, path[1].position) < 0.5f);
        Assert.False(trail.isPlaying);
        Assert.True(death.isPlaying);
        Assert.Equal(1f, ring.shape.radius);
        Assert.InRange(mic.transform.position.y, 0.9f, 1f);
        Assert.InRange(belt.transform.position.x, -2f, 0f);
        // Running another half second must not move the box, which shows that the follower stays
        // at its end point.
        Vector3 boxAt = box.transform.position;
        World.Run(0.5f);
        Assert.Equal(boxAt, box.transform.position);
    }

    [Fact]
    public void VisualEffectsPlayFromTheirEnable()
    {
        GameObject root = Make("Root");
        // The root is mirrored with x scale -1, which matches the scale that RotateOnParentScale
        // and RotateOnScale are given to react to.
        root.transform.localScale = new Vector3(-1f, 1f, 1f);
        GameObject spinner = Kid("Spinner", root);
        Add<RotateInCoroutine>(spinner, ("rotationVelocity", new Vector3(0f, 0f, 90f)));
        GameObject wheel = Kid("Wheel", root);
        Collider2D axle = Collider(wheel);
        // The collider starts disabled. The wheel is expected to enable it while rotating and
        // disable it again once shouldRotate is cleared.
        axle.enabled = false;
        RotateOnAxis axis = Add<RotateOnAxis>(wheel, ("rotationAxis", new Vector3(0f, 0f, 1f)));
        GameObject flag = Kid("Flag", root);
        Add<RotateOnParentScale>(flag, ("parentScale", new Vector3(-1f, 1f, 1f)), ("eulerAngles", new Vector3(0f, 0f, 45f)));
        GameObject vane = Kid("Vane", root);
        Add<RotateOnScale>(vane, ("objectToListenTo", root), ("scaleToListenTo", new Vector3(-1f, 1f, 1f)), ("eulerAngles", new Vector3(0f, 0f, 30f)));
        GameObject blink = Kid("Blink", root);
        SpriteRenderer eye = Add<SpriteRenderer>(blink);
        // Three sprites without textures. They are compared only by identity.
        Sprite[] sprites = Enumerable.Range(0, 3).Select(i => Sprite.Create(null, new Rect(), Vector2.zero)).ToArray();
        // Three sprites at 0.1 s each run out well inside the later one-second run, so the blink
        // object ends up disabled.
        Add<SpriteAnimation>(blink, ("spriteRenderer", eye), ("sprites", sprites), ("timeBetweenSprites", 0.1f), ("DisablegameobjectOnComplete", true));
        GameObject heart = Kid("Heart", root);
        Add<PulseEffect>(heart, ("triggerOnEnable", true), ("loop", true), ("minPulse", Vector3.one), ("maxPulse", new Vector3(2f, 2f, 2f)), ("pulseSpeed", 10f));
        GameObject beat = Kid("Beat", root);
        // With ticks set to 1 this pulse settles after a single beat, unlike the heart, which
        // loops.
        Add<PulseEffect>(beat, ("triggerOnEnable", true), ("ticks", 1), ("minPulse", Vector3.one), ("maxPulse", new Vector3(2f, 2f, 2f)), ("pulseSpeed", 10f));
        ParticleSystem sparkle = Add<ParticleSystem>(Kid("Sparkle", root));
        Add<PlayParticlesOnEnable>(sparkle.gameObject, ("particles", sparkle));
        // The fade is seen only through an Image found in the scene. Its alpha is close to 0.5
        // shortly after start, and no Image is left once the fade ends.
        Add<StartFadeOnEnable>(Kid("Dimmer", root), ("destAlpha", 1f), ("speed", 0.5f));
        root.SetActive(true);
        // The particles play as soon as the root becomes active, before any frame has run.
        Assert.True(sparkle.isPlaying);

        World.Step();
        Assert.Same(sprites[0], eye.sprite);
        Assert.Equal(45f, flag.transform.eulerAngles.z, 3);
        Assert.Equal(30f, vane.transform.eulerAngles.z, 3);
        World.Run(0.25f);
        Assert.InRange(UnityEngine.Object.FindObjectOfType<Image>().color.a, 0.4f, 0.6f);
        // most tracks the heart's largest scale. Once most has passed 1.9, leastAfter tracks the
        // smallest scale seen after that point, starting from 9 so the first real value replaces
        // it. A value below 1.1 shows the pulse grows and then shrinks back.
        float most = 0f, leastAfter = 9f;
        for (int i = 0; i < 50; i++)
        {
            World.Step();
            most = Math.Max(most, heart.transform.localScale.x);
            leastAfter = most > 1.9f ? Math.Min(leastAfter, heart.transform.localScale.x) : leastAfter;
        }
        Assert.True(leastAfter < 1.1f);
        float settled = beat.transform.localScale.x;
        // The single-beat pulse must not change over another second.
        World.Run(1f);
        Assert.Equal(settled, beat.transform.localScale.x);
        Assert.False(blink.activeSelf);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Image>());
        // The spinner's z angle follows 90 degrees per second of game time. The wheel's angle
        // below follows 50 degrees per second.
        Assert.InRange(spinner.transform.eulerAngles.z, 90f * Time.time - 5f, 90f * Time.time + 1f);
        Assert.True(axle.enabled);
        Assert.InRange(wheel.transform.eulerAngles.z, 50f * Time.time - 2f, 50f * Time.time + 1f);

        // Clearing shouldRotate stops the wheel and turns its collider off within 0.1 s.
        axis.shouldRotate = false;
        float z = wheel.transform.eulerAngles.z;
        World.Run(0.1f);
        Assert.False(axle.enabled);
        Assert.Equal(z, wheel.transform.eulerAngles.z);
    }

    [Fact]
    public void MagicalEffectsShakeFlyFadeExpireAndRaiseAWall()
    {
        // The list is static and shared with other tests, so it is cleared before anything can
        // spawn a piece.
        Piece.At.Clear();
        GameObject piece = Make("Piece");
        Add<Piece>(piece);
        // The piece and the wall are registered as resources by name. The wall spawns 5 copies of
        // the piece through FX_SpawnDirection.
        World.RegisterResource("piece", piece);
        piece.SetActive(true);
        GameObject wall = Make("Wall");
        Add<FX_SpawnDirection>(wall, ("FX", piece), ("Number", 5));
        World.RegisterResource("wall", wall);
        wall.SetActive(true);

        GameObject root = Make("Root");
        GameObject cam = Kid("Cam", root);
        Add<FX_Camera>(cam);
        Add<FX_ShakeCamera>(Kid("Boom", root));
        // RaisingWall spawns the wall resource, which adds five pieces. The ember adds one more
        // piece at x = 7 when its 0.5 s lifetime ends.
        Add<RaisingWall>(root, ("Skill", wall));
        Light flash = Add<Light>(Kid("Flash", root));
        Add<FX_Light>(flash.gameObject);
        GameObject spark = Kid("Spark", root);
        Add<FX_LifeTime>(spark, ("LifeTime", 0.5f));
        GameObject ember = Kid("Ember", root, 7f);
        Add<FX_LifeTime>(ember, ("LifeTime", 0.5f), ("SpawnAfterDead", piece));
        GameObject bolt = Kid("Bolt", root);
        Add<Rigidbody>(bolt);
        Add<FX_Mover>(bolt, ("Speed", 2f), ("Noise", new Vector3(0f, 20f, 0f)));
        GameObject drift = Kid("Drift", root);
        Add<FX_MoverRandom>(drift);
        GameObject rock = Kid("Rock", root);
        Add<Rigidbody>(rock);
        Add<FX_AddForceForward>(rock);
        GameObject top = Kid("Top", root);
        Add<FX_Rotation>(top, ("Speed", new Vector3(0f, 0f, 1f)));
        GameObject tilt = Kid("Tilt", root);
        Add<FX_RandomRotation>(tilt, ("Rotation", new Vector3(0f, 0f, 30f)));
        GameObject puff = Kid("Puff", root);
        Add<FX_RandomScale>(puff, ("ScaleMin", 0.5f), ("ScaleMax", 0.8f));
        GameObject mark = Kid("Mark", root, 0f, 5f);
        Add<FX_Position>(mark, ("Normal", true));
        root.SetActive(true);
        // With Normal set, the mark is lifted 0.001 above where it was placed: from y = 5 to
        // 5.001.
        Assert.Equal(5.001f, mark.transform.position.y, 4);

        World.Step();
        // One frame after activation the flash intensity is 0.5.
        Assert.Equal(0.5f, flash.intensity, 4);
        float shake = 0f;
        // The largest y offset of the camera over ten frames must be more than 0.3, which shows
        // the shake.
        for (int i = 0; i < 10; i++)
        {
            World.Step();
            shake = Math.Max(shake, Math.Abs(cam.transform.position.y));
        }
        Assert.True(shake > 0.3f);

        World.Run(1.8f);
        float t = Time.time;
        Assert.True(Math.Abs(cam.transform.position.y) < 0.01f);
        Assert.True(spark == null && ember == null);
        // The five wall pieces lie at x = -2 to 2 with z = 2, followed by the ember's piece at (7,
        // 0, 0). Because the list records the order in which each Start ran, this also fixes the
        // order in which they spawned.
        Assert.Equal("(-2.0, 0.0, 2.0) (-1.0, 0.0, 2.0) (0.0, 0.0, 2.0) (1.0, 0.0, 2.0) (2.0, 0.0, 2.0) (7.0, 0.0, 0.0)", string.Join(" ", Piece.At));
        // Against elapsed time t, the bolt moves about 2t along z, the drift about t, the rock
        // about 6t, and the top turns about 50t degrees. The bolt's y noise must still leave it
        // facing close to world forward.
        Assert.InRange(bolt.transform.position.z, 2f * t - 0.3f, 2f * t);
        Assert.True(Vector3.Distance(bolt.transform.forward, Vector3.forward) < 0.02f);
        Assert.InRange(drift.transform.position.z, t - 0.1f, t);
        Assert.InRange(rock.transform.position.z, 6f * t - 0.3f, 6f * t);
        Assert.InRange(top.transform.eulerAngles.z, 50f * t - 2f, 50f * t);
        float tilted = tilt.transform.eulerAngles.z;
        // The random z rotation is within plus or minus 30 degrees. A negative angle reads as a
        // value above 330 because angles wrap.
        Assert.True(tilted > 0f && tilted < 30f || tilted > 330f);
        Assert.InRange(puff.transform.localScale.x, 0.5f, 0.8f);
    }

    [Fact]
    public void UtilitiesDrawWithoutRepeatsMeasureAndUnloadInTheBackground()
    {
        System.Random random = new System.Random(1);
        // 200 seeded draws give every value from 10 to 14 and never 15, so the upper bound is
        // exclusive.
        Assert.Equal(new long[] { 10, 11, 12, 13, 14 }, Enumerable.Range(0, 200).Select(i => RandomUtils.RandomLong(10, 15, random)).Distinct().OrderBy(n => n));
        string[] abc = { "a", "b", "c" };
        SequentialRandom<string> sequence = new SequentialRandom<string>(abc);
        List<string> picks = Enumerable.Range(0, 30).Select(i => sequence.GetNext()).ToList();
        // Each block of three picks is an order of a, b and c. No pick equals the one before it,
        // even where one block ends and the next begins.
        for (int i = 0; i < 30; i++)
        {
            Assert.Equal(abc, picks.Skip(i / 3 * 3).Take(3).OrderBy(s => s));
            Assert.True(i == 0 || picks[i] != picks[i - 1]);
        }
        // Squared distance between the points is 3² + 4² + 0² = 25.
        Assert.Equal(25f, DistanceUtils.GetDistance2(new Vector3(1f, 2f, 3f), new Vector3(4f, 6f, 3f)));
        Assert.Contains("Utils.AudioManager", Reflect.AllTypeStringsFrom<IInitializer>());
        Assert.DoesNotContain(typeof(InventoryItem), Reflect.AllTypesFrom<MonoBehaviour>());

        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so that unloads can be counted. The finally block restores
        // the original writer.
        Console.SetOut(log);
        try
        {
            GameObject alpha = Make("Alpha");
            Add<SetTargetFPS>(alpha, ("targetFrameRate", 30));
            BackgroundAssetUnloader unloader = Add<BackgroundAssetUnloader>(alpha, ("interval", 1f));
            alpha.SetActive(true);
            Assert.Equal(30, Application.targetFrameRate);
            // With a 1 s interval there is no unload by 0.9 s and there are exactly two by 2.1 s.
            // Disabling the unloader stops any more from happening.
            World.Run(0.9f);
            Assert.DoesNotContain("Unloading", log.ToString());
            World.Run(1.2f);
            Assert.Equal(2, log.ToString().Split("Unloading").Length - 1);
            unloader.enabled = false;
            World.Run(2f);
            Assert.Equal(2, log.ToString().Split("Unloading").Length - 1);
        }
        finally
        {
            Console.SetOut(console);
        }
    }

    [Fact]
    public void TypeNamesKeepTheInterfaceCheck()
    {
        OnlyTheInterface type = new OnlyTheInterface();
        // The true flag keeps the interface check. Names must match AllTypesFrom called with the
        // same arguments, and AudioManager must be among them.
        List<string> names = Reflect.AllTypeStringsFrom(type, true).ToList();
        Assert.Contains("Utils.AudioManager", names);
        Assert.Equal(Reflect.AllTypesFrom(type, true).Select(t => t.FullName), names);
    }
}
