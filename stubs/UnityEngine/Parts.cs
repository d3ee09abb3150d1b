// Stands in for the Unity engine's components and assets: 2D physics pieces, renderers, particles, camera,
// canvas group, audio, sprites, materials, clips and text assets.
// Plain: state only (no rendering, no sound device, no particle simulation). Physics is a circle per
// Collider2D (radius x the larger of |lossyScale.x|, |lossyScale.y|) checked by EngineLoop for triggers,
// and Rigidbody2D.velocity moving the transform each frame.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }
    }

    public class HingeJoint2D : Behaviour
    {
        public Vector2 anchor;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class TextAsset : Object
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        [SerializeField] float m_ShapeArc = 360f;
        [SerializeField] Vector3 m_ShapeRotation;

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public ShapeModule shape => new ShapeModule(this);

        // Writes through to its particle system, as Unity's modules do.
        public struct ShapeModule
        {
            readonly ParticleSystem m_Owner;

            internal ShapeModule(ParticleSystem _owner) { m_Owner = _owner; }

            public float arc { get => m_Owner.m_ShapeArc; set => m_Owner.m_ShapeArc = value; }
            public Vector3 rotation { get => m_Owner.m_ShapeRotation; set => m_Owner.m_ShapeRotation = value; }
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.AllObjects())
                {
                    if (!go.CompareTag("MainCamera") || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
