// The start: plays the host's part for the menu scene. It builds the scene as Unity would load it,
// runs frames, and reads commands: "click X Y" (screen pixels from the top left), "key NAME" (one
// press), "wait N" (frames), "quit". After each it prints what the GUI drew and the events.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static void BuildMenu()
    {
        // The object stays inactive while its components and references are set up, so
        // MenuManager's Awake and OnEnable run only at SetActive(true), after every field is
        // filled.
        var menu = new GameObject("MenuManager");
        menu.SetActive(false);
        var manager = menu.AddComponent<MenuManager>();
        manager.music = menu.AddComponent<AudioSource>();
        manager.guiSkin = new GUISkin { name = "MenuSkin" };
        // Forty styles named "style 0" to "style 39", so any customStyles index from 0 to 39 finds
        // an entry.
        manager.guiSkin.customStyles = Enumerable.Range(0, 40).Select(i => new GUIStyle { name = "style " + i }).ToArray();
        manager.play = new GUIStyle { name = "play" };
        manager.p = Blank("placeholder");
        manager.BG = Blank("BG");
        manager.Title = Blank("Title");
        manager.settings = Blank("settings");
        manager.texQuit = Blank("quit");
        manager.levelDialogue = Blank("levels");
        manager.locked = Blank("locked");
        manager.Button_Clicked = (AudioClip)Resources.Load("Sounds/Click", typeof(AudioClip));
        manager.background_menus = new GameObject("background_menus");
        manager.Apache_Sol_Smoke = new GameObject("Apache_Sol_Smoke");
        menu.SetActive(true);
    }

    static Texture Blank(string name) { return new Texture2D(1, 1) { name = name }; }

    static void Print()
    {
        foreach (GUIDrawn d in EngineHost.Drawn) Console.WriteLine("  " + d);
        foreach (string e in EngineHost.TakeEvents()) Console.WriteLine("* " + e);
    }

    static void Main()
    {
        EngineHost.SetScreen(1280, 800);
        // The menu is listed first, followed by eight levels.
        EngineHost.SetLevels("menu", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8");
        EngineHost.SetLoadedLevel("menu");
        // When the host loads "menu", the menu is rebuilt; other levels get no objects from this
        // builder.
        EngineHost.SceneBuilder = level => { if (level == "menu") BuildMenu(); };
        // The starting scene is built here directly, then 120 frames run before the first prompt.
        BuildMenu();
        EngineHost.Step(120);
        Console.WriteLine("menu (1280x800). Commands: click X Y | key NAME | wait N | quit");
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the empty words that repeated spaces would leave.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            if (w[0] == "quit") break;
            // Coordinates must parse as numbers; float.Parse throws on other text.
            if (w[0] == "click" && w.Length == 3) EngineHost.Click(float.Parse(w[1]), float.Parse(w[2]));
            else if (w[0] == "key" && w.Length == 2) EngineHost.Press(w[1].ToLowerInvariant());
            else if (w[0] == "wait" && w.Length == 2) EngineHost.Step(int.Parse(w[1]));
            else
            {
                // An unknown or malformed command skips the extra frame and the status print.
                Console.WriteLine("? click X Y | key NAME | wait N | quit");
                continue;
            }
            // One more frame runs after each accepted command, so "wait 5" runs six frames in all.
            EngineHost.Step();
            // GetString gives an empty string for a key that was never set.
            Console.WriteLine("> " + Application.loadedLevelName + ", MusicOn " + PlayerPrefs.GetString("MusicOn") + ", SoundOn " + PlayerPrefs.GetString("SoundOn"));
            Print();
        }
    }
}
