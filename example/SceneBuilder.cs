/*
 * Does a scene file's part: makes the objects of a scene in code, wires the scripts' inspector
 * fields and records which method each button's onClick calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class SceneBuilder
{
    /// <summary>What a tap on each name clicks in the loaded scene.</summary>
    public static readonly Dictionary<string, (GameObject target, Action click)> Buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>The names of the bet positions on the table.</summary>
    public static readonly HashSet<string> Table = new HashSet<string>();
    /// <summary>Each slider of the loaded scene and the handler its onValueChanged calls.</summary>
    public static readonly Dictionary<string, (Slider slider, Action changed)> Sliders = new Dictionary<string, (Slider, Action)>();
    /// <summary>What a press and a release on each button with those triggers call.</summary>
    public static readonly Dictionary<GameObject, (Action press, Action release)> Triggers = new Dictionary<GameObject, (Action, Action)>();
    /// <summary>The overlays of the loaded scene, bottom to top: the top one shown takes the taps, and passes on only those inside the objects listed with it.</summary>
    public static readonly List<(GameObject overlay, GameObject[] inside)> Overlays = new List<(GameObject, GameObject[])>();

    private readonly Dictionary<string, object> shared = new Dictionary<string, object>();
    private readonly GameObject sounds;

    public SceneBuilder()
    {
        Buttons.Clear();
        Table.Clear();
        Sliders.Clear();
        Triggers.Clear();
        Overlays.Clear();
        var camera = Share("mainCamera", Make("Main Camera"));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        sounds = Share("sounds", Make("sounds"));
        Share("soundsGroup", sounds);
        Share("objSounds", sounds);
    }

    public GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public GameObject Text(string name, GameObject parent, string text)
    {
        var go = Make(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    /// <summary>Lets every field of that name in this scene point at the object.</summary>
    public T Share<T>(string name, T value)
    {
        shared[name] = value;
        return value;
    }

    /// <summary>The object shared under the name, made under the parent when it does not exist yet.</summary>
    public GameObject Shared(string name, GameObject parent)
    {
        if (shared.TryGetValue(name, out var found)) return (GameObject)found;
        return Share(name, Make(name, parent));
    }

    public T Script<T>(GameObject go, Action<T> setup = null) where T : MonoBehaviour
    {
        var script = go.AddComponent<T>();
        setup?.Invoke(script);
        return script;
    }

    /// <summary>A button with the script whose method its onClick calls.</summary>
    public T Button<T>(string tapName, GameObject go, Action<T> click, Action<T> setup = null) where T : MonoBehaviour
    {
        var script = Script(go, setup);
        Click(tapName, go, () => click(script));
        return script;
    }

    public void Click(string tapName, GameObject go, Action click)
    {
        go.AddComponent<Button>();
        Buttons[tapName] = (go, click);
    }

    /// <summary>Wires every object of the scene that is not wired yet.</summary>
    public void WireAll()
    {
        foreach (var go in Engine.Objects.ToArray()) Wire(go);
    }

    public void Slider(string name, Slider slider, Action changed) => Sliders[name] = (slider, changed);

    public void Trigger(GameObject go, Action press, Action release) => Triggers[go] = (press, release);

    public void Overlay(GameObject overlay, params GameObject[] inside) => Overlays.Add((overlay, inside));

    /// <summary>
    /// Fills every inspector field of the object's scripts that the scene left empty: an object
    /// field takes the scene's shared object of that name, made under this object when none exists
    /// yet, or an object of its own when the name is listed as local; sound objects go under the
    /// sounds group with an AudioSource; atlases and sprites are made too.
    /// </summary>
    public void Wire(GameObject go, params string[] local)
    {
        foreach (var script in go.GetComponents<MonoBehaviour>())
            foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (field.GetValue(script) == null || field.GetValue(script) is UnityEngine.Object o && o == null)
                    field.SetValue(script, Value(field.FieldType, field.Name, go, local.Contains(field.Name)));
    }

    private object Value(Type type, string name, GameObject owner, bool local)
    {
        if (type == typeof(GameObject))
        {
            if (name.StartsWith("sound") || name.StartsWith("objSound") || name.StartsWith("objMusic"))
            {
                var sound = local ? Make(name, sounds) : Shared(name, sounds);
                sound.GetComponent<AudioSource>();
                return sound;
            }
            return local ? Make(name, owner) : Shared(name, owner);
        }
        if (type == typeof(GameObject[]))
        {
            if (!local && shared.TryGetValue(name, out var array)) return array;
            var items = Enumerable.Range(0, 3).Select(i => Make(name + i, owner)).ToArray();
            return local ? items : Share(name, items);
        }
        if (type == typeof(SpriteAtlas))
            return shared.TryGetValue(name, out var atlas) ? atlas : Share(name, new SpriteAtlas { name = name });
        if (type == typeof(Sprite[])) return Enumerable.Range(0, 4).Select(i => new Sprite { name = name + i }).ToArray();
        return null;
    }
}
