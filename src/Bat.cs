/*
 * Bat flies at speed along direction each frame and deactivates itself once its x passes limit's
 * x; Move must run first, since limit starts null.
 */
using UnityEngine;

/// <summary>
/// Flies along its direction until it passes the limit group.
/// </summary>
public class Bat : MonoBehaviour {
    public float speed;

    MoveDirection direction;
    Group limit;

    public void Move(Vector3 start, MoveDirection direction, Group limit) {
        transform.position = start;
        this.direction = direction;
        this.limit = limit;
    }

    void Update() {
        // Every direction but Left, Top and Bottom included, moves right.
        transform.position += speed * Time.deltaTime * (direction == MoveDirection.Left ? Vector3.left : Vector3.right);

        if (direction == MoveDirection.Left ? transform.position.x < limit.transform.position.x : transform.position.x > limit.transform.position.x)
            gameObject.SetActive(false);
    }
}
