// Scene-building helpers for the host: objects are made inactive, wired, then activated, as
// Unity wires a scene's fields before Awake. Art is a blank placeholder: a named Sprite.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Make
{
    // An inactive object, placed at a local position under parent.
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, string layer = null)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
            g.SetActive(true);
        }
        g.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null)
            g.tag = tag;
        if (layer != null)
            g.layer = LayerMask.NameToLayer(layer);
        return g;
    }

    public static T Add<T>(GameObject g, Action<T> wire = null) where T : Component
    {
        T c = g.AddComponent<T>();
        wire?.Invoke(c);
        return c;
    }

    public static Sprite Sprite(string name) => new Sprite(name);

    public static Sprite[] Sprites(string name, int count)
    {
        Sprite[] s = new Sprite[count];
        for (int i = 0; i < count; i++)
            s[i] = new Sprite(name + i);
        return s;
    }

    public static Text Text(string name, Transform parent, string text = "", float x = 0, float y = 0)
    {
        Text t = Obj(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, float x = 0, float y = 0)
    {
        Image i = Obj(name, parent, x, y).AddComponent<Image>();
        i.sprite = Sprite(name);
        return i;
    }

    public static Button Button(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject g = Obj(name, parent, x, y);
        g.AddComponent<Image>().sprite = Sprite(name);
        return g.AddComponent<Button>();
    }

    // A world object with a sprite and, when size is given, a box collider.
    public static GameObject Sprite2D(string name, Transform parent, float x, float y, float w = 0, float h = 0, bool trigger = false, string tag = null, string layer = null)
    {
        GameObject g = Obj(name, parent, x, y, tag, layer);
        g.AddComponent<SpriteRenderer>().sprite = Sprite(name);
        if (w > 0)
        {
            BoxCollider2D b = g.AddComponent<BoxCollider2D>();
            b.size = new Vector2(w, h);
            b.isTrigger = trigger;
        }
        return g;
    }

    // The UI root: a canvas centred on the screen, in screen pixels.
    public static GameObject Canvas(string name = "Canvas")
    {
        GameObject g = Obj(name, null, UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        g.AddComponent<Canvas>();
        return g;
    }

    public static GameObject Prefab(GameObject g)
    {
        Engine.MarkPrefab(g);
        g.SetActive(true);
        return g;
    }
}
