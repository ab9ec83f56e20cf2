using UnityEngine;

/// <summary>
/// The enemy's look. Its parts are drawn by their own renderers.
/// </summary>
public class EnemyView : MonoBehaviour {
}
