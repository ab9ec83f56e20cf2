/*
 * Spins the object around z every frame, positive for Right and negative otherwise. Speed is in
 * degrees per frame and is not scaled by deltaTime.
 */
using UnityEngine;

public class WindMill : MonoBehaviour
{
    public MoveDirection direction;
    public float speed;


    Vector3 rotateDir;
    void Start()
    {
        rotateDir = direction == MoveDirection.Right ? Vector3.forward : Vector3.back;
    }

    void Update()
    {
        transform.Rotate(rotateDir * speed);
    }
}
