/*
 * Small factories that build scene objects from code instead of from saved scenes. Each one
 * creates a GameObject through Make, which places it at a local x, y under an optional parent, and
 * then adds one component. Image and Sprite load their sprite from Resources, using the object's
 * name when no path is given.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Kit
{
    /// <summary>
    /// A canvas scaled by 10/768 maps 768 canvas units onto 10 world units, so the layout numbers
    /// in the level builders are canvas units.
    /// </summary>
    public const float CanvasScale = 10f / 768f;

    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        // Position is set after parenting, so x and y are local to the parent, or world
        // coordinates when there is no parent; z is always 0.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static void Camera()
    {
        var camera = Make("Main Camera");
        // At z = -10 the camera sits in front of the z = 0 plane that Make places every object on.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
    }

    public static Transform Canvas(string name, Transform parent = null)
    {
        var canvas = Make(name, parent);
        canvas.AddComponent<RectTransform>();
        canvas.transform.localScale = Vector3.one * CanvasScale;
        return canvas.transform;
    }

    public static Image Image(string name, Transform parent, float x = 0, float y = 0, string sprite = null)
    {
        var go = Make(name, parent, x, y);
        go.AddComponent<RectTransform>();
        var image = go.AddComponent<Image>();
        // Without a sprite argument the object's name is used as the Resources path; a path that
        // does not exist leaves the sprite null.
        image.sprite = Resources.Load<Sprite>(sprite ?? name);
        return image;
    }

    public static Text Text(string name, Transform parent, float x = 0, float y = 0, string text = "")
    {
        var go = Make(name, parent, x, y);
        go.AddComponent<RectTransform>();
        var label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static SpriteRenderer Sprite(string name, Transform parent, float x = 0, float y = 0, string sprite = null)
    {
        var renderer = Make(name, parent, x, y).AddComponent<SpriteRenderer>();
        renderer.sprite = Resources.Load<Sprite>(sprite ?? name);
        return renderer;
    }

    public static BoxCollider2D Zone(string name, Transform parent, float x, float y, float width = 1, float height = 1)
    {
        var zone = Make(name, parent, x, y).AddComponent<BoxCollider2D>();
        // A trigger reports overlaps without pushing bodies apart; the size defaults to a 1 × 1
        // world-unit box.
        zone.isTrigger = true;
        zone.size = new Vector2(width, height);
        return zone;
    }

    public static AudioClip Clip(string path)
    {
        return Resources.Load<AudioClip>(path);
    }
}
