using UnityEngine;

/// <summary>
/// A still copy of a sprite left behind, as a trail.
/// </summary>
public class GhostInstance : MonoBehaviour {
    public void Clone(Vector3 position, Quaternion rotation, Vector3 scale, SpriteRenderer renderer) {
        transform.position = position;
        transform.rotation = rotation;
        transform.localScale = scale;

        var ghostRenderer = GetComponent<SpriteRenderer>();
        ghostRenderer.sprite = renderer.sprite;
        ghostRenderer.flipX = renderer.flipX;
    }
}
