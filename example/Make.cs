// The host's part: a small helper that makes an object at a path with its components, as Unity's
// editor would have saved it in a scene or prefab, and blank placeholder assets.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class Make
{
    /// <summary>
    /// The object at a path of names under a parent (the scene's roots when null), made with its
    /// missing parents; UI objects get a RectTransform.
    /// </summary>
    public static GameObject At(Transform under, string path, params Type[] components)
    {
        foreach (string part in path.Split('/'))
        {
            Transform found = under == null
                ? Engine.Roots.Select(r => r.transform).FirstOrDefault(t => t.name == part)
                : under.Find(part);
            if (found == null)
            {
                bool rect = under is RectTransform || components.Any(t => t.Namespace == "UnityEngine.UI" || t.Namespace == "TMPro" || t == typeof(Canvas));
                GameObject made = rect ? new GameObject(part, typeof(RectTransform)) : new GameObject(part);
                if (under != null) made.transform.SetParent(under, false);
                found = made.transform;
            }
            under = found;
        }
        GameObject go = under.gameObject;
        foreach (Type type in components)
        {
            if (go.GetComponent(type.Name) == null) go.AddComponent(type);
        }
        return go;
    }

    public static GameObject At(string path, params Type[] components) { return At(null, path, components); }

    public static T Add<T>(Transform under, string path) where T : Component { return At(under, path, typeof(T)).GetComponent<T>(); }

    public static T Add<T>(string path) where T : Component { return Add<T>(null, path); }

    public static TextMeshProUGUI Text(Transform under, string path, string text, float alpha = 1)
    {
        TextMeshProUGUI tmp = Add<TextMeshProUGUI>(under, path);
        tmp.text = text;
        tmp.color = new Color(1, 1, 1, alpha);
        return tmp;
    }

    public static Image Image(Transform under, string path, Sprite sprite, float alpha = 1)
    {
        Image image = Add<Image>(under, path);
        image.sprite = sprite;
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    /// <summary>A button with an image and a label child, as the editor makes one.</summary>
    public static Button Button(Transform under, string path, string label)
    {
        Button button = At(under, path, typeof(Image), typeof(Button)).GetComponent<Button>();
        Text(button.transform, "Label", label);
        return button;
    }

    public static Transform Anchor(Transform under, string path, float x, float y)
    {
        Transform anchor = At(under, path).transform;
        anchor.localPosition = new Vector3(x, y, 0);
        return anchor;
    }

    /// <summary>A blank placeholder sprite: it is only its name.</summary>
    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static Texture Texture(string name)
    {
        return new Texture2D(1, 1) { name = name };
    }

    /// <summary>A silent clip of that length.</summary>
    public static AudioClip Clip(string name, float seconds = 1)
    {
        return new AudioClip(name, seconds);
    }
}
