// Stand-in for the Unity engine's built-in components (UnityEngine): transforms with a parent chain,
// sprites and their visibility to the main camera, audio that logs what it plays, animators whose
// triggers can end in an animation event, particles, lines, box colliders and 2D raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Transform : Component {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }

        public Vector3 position {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set {
                if (parent == null) {
                    localPosition = value;
                    return;
                }
                var scale = parent.lossyScale;
                localPosition = Vector3.Scale(Quaternion.Inverse(parent.rotation) * (value - parent.position), new Vector3(1 / scale.x, 1 / scale.y, 1 / scale.z));
            }
        }

        public Quaternion rotation {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 right => rotation * Vector3.right;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        /// <summary>Keeps the world position and rotation.</summary>
        public void SetParent(Transform newParent) {
            var (worldPosition, worldRotation) = (position, rotation);
            parent?.children.Remove(this);
            newParent?.children.Add(this);
            parent = newParent;
            position = worldPosition;
            rotation = worldRotation;
        }

        internal Transform Adopt(Transform child) {
            child.parent = this;
            return child;
        }
    }

    /// <summary>Every object's transform here: a UI rectangle whose anchored position is the local x and y.</summary>
    public class RectTransform : Transform {
        public Vector2 sizeDelta;

        public Vector2 anchoredPosition {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class Sprite : Object {
        public Rect textureRect;
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public bool flipX, flipY;

        /// <summary>
        /// Here only the transform's point is tested against the main camera. Unity's isVisible
        /// uses the renderer's bounds and counts any camera.
        /// </summary>
        public bool isVisible {
            get {
                var camera = Camera.main;
                return isActiveAndEnabled && camera && camera.Sees(transform.position);
            }
        }
    }

    public class Camera : Behaviour {
        public float aspect = 16f / 9;
        public float orthographicSize = 5;

        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));

        internal bool Sees(Vector3 point) =>
            Math.Abs(point.x - transform.position.x) <= orthographicSize * aspect && Math.Abs(point.y - transform.position.y) <= orthographicSize;
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
            Heard(clip);
        }

        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip oneShot) => Heard(oneShot);

        void Heard(AudioClip played) => Debug.Log($"sound: {played?.name}{(mute ? " (muted)" : "")}");
    }

    public enum AnimatorUpdateMode {
        Normal,
        UnscaledTime
    }

    public class Animator : Behaviour {
        public AnimatorUpdateMode updateMode;
        /// <summary>Trigger name to the method that the end of its clip sends to this object.</summary>
        public Dictionary<string, string> clipEvents = new Dictionary<string, string>();

        public void SetTrigger(string name) {
            if (clipEvents.TryGetValue(name, out var method))
                Engine.later.Add((Time.unscaledTime, () => {
                    if (isActiveAndEnabled)
                        Engine.SendToAll(gameObject, method);
                }));
        }
    }

    public class ParticleSystem : Component {
        public void Play() => Debug.Log($"particles: {gameObject.name}");
    }

    public class LineRenderer : Component {
        public Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] positions) => this.positions = positions;
    }

    /// <summary>A box of the given size around its transform.</summary>
    public class Collider : Behaviour {
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other) {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = Vector3.Scale(size, transform.lossyScale), sb = Vector3.Scale(other.size, other.transform.lossyScale);
            return Math.Abs(a.x - b.x) * 2 <= Math.Abs(sa.x) + Math.Abs(sb.x) && Math.Abs(a.y - b.y) * 2 <= Math.Abs(sa.y) + Math.Abs(sb.y);
        }
    }

    public class Collider2D : Behaviour {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Vector2 point;
        public Vector2 normal;
    }

    public static class Physics2D {
        /// <summary>The nearest box along the ray, by the slab test.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
            var hit = new RaycastHit2D();
            var nearest = distance;
            foreach (var box in Engine.Live<Collider2D>().Where(c => c.isActiveAndEnabled)) {
                Vector2 centre = box.transform.position;
                double enter = 0, exit = distance;
                var normal = new Vector2(0, 0);
                // Box sizes here ignore the transform's scale and rotation, unlike Unity's 2D
                // colliders.
                foreach (var (o, d, c, half, axis) in new[] { (origin.x, direction.x, centre.x, box.size.x / 2, new Vector2(1, 0)), (origin.y, direction.y, centre.y, box.size.y / 2, new Vector2(0, 1)) }) {
                    if (Math.Abs(d) < 1e-9) {
                        if (Math.Abs(o - c) > half)
                            exit = -1;
                        continue;
                    }
                    double t1 = (c - half - o) / d, t2 = (c + half - o) / d;
                    if (Math.Min(t1, t2) > enter) {
                        enter = Math.Min(t1, t2);
                        normal = axis * (d > 0 ? -1 : 1);
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest) {
                    nearest = (float) enter;
                    hit = new RaycastHit2D { collider = box, point = origin + direction * (float) enter, normal = normal };
                }
            }
            return hit;
        }
    }
}
