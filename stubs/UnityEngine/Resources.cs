// Stand-in for UnityEngine.Resources (Unity engine): prefabs registered by the host; blank placeholder sprites, textures and clips named after their path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Sprites, textures and audio clips never come back null here, because any path gives a cached
    /// blank placeholder, whereas Unity returns null when no asset exists at that path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> s_placeholders = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            Type type = typeof(T);
            if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(AudioClip))
            {
                Object placeholder;
                if (!s_placeholders.TryGetValue((type, path), out placeholder))
                {
                    placeholder = Placeholder(type, path);
                    s_placeholders[(type, path)] = placeholder;
                }
                return (T)placeholder;
            }
            GameObject prefab = EngineHost.LoadPrefab(path);
            if (prefab == null)
                return null;
            if (type == typeof(GameObject) || type == typeof(Object))
                return (T)(Object)prefab;
            return prefab.GetComponent<T>();
        }

        static Object Placeholder(Type type, string path)
        {
            Object placeholder;
            if (type == typeof(AudioClip))
                return new AudioClip(path);
            if (type == typeof(Sprite))
                placeholder = Sprite.Create(new Texture2D(1, 1), new Rect(0f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f), 100f);
            else
                placeholder = new Texture2D(1, 1);
            placeholder.name = path;
            return placeholder;
        }

        internal static void Clear()
        {
            s_placeholders.Clear();
        }
    }
}
