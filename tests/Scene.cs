using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Builds the objects a job needs, as its scene would hold them. Each test class derives from it,
// so every test starts from the engine stand-in's reset. As in a loaded scene, the objects wake
// (Awake, OnEnable) only once all of them are built and wired: at the first Step.
public abstract class Scene
{
    static readonly List<GameObject> waiting = new List<GameObject>();

    protected Scene()
    {
        EngineHost.Reset();
        waiting.Clear();
    }

    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        waiting.Add(go);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    // An object the scene holds inactive: it stays so at the first Step.
    protected static GameObject Hidden(GameObject go)
    {
        waiting.Remove(go);
        return go;
    }

    protected static void Step(int frames = 1)
    {
        foreach (GameObject go in waiting) go.SetActive(true);
        waiting.Clear();
        EngineHost.Step(frames);
    }

    protected static void Seconds(float t)
    {
        Step(0);
        EngineHost.Seconds(t);
    }

    // A prefab the scene's scripts copy with Instantiate.
    protected static GameObject Prefab(string name, params Type[] components)
    {
        return EngineHost.Prefab(Hidden(Make(name, components)));
    }

    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.parent = parent.transform;
        return go;
    }

    protected static GUISkin Skin(int styles)
    {
        var skin = new GUISkin();
        skin.customStyles = Enumerable.Range(0, styles).Select(i => new GUIStyle { name = "style" + i }).ToArray();
        return skin;
    }

    protected static Texture2D Tex(string name) { return new Texture2D(1, 1) { name = name }; }
    protected static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    // The last OnGUI pass's item drawn with that style.
    protected static GUIDrawn Drawn(GUIStyle style) { return EngineHost.Drawn.LastOrDefault(d => d.style == style); }

    // Clicks the middle of what was last drawn with that style.
    protected static void ClickOn(GUIStyle style)
    {
        Rect r = Drawn(style).rect;
        EngineHost.Click(r.x + r.width / 2, r.y + r.height / 2);
    }
}
