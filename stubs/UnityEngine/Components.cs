// Stand-in for the Unity engine (UnityEngine): rendering, physics, audio, animation, particles and navigation.
// They draw, simulate and play nothing; they keep the state the code sets and reads back. A raycast hits nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component { }
    public class Collider : Component { }
    public class Camera : Behaviour { }
    public class Animation : Behaviour { }
    public class AudioSource : Behaviour { }
    public class Rigidbody : Component { }
    public class ParticleSystem : Component { }
    public class GUIText : Behaviour { }
    public class Texture : Object { }
    public class Texture2D : Texture { public Texture2D(int width, int height) { } }
    public class AnimationCurve { public Keyframe[] keys; public AnimationCurve(params Keyframe[] keys) { this.keys = keys; } }
    public struct Keyframe { }
}
