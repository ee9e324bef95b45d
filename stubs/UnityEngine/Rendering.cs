// Stand-in for the Unity engine's renderer side: shaders (Find knows only the names the host has
// added, as the asset database would), materials that keep their properties, and Renderer.material.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        /// <summary>The host's part: makes a shader of that name findable.</summary>
        public static Shader Add(string name) => known[name] = new Shader { name = name };

        public static Shader Find(string name) => known.TryGetValue(name, out var s) ? s : null;

        public static int PropertyToID(string name)
        {
            if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, object> properties = new Dictionary<int, object>();

        public Material(Shader shader) { }

        T Get<T>(int id) => properties.TryGetValue(id, out var v) ? (T)v : default;

        public void SetColor(string name, Color value) => properties[Shader.PropertyToID(name)] = value;
        public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
        public void SetFloat(string name, float value) => SetFloat(Shader.PropertyToID(name), value);
        public void SetFloat(int id, float value) => properties[id] = value;
        public float GetFloat(string name) => GetFloat(Shader.PropertyToID(name));
        public float GetFloat(int id) => Get<float>(id);
    }

    public class Renderer : Component
    {
        public Material material;
    }
}
