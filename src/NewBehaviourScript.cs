/*
 * One method deactivates the object. The other tweens it distance units over duration seconds:
 * left when its y rotation is zero, right otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class NewBehaviourScript : MonoBehaviour
{
    public float distance;
    public float duration = 0.25f;

    public void SetActive()
    {
        gameObject.SetActive(false);
    }
    public void MoveToTarget()
    {
        transform.DOMove(transform.position + (transform.rotation.eulerAngles.y <= float.Epsilon ? Vector3.left : Vector3.right) * distance, duration);
    }
}
