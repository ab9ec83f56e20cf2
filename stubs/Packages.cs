// Stand-ins for the outside packages that the game's scripts use, each in its real namespace:
// DOTween (DG.Tweening), Odin Inspector's attributes, RainMaker's 2D rain, the ad service
// (UnityEngine.Advertisements), the billing button (UnityEngine.Purchasing), and one marker type each
// for UnityEditor and EasyEditor, which the scripts only import.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening {
    /// <summary>A tween set up in the inspector; what it animates is art, so playing it changes nothing here.</summary>
    public class DOTweenAnimation : MonoBehaviour {
        public void DOPlay() {
        }
    }

    public static class ShortcutExtensions {
        public static void DOMove(this Transform target, Vector3 endValue, float duration) =>
            target.gameObject.AddComponent<MoveTween>().Begin(target.position, endValue, duration);
    }

    class MoveTween : MonoBehaviour {
        Vector3 from, to;
        float duration, elapsed;

        internal void Begin(Vector3 from, Vector3 to, float duration) => (this.from, this.to, this.duration) = (from, to, duration);

        void Update() {
            if (elapsed >= duration)
                return;
            elapsed += Time.deltaTime;
            transform.position = Vector3.Lerp(from, to, elapsed / duration);
        }
    }
}

namespace Sirenix.OdinInspector {
    public class ReadOnlyAttribute : Attribute {
    }

    public class ButtonAttribute : Attribute {
    }
}

namespace DigitalRuby.RainMaker {
    public class RainScript2D : MonoBehaviour {
        public float RainIntensity { get; set; }
    }
}

namespace UnityEngine.Advertisements {
    public enum ShowResult {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>The ad service: always ready; a shown video plays for videoLength seconds of real time and ends finished.</summary>
    public static class Advertisement {
        public static float videoLength = 1;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions = null) {
            Debug.Log($"ad: {placementId}");
            Engine.later.Add((Time.unscaledTime + videoLength, () => showOptions?.resultCallback?.Invoke(ShowResult.Finished)));
        }
    }
}

namespace UnityEngine.Purchasing {
    /// <summary>The billing button: a click buys its product, which answers unpaid unless a test has set paid.</summary>
    public class IAPButton : MonoBehaviour {
        public static bool paid;
        public string productId;
        public UnityEvent onPurchaseComplete = new UnityEvent();

        void Awake() => GetComponent<Button>().onClick.AddListener(Purchase);

        void Purchase() {
            if (!paid) {
                Debug.Log($"purchase of {productId} failed: not paid");
                return;
            }
            Debug.Log($"purchase of {productId} complete");
            onPurchaseComplete.Invoke();
        }
    }
}

namespace UnityEditor {
    public static class EditorApplication {
    }
}

namespace EasyEditor {
    public class InspectorAttribute : Attribute {
    }
}
