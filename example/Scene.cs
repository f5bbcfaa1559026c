// The host's scene building, as Unity loads a scene: an object is made inactive, gets its
// components and their serialized fields, and is activated afterwards, so Awake sees the fields.
// The example builds the game with it, and the tests build their scenes with it.
using System;
using Spine.Unity;
using UnityEngine;
using Utils;

public static class Scene
{
    /// <summary>An inactive object; SetActive(true) it once its components are set.</summary>
    public static GameObject Make(string name, GameObject parent = null, float x = 0f, float y = 0f)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        if (parent != null)
        {
            gameObject.transform.parent = parent.transform;
        }
        gameObject.transform.localPosition = new Vector3(x, y, 0f);
        return gameObject;
    }

    /// <summary>Adds a component and sets its serialized fields by name.</summary>
    public static T Add<T>(GameObject gameObject, params (string name, object value)[] fields) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        foreach ((string name, object value) in fields)
        {
            World.SetField(component, name, value);
        }
        return component;
    }

    /// <summary>The active main camera: orthographic, looking at the origin.</summary>
    public static Camera MainCamera()
    {
        GameObject gameObject = Make("Main Camera", null, 0f, 0f);
        gameObject.tag = "MainCamera";
        gameObject.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = Add<Camera>(gameObject);
        gameObject.SetActive(true);
        return camera;
    }

    public static BoxCollider2D Collider(GameObject gameObject, float width = 1f, float height = 1f)
    {
        return Add<BoxCollider2D>(gameObject, ("size", new Vector2(width, height)));
    }

    public static AudioAsset Sound(string name, float seconds, bool music = false)
    {
        AudioAsset asset = ScriptableObject.CreateInstance<AudioAsset>();
        asset.name = name;
        World.SetField(asset, "clip", AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false));
        World.SetField(asset, "isMusic", music);
        return asset;
    }

    /// <summary>A skeleton with the named animations, each lasting the given seconds.</summary>
    public static SkeletonAnimation Skeleton(GameObject gameObject, params (string name, float duration)[] animations)
    {
        SkeletonAnimation skeleton = Add<SkeletonAnimation>(gameObject);
        foreach ((string name, float duration) in animations)
        {
            skeleton.AnimationState.AddAnimation(name, duration);
        }
        return skeleton;
    }

    /// <summary>A touch pressed on the object's position and released a frame later.</summary>
    public static void Tap(GameObject gameObject)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        World.BeginTouch(new Vector2(screen.x, screen.y));
        World.Step();
        World.EndTouch();
        World.Step();
        World.Step();
    }
}
