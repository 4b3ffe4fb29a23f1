// Stand-in for the Unity engine (UnityEngine): rendering, physics, audio, animation, particles and navigation.
// They draw, simulate and play nothing; they keep the state the code sets and reads back. A raycast hits nothing
// but the collider of a tap the host feeds (EngineHost.Tap), during that tap: the smallest that lets a player
// tap a 3D object.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- rendering ----
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[Math.Max(0, width * height)]; }
        /// <summary>
        /// The format and mipmap arguments are ignored in this stub, so the texture is the same as
        /// one made from width and height alone.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
    }

    public sealed class Shader : Object
    {
        internal Shader() { }
        /// <summary>
        /// Always true in this stub; Unity reports whether the shader can run on the current
        /// graphics hardware.
        /// </summary>
        public bool isSupported { get { return true; } }
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// Any name gives a new Shader in this stub, unlike Unity, where Find returns null when no
        /// shader of that name is found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

        internal Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; renderQueue = source.renderQueue;
            foreach (var kv in source.m_Props) m_Props[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_Offset", Vector2.zero); } set { m_Props["_MainTex_Offset"] = value; } }

        T Get<T>(string name, T def) { object v; return m_Props.TryGetValue(name, out v) && v is T t ? t : def; }

        public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetPass(int pass) { }
    }

    public class Renderer : Component
    {
        Material[] m_Materials = { new Material { name = "Default-Material" } };

        public bool enabled { get; set; } = true;
        /// <summary>
        /// In Unity, reading material gives this renderer its own copy of the shared material; here
        /// material and sharedMaterial read and write one instance, so a change through either
        /// shows on every renderer that holds that instance.
        /// </summary>
        public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
        public Material sharedMaterial { get { return material; } set { material = value; } }
        /// <summary>
        /// The getter hands out the renderer's own array, so writing an element changes the
        /// renderer; Unity returns a copy that has to be assigned back.
        /// </summary>
        public Material[] materials { get { return m_Materials; } set { m_Materials = value ?? new Material[0]; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time { get; set; } = 5f; public float startWidth { get; set; } = 1f; public float endWidth { get; set; } = 1f; }
    public struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // The first enabled camera on an active object tagged "MainCamera", as the engine answers.
                return Scene.FirstOrNull(go =>
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) return null;
                    Camera c = go.GetComponentRaw(typeof(Camera)) as Camera;
                    return c != null && c.enabled ? c : null;
                });
            }
        }


        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float depth { get; set; }
        /// <summary>
        /// Taken once from the screen size when the camera is made; Unity recomputes the aspect
        /// from the screen and the camera's rect unless a script sets it.
        /// </summary>
        public float aspect { get; set; } = (float)Screen.width / Screen.height;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);


        // A plain perspective / orthographic projection along the camera's forward axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            // The camera's rect is not applied, so a camera that draws to part of the screen maps
            // points as if it filled it, unlike Unity.
            float h = orthographic ? orthographicSize : (p.z <= 0f ? 1e-5f : p.z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float w = h * aspect;
            return new Vector3((p.x / w * 0.5f + 0.5f) * Screen.width, (p.y / h * 0.5f + 0.5f) * Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = orthographic ? orthographicSize : position.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float w = h * aspect;
            Vector3 p = new Vector3((position.x / Screen.width - 0.5f) * 2f * w, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
            return transform.TransformPoint(p);
        }



        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = transform.position;
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, Mathf.Max(1f, nearClipPlane)));
            // In perspective the ray starts at the camera's position, where Unity starts it on the
            // near clip plane; it still passes through the given screen point.
            return new Ray(orthographic ? far - transform.forward : origin, orthographic ? transform.forward : far - origin);
        }

    }

    public sealed class AudioListener : Behaviour
    {
    }

    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; }
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) { }
    }

    public static class GL
    {
        public const int LINES = 1;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void LoadProjectionMatrix(Matrix4x4 mat) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Vertex(Vector3 v) { }
        public static void Color(Color c) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    // Immediate-mode GUI: nothing is drawn and no button is ever pressed.
    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, Texture image) { return false; }
        public static void Box(Rect position, string text) { }
    }

    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] options) { }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public Material material { get; set; }
    }

    // ---- physics ----
    public struct Ray
    {
        Vector3 m_Origin, m_Direction;
        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }
        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
        public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody rigidbody { get { return collider != null ? collider.GetComponent<Rigidbody>() : null; } }
    }

    // Layer numbers: the built-in names keep Unity's numbers; any other name takes the next free user layer
    // (8 to 31) the first time it is asked for, as the project's layer settings would list it.
    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        public int value { get; set; }
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { value = intVal }; }
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (layerName == null) return -1;
            if (!s_Layers.TryGetValue(layerName, out layer))
            {
                layer = s_Layers.Count + 3;
                if (layer > 31) return -1;
                s_Layers[layerName] = layer;
            }
            return layer;
        }
    }

    // A raycast hits nothing, except during a tap the host feeds (EngineHost.Tap): then a ray hits the tapped
    // object's collider when it is enabled on an active object, within the distance and in the layer mask.
    public static class Physics
    {
        static bool Hit(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            Collider c = Input.s_TapCollider;
            if (Input.TapStage == 0 || c == null || c.m_Destroyed || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            // The ray's direction is never tested: any ray whose origin is within maxDistance of
            // the tapped object's position hits it, while Unity needs the ray to cross the
            // collider's shape.
            float distance = Vector3.Distance(ray.origin, c.transform.position);
            if (distance > maxDistance) return false;
            // The hit point is the object's position and the normal points back along the ray, not
            // the surface point and surface normal that Unity returns.
            hitInfo = new RaycastHit { collider = c, point = c.transform.position, distance = distance, normal = -ray.direction };
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Hit(ray, out hitInfo, float.PositiveInfinity, -5); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Hit(ray, out hitInfo, maxDistance, -5); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Hit(ray, out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, float maxDistance) { RaycastHit h; return Hit(ray, out h, maxDistance, -5); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit h; return Hit(ray, out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Hit(new Ray(origin, direction), out h, float.PositiveInfinity, -5); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Hit(new Ray(origin, direction), out h, maxDistance, -5); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Hit(new Ray(origin, direction), out h, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Hit(new Ray(origin, direction), out hitInfo, float.PositiveInfinity, -5); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Hit(new Ray(origin, direction), out hitInfo, maxDistance, -5); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Hit(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public int direction { get; set; } = 1;
    }


    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;

        // No world to collide with: the body moves freely.

    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    // ---- audio ----
    public sealed class AudioClip : Object
    {
        internal AudioClip() { }
        /// <summary>
        /// Always zero in this stub; Unity gives the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public float time { get; set; }
        /// <summary>
        /// Once Play is called, this stays true until Stop or Pause, even for a clip that does not
        /// loop; in Unity a non-looping clip stops playing at its end.
        /// </summary>
        public bool isPlaying { get { return m_Playing && clip != null && enabled && gameObject.activeInHierarchy; } }
        public void Play() { m_Playing = true; }
        public void Play(ulong delay) { m_Playing = true; }
        /// <summary>
        /// Plays nothing in this stub; Unity plays the clip once alongside whatever the source is
        /// already playing.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        /// <summary>
        /// Acts the same as Stop here; Unity keeps the playback position so that UnPause can resume
        /// from it.
        /// </summary>
        public void Pause() { m_Playing = false; }
    }

    // ---- animation ----
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public sealed class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return exists != null; }
    }

    public sealed class AnimationState : TrackedReference
    {
        public string name { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float time { get; set; }
        public float normalizedTime { get; set; }
        public float speed { get; set; } = 1f;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public AnimationClip clip { get; set; }
    }

    // Legacy animation: keeps its states; playing one marks it (and only it) as playing; no time passes in it.
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        string m_Playing;

        public AnimationClip clip { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { return m_Playing != null; } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // A name that was never added makes a new state here; Unity's indexer gives null
                // for an animation the component does not have.
                if (!m_States.TryGetValue(name, out s)) { s = new AnimationState { name = name }; m_States[name] = s; }
                return s;
            }
        }

        public bool Play() { return Play(clip != null ? clip.name : "", PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        /// <summary>
        /// Returns true and marks the named state as playing whatever the name, and ignores the
        /// mode; Unity returns false when there is no such animation to play.
        /// </summary>
        public bool Play(string animation, PlayMode mode) { m_Playing = animation; this[animation].enabled = true; return true; }
        public bool Play(PlayMode mode) { return Play(); }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        public void Stop() { m_Playing = null; foreach (AnimationState s in m_States.Values) s.enabled = false; }
        public void Stop(string name) { if (m_Playing == name) m_Playing = null; this[name].enabled = false; }
        public bool IsPlaying(string name) { return m_Playing == name; }
        public IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
    }

    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1, CullUpdateTransforms = 1, CullCompletely = 2 }

    public struct AnimatorStateInfo
    {
        internal int m_Name;
        internal float m_NormalizedTime;
        internal float m_Length;
        internal bool m_Loop;

        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Name || name != null && name.EndsWith("." + s_Names.GetValueOrDefault(m_Name)); }

        internal static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
    }

    public struct AnimationInfo
    {
        public AnimationClip clip { get; set; }
        public float weight { get; set; }
    }

    // Keeps its parameters and the state each layer is in. Without the art's controller, a state is entered by
    // Play/CrossFade, or by setting true the bool (or trigger) named as the state, which is how the game's
    // controllers are wired (parameter and state share the action's name), even when the bool is still true from
    // an earlier time (its transition's condition holds); setting it false again leaves it.
    // A state's normalized time advances with game time times speed (each state one second long). A state entered
    // by its bool or trigger plays once, as the controllers' exit-time transitions do: the layer goes back to the
    // default state on the first read in a later frame than the one that saw it end (normalizedTime >= 1).
    // A state entered by Play/CrossFade stays, its time running on past 1.
    public sealed class Animator : Behaviour
    {
        class LayerState { public int state; public float norm; public float last; public bool once; public float endSeen = -1f; }

        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { foreach (LayerState l in m_Layers.Values) Advance(l); m_Speed = value; } }
        public AnimatorUpdateMode updateMode { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }

        public static int StringToHash(string name)
        {
            // string.GetHashCode is not Unity's hash, so ids made here differ from Unity's for the
            // same name, and under .NET Core they can differ from one run to the next; ids only
            // match other ids made by this method in the same run.
            int h = name == null ? 0 : name.GetHashCode();
            if (name != null) AnimatorStateInfo.s_Names[h] = name;
            return h;
        }

        T Get<T>(int id) { object v; return m_Params.TryGetValue(id, out v) && v is T t ? t : default(T); }

        LayerState Layer(int layer)
        {
            LayerState l;
            if (!m_Layers.TryGetValue(layer, out l)) { l = new LayerState { last = Time.time }; m_Layers[layer] = l; }
            return l;
        }

        void Advance(LayerState l)
        {
            l.norm += (Time.time - l.last) * m_Speed;
            l.last = Time.time;
        }

        void SetBoolParam(int id, bool value)
        {
            bool was = Get<bool>(id);
            m_Params[id] = value;
            LayerState l = Layer(0);
            if (value && l.state != id) Enter(id, 0, 0f, true);
            else if (!value && was && l.state == id) Play(0, 0, 0f);
        }

        public void SetFloat(string name, float value) { m_Params[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Params[id] = value; }
        /// <summary>
        /// The damped form ignores dampTime and deltaTime and sets the value at once; Unity moves
        /// the parameter toward the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
        public float GetFloat(int id) { return Get<float>(id); }
        public void SetInteger(string name, int value) { m_Params[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Params[id] = value; }
        public void SetBool(string name, bool value) { SetBoolParam(StringToHash(name), value); }
        public void SetBool(int id, bool value) { SetBoolParam(id, value); }
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_Params[id] = false; Enter(id, 0, 0f, true); }

        public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
        public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

        public void Play(int stateNameHash, int layer, float normalizedTime) { Enter(stateNameHash, layer, normalizedTime, false); }

        void Enter(int stateNameHash, int layer, float normalizedTime, bool once)
        {
            LayerState l = Layer(Math.Max(0, layer));
            l.state = stateNameHash;
            l.norm = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            l.last = Time.time;
            l.once = once && stateNameHash != 0;
            l.endSeen = -1f;
            // The clip's animation events (host-given art data): each function is called on the object's
            // scripts that have it, that many seconds into the state (a restarted state's clip fires them once).
            string name;
            List<KeyValuePair<string, float>> events;
            if (AnimatorStateInfo.s_Names.TryGetValue(stateNameHash, out name) && EngineHost.AnimationEvents.TryGetValue(name, out events))
                foreach (KeyValuePair<string, float> e in events)
                    foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
                        if (Messages.Find(mb.GetType(), e.Key, 0) != null)
                        {
                            Scheduler.CancelInvoke(mb, e.Key);
                            Scheduler.AddInvoke(mb, e.Key, e.Value, -1f);
                        }
        }

        /// <summary>
        /// Enters the state at once, with no blend over transitionDuration.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName, layer, normalizedTime); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState l = Layer(layerIndex);
            Advance(l);
            if (l.once && l.endSeen >= 0f && Time.time > l.endSeen) Enter(0, layerIndex, 0f, false);
            else if (l.once && l.endSeen < 0f && l.norm >= 1f) l.endSeen = Time.time;
            return new AnimatorStateInfo { m_Name = l.state, m_NormalizedTime = l.norm, m_Length = 1f };
        }

        // The clip that the layer's state plays: named as the state, one second long; none in the default state.
        public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
        {
            AnimatorStateInfo info = GetCurrentAnimatorStateInfo(layerIndex);
            string name;
            if (info.m_Name == 0 || !AnimatorStateInfo.s_Names.TryGetValue(info.m_Name, out name)) return new AnimationInfo[0];
            return new[] { new AnimationInfo { clip = new AnimationClip { name = name, length = info.m_Length }, weight = 1f } };
        }
        /// <summary>
        /// Does nothing in this stub; Unity evaluates the animator by deltaTime when this is
        /// called.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }

        public int AddKey(Keyframe key)
        {
            List<Keyframe> list = new List<Keyframe>(keys) { key };
            list.Sort((a, b) => a.time.CompareTo(b.time));
            keys = list.ToArray();
            // A key at a time the curve already has is added next to the existing key; Unity
            // refuses such a key and returns -1.
            return list.IndexOf(key);
        }

        public int AddKey(float time, float value) { return AddKey(new Keyframe(time, value)); }

        public void RemoveKey(int index)
        {
            List<Keyframe> list = new List<Keyframe>(keys);
            list.RemoveAt(index);
            keys = list.ToArray();
        }

        // Piecewise linear between keys, clamped at the ends.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    // Tangents are ignored here; Unity interpolates between keys along a cubic
                    // curve shaped by them, so values between keys differ.
                    return span <= 0f ? b.value : Mathf.Lerp(a.value, b.value, (time - a.time) / span);
                }
            return keys[keys.Length - 1].value;
        }


    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
        public int tangentMode { get; set; }
    }

    // ---- particles ----
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1 }

    public sealed class ParticleSystem : Component
    {
        bool m_PlayFlag;
        float m_PlayStart;
        // Plays until stopped, or for its duration plus the particles' lifetime when not looping.
        bool m_Playing
        {
            get { return m_PlayFlag && (loop || Time.time - m_PlayStart < duration + startLifetime); }
            set { m_PlayFlag = value; if (value) m_PlayStart = Time.time; }
        }
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float time { get; set; }
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public bool isPlaying { get { return m_Playing; } }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !m_Playing && !isPaused; } }

        public void Play() { Play(true); }
        public void Play(bool withChildren) { m_Playing = true; isPaused = false; if (withChildren) ForChildren(p => p.Play(false)); }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { m_Playing = false; isPaused = false; if (withChildren) ForChildren(p => p.Stop(false)); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { if (m_Playing) { m_PlayFlag = false; isPaused = true; } if (withChildren) ForChildren(p => p.Pause(false)); }
        /// <summary>
        /// Clear and Simulate have empty bodies in this stub: there are no particles to remove or
        /// advance.
        /// </summary>
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Simulate(float t, bool withChildren, bool restart) { }

        void ForChildren(Action<ParticleSystem> act)
        {
            foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>(true))
                if (p != this) act(p);
        }
    }

    public sealed class ParticleSystemRenderer : Renderer
    {
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
    }

    // ---- navigation: agents walk straight to their destination at their speed, with the frames ----
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }

    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;
        bool m_HasPath;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool updatePosition { get; set; } = true;
        public bool updateRotation { get; set; } = true;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public bool isStopped { get; set; }
        /// <summary>
        /// Both are fixed in this stub: every path counts as complete at once, while in Unity a
        /// path can be pending, partial or invalid.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        public bool pathPending { get { return false; } }
        public Vector3 velocity { get; set; }
        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        /// <summary>
        /// Any point is accepted here; Unity can return false when the destination cannot be
        /// requested, for instance with no NavMesh near the agent.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            isStopped = false;
            return true;
        }

        public void Stop() { isStopped = true; velocity = Vector3.zero; }
        public void Stop(bool stopUpdates) { Stop(); }


        // Moved by the frame loop: straight toward the destination.
        internal void Tick()
        {
            if (!m_HasPath || isStopped || !updatePosition) { velocity = Vector3.zero; return; }
            Vector3 to = m_Destination - transform.position;
            // Moves at full speed from the first frame: acceleration, radius and obstacle
            // avoidance play no part here, unlike in Unity.
            float dist = to.magnitude, step = speed * Time.deltaTime;
            if (dist <= Mathf.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; return; }
            Vector3 move = to / dist * Mathf.Min(step, dist - Mathf.Min(stoppingDistance, dist));
            transform.position += move;
            velocity = Time.deltaTime > 0f ? move / Time.deltaTime : Vector3.zero;
            if (updateRotation && new Vector3(to.x, 0f, to.z).sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0f, to.z));
        }
    }

    public sealed class NavMeshObstacle : Behaviour
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 velocity { get; set; }
    }

    // ---- platform bridges: no Java VM here; calls do nothing and return defaults ----
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) { return default(T); }
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.UI
{
    // Present so that `using UnityEngine.UI;` resolves; the game draws its interface with NGUI.
    public static class LayoutRebuilder { }
}

namespace UnityEngine.EventSystems
{
    // Present so that `using UnityEngine.EventSystems;` resolves; the game handles input through NGUI.
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.SocialPlatforms
{
    // Present so that `using UnityEngine.SocialPlatforms;` resolves.
    public enum UserScope { Global = 0, FriendsOnly = 1 }
}
