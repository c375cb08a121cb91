// Stand-in for Unity's 2D physics queries, animator, audio, sprites and gizmos: not Unity, only what the game and its host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Component { }

    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public static class Physics2D
    {
        // Live, active colliders on the mask's layers whose circle touches this one, in the order they were added.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Live().OfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && ((Vector3)point - c.transform.position).magnitude <= radius + ((c as CircleCollider2D)?.radius ?? 0)).ToArray();
    }

    public class Animator : Component
    {
        public int parameterCount; // as many as the scene's animator controller declares
        readonly Dictionary<string, float> values = new();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value ? 1 : 0;
        public float GetFloat(string name) => values.GetValueOrDefault(name);
        public bool GetBool(string name) => GetFloat(name) != 0;
    }

    // No audio device here: playing does nothing.
    public class AudioSource : Component { public void Play() { } }

    public class Sprite : Object { } // a blank placeholder for the game's art

    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 center, float radius)> drawn = new(); // in the last frame, for the host to show
        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add((center, radius));
    }
}
