using System.Collections;
using UnityEngine;

public static class EaMonoBehaviour {
    public static void Invoke(IEnumerator routine, MonoBehaviour mono) {
        mono.StartCoroutine(routine);
    }
}

public static class EaInt {
    public static int clamp(int value, int min, int max) {
        return value < min ? min : value > max ? max : value;
    }
}

public static class EaExtensions {
    /// <summary>
    /// A copy with the given components; a NaN or left-out one keeps its value.
    /// </summary>
    public static Vector3 set(this Vector3 vector, float x = float.NaN, float y = float.NaN, float z = float.NaN) {
        return new Vector3(float.IsNaN(x) ? vector.x : x, float.IsNaN(y) ? vector.y : y, float.IsNaN(z) ? vector.z : z);
    }

    public static float abs(this float value) {
        return Mathf.Abs(value);
    }
}

/// <summary>
/// Shows a field in the inspector without letting it be edited.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute {
}
