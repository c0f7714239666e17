/*
 * Builds UI objects in code. Obj makes a named GameObject under an optional parent at a local
 * position, and Canvas, Text, Image and Button each start from it and then add their components.
 * Image takes its sprite from a per-name cache, so one name always gives the same Sprite object.
 * Click and Button attach callbacks. Set writes a field by reflection, private ones included,
 * searching each class up the chain.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects in code, the way a Unity scene or prefab file would hold them.
/// </summary>
public static class Ui
{
    /// <summary>
    /// Shared by every caller for the life of the program and never cleared, so the first Sprite
    /// made for a name is returned from then on.
    /// </summary>
    static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    /// <summary>A blank placeholder sprite, one per name.</summary>
    public static Sprite Sprite(string name)
    {
        if (!sprites.TryGetValue(name, out Sprite sprite))
        {
            sprite = new Sprite(name, 400, 400);
            sprites[name] = sprite;
        }
        return sprite;
    }

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // Passing false keeps the local coordinates as they are, so the x and y set next are
            // always relative to the parent, not to the world.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>A screen-space canvas: its centre is the middle of the screen.</summary>
    public static GameObject Canvas(string name, string tag = null)
    {
        // Screen.width and Screen.height are ints, so the halves round down: a 1081-pixel-wide
        // screen puts the centre at x 540.
        GameObject go = Obj(name, null, Screen.width / 2, Screen.height / 2);
        ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        if (tag != null)
        {
            go.tag = tag;
        }
        return go;
    }

    public static Text Text(string name, Transform parent, string text, float x = 0, float y = 0, bool active = true)
    {
        Text t = Obj(name, parent, x, y, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, string sprite = null, float x = 0, float y = 0, bool active = true)
    {
        Image image = Obj(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = sprite == null ? null : Sprite(sprite);
        return image;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = Obj(name, parent, x, y, active);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>An EventTrigger whose click entry runs the action.</summary>
    public static EventTrigger Click(GameObject go, UnityAction action)
    {
        EventTrigger trigger = go.AddComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerClick;
        // The pointer event data is dropped. Action is not checked for null here, so a null action
        // fails only when a click arrives.
        entry.callback.AddListener(data => action());
        trigger.triggers.Add(entry);
        return trigger;
    }

    /// <summary>Sets a field by name, private [SerializeField] ones too, as the scene file would.</summary>
    public static void Set(object target, string field, object value)
    {
        // GetField with NonPublic does not return private fields declared in base classes, so each
        // class up the chain is searched; the most derived match wins.
        for (System.Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.SetValue(target, value);
                return;
            }
        }
        // Reached only when no class in the chain declares the field. A value of the wrong type
        // instead makes SetValue throw ArgumentException.
        throw new System.MissingFieldException(target.GetType().Name, field);
    }
}
