// Stand-in for the Unity engine, not Unity's code: values, the components the game's scripts use,
// and UI.Image. What a player would see or hear is written to the screen instead of drawn or played.
namespace UnityEngine {
    /// <summary>
    /// Values and components that write what a player would see or hear to Engine's screen rather
    /// than drawing or playing it.
    /// </summary>
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b) {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    /// <summary>
    /// A box: transform.position plus or minus half of size on each axis.
    /// </summary>
    public class Collider : Component {
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// Unity's Collider has no size; here each is a box, and boxes that only touch, as centres
        /// 0 and 1.5 with sizes 1 and 2, don't overlap.
        /// </summary>
        internal bool Overlaps(Collider other) {
            Vector3 p = transform.position, q = other.transform.position;
            return Near(p.x, q.x, size.x + other.size.x) && Near(p.y, q.y, size.y + other.size.y)
                && Near(p.z, q.z, size.z + other.size.z);
        }

        static bool Near(float p, float q, float sizes) => System.Math.Abs(p - q) * 2 < sizes;
    }

    public class Renderer : Component {
        Material own;

        /// <summary>
        /// This renderer's own material, made on first use.
        /// </summary>
        public Material material => own ??= new Material { name = name };

        internal override Component Clone() {
            var clone = (Renderer)base.Clone();
            clone.own = null;
            return clone;
        }
    }

    public class Material : Object {
        Color tint = new Color(1, 1, 1);

        public Color color {
            get => tint;
            set { tint = value; Engine.Show($"{name} colour {value}"); }
        }
    }

    public class Animation : Behaviour {
        public void Play(string animation) => Engine.Show($"{name} animation {animation}");
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;

        public void Play() => Engine.Show($"{name} plays {(clip ? clip.name : "none")}");
    }
}

namespace UnityEngine.UI {
    public class Image : Behaviour {
        float fill = 1;

        public override bool enabled {
            get => base.enabled;
            set { base.enabled = value; Engine.Show($"{name} {(value ? "shown" : "hidden")}"); }
        }

        public float fillAmount {
            get => fill;
            set { fill = value; Engine.Show($"{name} fill {value:F2}"); }
        }
    }
}
