// Stand-in for Unity's built-in components: camera, sprites, 2D bodies (motion and gravity,
// no collisions), colliders, audio (printed as it plays), canvas, and AndroidJavaObject,
// which stands in for the native Android plugin by printing each call.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Objects)
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                    {
                        var cam = go.GetComponent<Camera>();
                        if (cam != null && cam.enabled) return cam;
                    }
                return null;
            }
        }

        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }
        public float aspect { get { return pixelWidth / pixelHeight; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(
                ((p.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * pixelWidth + rect.x * Screen.width,
                ((p.y - c.y) / orthographicSize + 1f) * 0.5f * pixelHeight + rect.y * Screen.height,
                p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            return new Vector3(
                ((s.x - rect.x * Screen.width) / pixelWidth * 2f - 1f) * orthographicSize * aspect + c.x,
                ((s.y - rect.y * Screen.height) / pixelHeight * 2f - 1f) * orthographicSize + c.y,
                s.z + c.z);
        }
    }

    public class Sprite : Object
    {
        public float pixelsPerUnit = 100f;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect };
        }

        /// <summary>Size from the PNG header (IHDR width and height, big-endian).</summary>
        internal static Sprite FromPng(string name, byte[] png)
        {
            int w = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            int h = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
            return new Sprite { _name = name, rect = new Rect(0, 0, w, h) };
        }

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); }
        }
    }

    public class Renderer : Behaviour
    {
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                var size = sprite == null ? Vector3.zero : Vector3.Scale(sprite.bounds.size, transform.lossyScale);
                return new Bounds(transform.position, new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), 0));
            }
        }
    }

    /// <summary>Moves with its velocity and falls with gravity each frame; there are no collisions.</summary>
    public class Rigidbody2D : Component
    {
        public const float Gravity = -9.81f;
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public bool isKinematic;

        internal void Step(float dt)
        {
            if (isKinematic || dt == 0f) return;
            velocity = new Vector2(velocity.x, velocity.y + Gravity * gravityScale * dt);
            transform.position += (Vector3)(velocity * dt);
            transform.rotation = Quaternion.Euler(0, 0, angularVelocity * dt) * transform.rotation;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
    }

    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }
    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class Collider : Behaviour { }

    /// <summary>The hoop's net; only its enabled flag is used.</summary>
    public class Cloth : Behaviour { }

    public class Canvas : Behaviour { }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    /// <summary>The scenes hold no 3D colliders, so a ray hits nothing.</summary>
    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Length from a PCM WAV: the data chunk's size over the byte rate.</summary>
        internal AudioClip(string name, byte[] wav)
        {
            _name = name;
            int byteRate = BitConverter.ToInt32(wav, 28);
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
                if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
                {
                    length = byteRate > 0 ? BitConverter.ToInt32(wav, i + 4) / (float)byteRate : 0f;
                    break;
                }
        }
    }

    /// <summary>Prints the clip it plays; plays in unscaled time until stopped or, unless looping, the clip ends.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public bool mute;
        bool _playing, _paused;
        float _startTime, _offset;

        float Elapsed { get { return _offset + (Time.unscaledTime - _startTime); } }

        public bool isPlaying
        {
            get { return _playing && (loop || clip == null || Elapsed < clip.length); }
        }

        public void Play()
        {
            if (clip == null) return;
            _playing = true; _paused = false;
            _startTime = Time.unscaledTime; _offset = 0f;
            Engine.Print((loop ? "[bgm] " : "[se] ") + clip.name);
        }

        public void Stop() { _playing = false; _paused = false; }

        public void Pause()
        {
            if (!_playing) return;
            _offset = Elapsed; _playing = false; _paused = true;
        }

        public void UnPause()
        {
            if (!_paused) return;
            _startTime = Time.unscaledTime; _playing = true; _paused = false;
        }
    }

    public class AudioListener : Behaviour { }

    /// <summary>Stands in for the native Android plugin: prints each call as "[android] method(args)".</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            Engine.Print("[android] new " + className + "(" + Format(args) + ")");
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Print("[android] " + methodName + "(" + Format(args) + ")");
        }

        public void Dispose() { }

        static string Format(object[] args)
        {
            return string.Join(", ", (args ?? new object[0]).Select(a =>
                a is string s ? "\"" + s.Replace("\n", "\\n") + "\"" : a is bool b ? (b ? "true" : "false") : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)));
        }
    }
}
