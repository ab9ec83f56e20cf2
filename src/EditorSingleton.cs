using UnityEngine;

/// <summary>
/// Settings kept as an asset: loaded once from Resources under the type's name.
/// </summary>
public class EditorSingleton<T> : ScriptableObject where T : EditorSingleton<T> {
    static T _instance;

    public static T instance {
        get { return _instance ?? (_instance = Resources.Load<T>(typeof(T).Name)); }
    }
}
