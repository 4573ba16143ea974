// Stand-in for the Unity engine's plain components and assets (UnityEngine): camera, renderers, materials,
// shaders, textures, sprites, canvas, collider, animator, sound and rigidbody. They keep state; nothing is
// drawn, and sound is printed as what would be heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.Find<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        Material m_Material;
        public bool enabled = true;

        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    // Made on first use with no shader and the renderer's name, where Unity copies
                    // the shared material into an instance.
                    m_Material = new Material((Shader)null) { name = name };
                }
                return m_Material;
            }
            set { m_Material = value; }
        }

        /// <summary>A unit box at the object, scaled by it.</summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.lossyScale); }
        }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public Color color = Color.white;
    }

    public sealed class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public sealed class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }

        public float GetFloat(int nameID)
        {
            float v;
            return floats.TryGetValue(nameID, out v) ? v : 0;
        }

        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        /// <summary>The global values set, by name: a float or a Vector4.</summary>
        public static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

        Shader() { }

        /// <summary>(host) Makes a shader known to Find.</summary>
        public static Shader Register(string name)
        {
            var s = new Shader { name = name };
            shaders[name] = s;
            return s;
        }

        public static Shader Find(string name)
        {
            Shader s;
            return shaders.TryGetValue(name, out s) ? s : null;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                id = ids.Count + 1;
                ids[name] = id;
            }
            return id;
        }

        public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
        public static void SetGlobalVector(string name, Vector4 value) { globals[name] = value; }

        internal static void Clear()
        {
            shaders.Clear();
            globals.Clear();
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public sealed class Texture2D : Texture
    {
        Texture2D() { }

        /// <summary>
        /// The format and mipChain arguments are ignored and no pixel data is kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>There is no screen to read: the texture stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        /// <summary>
        /// Does nothing; Unity would upload the pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        /// <summary>
        /// The pivot is ignored; the sprite takes the texture's name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public sealed class Canvas : Behaviour { }

    public sealed class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public bool enabled = true;

        /// <summary>The box in world space: centre and size through the object's position and scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>The state last played and its normalized time.</summary>
        public int stateHash;
        public float normalizedTime;

        /// <summary>
        /// A hash of its own that starts at 17 and multiplies by 31 per character, so the numbers
        /// differ from Unity's.
        /// </summary>
        public static int StringToHash(string name)
        {
            int h = 17;
            foreach (char c in name)
            {
                h = h * 31 + c;
            }
            return h;
        }

        /// <summary>
        /// Only records the state and time; no animation is evaluated and layer is ignored.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            stateHash = stateNameHash;
            this.normalizedTime = normalizedTime;
        }

        public void Play(string stateName)
        {
            Play(StringToHash(stateName), -1, 0);
        }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        float m_Volume = 1;

        /// <summary>A change is heard, so it is printed while the source plays.</summary>
        public float volume
        {
            get { return m_Volume; }
            set
            {
                if (isPlaying && value != m_Volume)
                {
                    Debug.Log("[audio] " + name + " plays " + Clip(clip) + " at volume " + value);
                }
                m_Volume = value;
            }
        }

        string Clip(AudioClip c)
        {
            return c == null ? "nothing" : c.name;
        }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[audio] " + name + " plays " + Clip(clip) + " at volume " + volume + (loop ? ", looping" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Debug.Log("[audio] " + name + " stops " + Clip(clip));
            }
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("[audio] " + name + " plays " + Clip(oneShot) + " once at volume " + volume);
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public sealed class Rigidbody : Component
    {
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7;

        /// <summary>The torque in the body's own axes, turned by its rotation, added for one frame step and capped.</summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            // ForceMode is ignored and there is no mass or inertia; the change lands at once,
            // scaled by Time.deltaTime. For example, torque (0, 0, 600) with deltaTime 0.02 and no
            // rotation adds 12, which is capped to 7.
            angularVelocity += transform.rotation * torque * Time.deltaTime;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
        }
    }
}
