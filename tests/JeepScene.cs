using System;
using System.Reflection;
using UnityEngine;

// A jeep level as its scene holds it: the jeep (Rigidbody, body collider, four WheelColliders below
// it, CanControlScript, the Buttons group Acc/Reverse/Brake/Pause) and, beside it, the level's
// ArmyPickingScriptN; every other object a script names is a plain object of its own, far away.
public abstract class JeepScene : Scene, IDisposable
{
    protected GameObject jeep;
    protected CanControlScript car;
    protected WheelCollider[] wheels = new WheelCollider[4];
    protected GUITexture[] buttons = new GUITexture[4];
    protected MonoBehaviour level;
    protected GUISkin ui;
    int placed;

    protected JeepScene()
    {
        CanControlScript.GameOver = CanControlScript.LevelCompleted = false;
        EngineHost.SetLevels("menu", "Level1", "Level2", "Level3");
        EngineHost.SetLoadedLevel("Level2");
    }

    // Every job here runs clean: no script throws in a frame.
    public void Dispose() { Xunit.Assert.Empty(EngineHost.Errors); }

    protected void Jeep()
    {
        jeep = Make("Jeep", typeof(Rigidbody), typeof(BoxCollider), typeof(AudioSource), typeof(CanControlScript));
        jeep.rigidbody.useGravity = false;
        ((BoxCollider)jeep.collider).size = new Vector3(2, 1, 4);
        car = jeep.GetComponent<CanControlScript>();
        for (int i = 0; i < 4; i++)
        {
            wheels[i] = Child(jeep, "Wheel", typeof(WheelCollider)).GetComponent<WheelCollider>();
            wheels[i].transform.localPosition = new Vector3(i % 2 * 2 - 1, -1.1f, i < 2 ? 1.5f : -1.5f);
        }
        car.FL = wheels[0]; car.FR = wheels[1]; car.RL = wheels[2]; car.RR = wheels[3];
        car.Buttons = Make("Buttons");
        string[] names = { "Acc", "Reverse", "Brake", "Pause" };
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = Child(car.Buttons, names[i], typeof(GUITexture)).GetComponent<GUITexture>();
            buttons[i].pixelInset = new Rect(700 + 140 * i, 50, 100, 100);
        }
        Fill(car);
    }

    protected void Level(Type script)
    {
        Jeep();
        level = (MonoBehaviour)jeep.AddComponent(script);
        script.GetField("CanControls").SetValue(level, car);
        script.GetField("ArmyJeep").SetValue(level, jeep);
        Fill(level);
        ui = F<GUISkin>("ArmyPickingSkin");
    }

    // Every unset object field of the script gets an object of its own: cameras tagged MainCamera,
    // soldiers with their animation.
    protected void Fill(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.GetValue(script) != null) continue;
            Type t = f.FieldType;
            if (t == typeof(GameObject) || t == typeof(Transform) || t.IsSubclassOf(typeof(MonoBehaviour)))
            {
                GameObject go = Make(f.Name, typeof(AudioSource));
                go.transform.position = new Vector3(1000 * ++placed, 0, 5000);
                if (f.Name.Contains("Camera")) { go.AddComponent<Camera>(); go.tag = "MainCamera"; }
                else if (f.Name.StartsWith("ArmyMan")) go.AddComponent<Animation>();
                f.SetValue(script, t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : go.AddComponent(t));
            }
            else if (t == typeof(GUISkin)) f.SetValue(script, Skin(62));
            else if (t == typeof(AudioClip)) f.SetValue(script, Clip(f.Name));
            else if (typeof(Texture).IsAssignableFrom(t)) f.SetValue(script, Tex(f.Name));
        }
    }

    protected T F<T>(string field) { return (T)level.GetType().GetField(field).GetValue(level); }
    protected GameObject G(string field) { return F<GameObject>(field); }

    // Mouse button 0 held (or not) on the middle of a jeep button: 0 Acc, 1 Reverse, 2 Brake, 3 Pause.
    protected void Hold(int button, bool down = true) { EngineHost.SetMouse(750 + 140 * button, 100, down); }

    protected static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(x, y), phase = phase }; }

    // Skips the intro with Escape and turns the ignition key; the controls come on a second later.
    protected void Ignite(int key = 20)
    {
        Step();
        EngineHost.Press("escape");
        ClickOn(ui.customStyles[key]);
        Seconds(1);
    }
}
