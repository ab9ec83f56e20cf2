using UnityEngine;

/// <summary>
/// The scene's one T, reachable through instance once its Awake has run.
/// </summary>
public class EaSingleton<T> : MonoBehaviour where T : EaSingleton<T> {
    public static T instance;

    protected virtual void Awake() {
        instance = (T) this;
    }
}
