// The host's part: runs frames on typed commands (click, hover, leave, key, wait, show), as Unity's
// player would on a user's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Turns typed lines into input on the running scene, one command per call to Run: the first word
/// picks the action and the rest of the line is one argument, usually an object path. Pointer
/// commands share the static `hovered` field, so entering one object first sends exit events to the
/// one entered before it. Find resolves a slash path from a scene root, and falls back to a
/// depth-first search of active objects by the path's first name. Every command except `wait` and
/// `show` ends with exactly one Engine.Frame call. `show` returns an indented text dump of active
/// objects and what they display.
/// </summary>
public static class Commands
{
    /// <summary>Seconds a frame lasts.</summary>
    public const float FrameTime = 1f / 30;

    /// <summary>Runs one typed command; returns what `show` prints, else "".</summary>
    public static string Run(string line)
    {
        // At most two pieces are taken, so everything after the first word, spaces included, stays
        // one argument: "click Canvas/Play Button" gives "click" and "Canvas/Play Button".
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # return at once, without a frame.
        if (words.Length == 0 || words[0].StartsWith("#")) return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";

        switch (words[0])
        {
            case "click":
            {
                GameObject go = Find(arg);
                // A click enters the object first, so its enter handlers run and any object
                // entered before is left, just as the pointer would pass over it before pressing.
                Enter(go);
                Button button = go.GetComponent<Button>();
                // A button or toggle that is not interactable is skipped silently, but the frame
                // below still runs. A toggle is only ever set on, never off.
                if (button != null && button.interactable) button.onClick.Invoke();
                Toggle toggle = go.GetComponent<Toggle>();
                if (toggle != null && toggle.interactable) toggle.isOn = true;
                break;
            }
            case "hover":
                Enter(Find(arg));
                break;
            case "leave":
                Leave(Find(arg));
                break;
            case "key":
                // Key names parse case-insensitively into KeyCode values, so "key leftcontrol u"
                // passes LeftControl and U in one call. An unknown name throws from Enum.Parse.
                Engine.PressKeys(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
                break;
            case "wait":
                // Wait runs its own frames, so this returns before the single frame below. The
                // invariant culture makes "0.5" parse the same on any locale.
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return "";
            case "show":
                // An empty argument dumps the whole scene. Returning here means printing never
                // advances time.
                return Show(arg == "" ? null : Find(arg));
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        // Reached by click, hover, leave and key, so scripts reacting to that input get one frame
        // to run.
        Engine.Frame(FrameTime);
        return "";
    }

    public static void Wait(float seconds)
    {
        // Stopping half a frame short rounds to the nearest frame count and absorbs float drift:
        // wait 1 runs 30 frames, because t stops at 30/30, and wait 0.1 runs 3 frames. Zero or a
        // negative value runs none.
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Engine.Frame(FrameTime);
    }

    /// <summary>The object under the pointer: it is left when the pointer enters another.</summary>
    static GameObject hovered;

    static void Enter(GameObject go)
    {
        // Entering the same object again sends no exit first, but its enter handlers run again.
        if (hovered != null && hovered != go) Leave(hovered);
        hovered = go;
        // Only handlers on the object itself are called, not those on its parents or children.
        foreach (IPointerEnterHandler handler in go.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(new PointerEventData());
    }

    static void Leave(GameObject go)
    {
        // Leaving an object other than the hovered one still calls its exit handlers and keeps
        // `hovered` as it is.
        if (go == hovered) hovered = null;
        foreach (IPointerExitHandler handler in go.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(new PointerEventData());
    }

    /// <summary>A path from the root (inactive objects included), else from the first active object of its first name.</summary>
    public static GameObject Find(string path)
    {
        // A leading slash is optional: "/Canvas/Menu/Play" and "Canvas/Menu/Play" both give root
        // "Canvas" and rest "Menu/Play".
        string[] parts = path.TrimStart('/').Split('/', 2);
        GameObject root = Engine.Roots.FirstOrDefault(r => r.name == parts[0]);
        // Transform.Find on the rest of the path also reaches inactive children, so hidden panels
        // can still be addressed by their full path.
        Transform found = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
        if (found == null)
        {
            // When no root matches, or the rest is not under it, the first name is searched depth
            // first through active objects, in root order, and the rest is resolved under that
            // hit. So "PlayButton" alone finds the first active object with that name.
            found = Engine.Roots.Select(r => Search(r.transform, parts[0])).FirstOrDefault(t => t != null);
            if (found != null && parts.Length > 1) found = found.Find(parts[1]);
        }
        // A path that resolves to nothing throws instead of returning null.
        if (found == null) throw new ArgumentException("no object at " + path);
        return found.gameObject;
    }

    static Transform Search(Transform t, string name)
    {
        // An inactive object hides its whole subtree from the search, even objects whose name
        // matches.
        if (!t.gameObject.activeInHierarchy) return null;
        if (t.name == name) return t;
        foreach (Transform child in t)
        {
            Transform found = Search(child, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The active objects under the object (the whole scene when null) with what they show.</summary>
    public static string Show(GameObject go)
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject root in go == null ? Engine.Roots.ToArray() : new[] { go }) Show(root, 0, text);
        return text.ToString();
    }

    static void Show(GameObject go, int depth, StringBuilder text)
    {
        // Inactive objects and all their descendants are left out of the dump.
        if (!go.activeInHierarchy) return;
        List<string> parts = new List<string> { go.name };
        Vector3 p = go.transform.position;
        // This is the world position, shown only when x or y is nonzero, with up to two decimals:
        // a hero at (-3, 0, 0) prints pos=(-3,0). z is ignored.
        if (p.x != 0 || p.y != 0) parts.Add($"pos=({p.x:0.##},{p.y:0.##})");
        Vector3 s = go.transform.localScale;
        // Local scale is shown only when x or y differs from 1.
        if (s.x != 1 || s.y != 1) parts.Add($"scale=({s.x:0.###},{s.y:0.###})");
        // Components are checked in their order on the object, so one object can add several
        // entries, for example image= followed by button.
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                // Newlines are escaped so each object stays on one output line.
                case TextMeshProUGUI tmp: parts.Add($"text=\"{tmp.text.Replace("\n", "\\n")}\" a={tmp.color.a:0.##}"); break;
                case Image image:
                    parts.Add($"image={image.sprite?.name ?? "none"} a={image.color.a:0.##}");
                    int stencil = image.materialForRendering.GetInt("_StencilComp");
                    // Only a nonzero stencil comparison is printed, by its CompareFunction name.
                    // Zero (Disabled) is skipped.
                    if (stencil != 0) parts.Add("stencil=" + (CompareFunction)stencil);
                    break;
                case RawImage raw: parts.Add($"uv={raw.uvRect}"); break;
                case SpriteRenderer sr: parts.Add($"sprite={sr.sprite?.name ?? "none"} a={sr.color.a:0.##}{(sr.enabled ? "" : " hidden")}"); break;
                case MeshRenderer mr: parts.Add($"texture={mr.material.mainTexture?.name ?? "none"} a={mr.material.color.a:0.##}"); break;
                case Toggle toggle: parts.Add($"toggle={(toggle.isOn ? "on" : "off")}{(toggle.interactable ? "" : " locked")}"); break;
                case Button button: parts.Add(button.interactable ? "button" : "button locked"); break;
                case Slider slider: parts.Add($"slider={slider.value:0.##}"); break;
                case AudioSource audio: parts.Add($"clip={audio.clip?.name ?? "none"} volume={audio.volume:0.##}{(audio.isPlaying ? " playing" : "")}"); break;
                case Cinemachine.CinemachineVirtualCamera cam: parts.Add($"zoom={cam.m_Lens.OrthographicSize:0.##}"); break;
                case TooltipTrigger tip: parts.Add($"tip=\"{tip.Header}|{tip.Content}\""); break;
                case HorizontalLayoutGroup layout: parts.Add($"padding.left={layout.padding.left}"); break;
                // Lists every painted cell with the name of the sprite the tilemap reports for it.
                case Tilemap map: parts.Add("cells=" + string.Join(" ", map.paintedCells.Select(cell => $"({cell.x},{cell.y})={map.GetSprite(cell)?.name}"))); break;
            }
        }
        // Two spaces of indent per depth level, with the parts separated by single spaces.
        text.Append(' ', depth * 2).AppendLine(string.Join(" ", parts));
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1, text);
    }
}
