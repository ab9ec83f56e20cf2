/*
 * Moves the object along its local x at speed units per second, and deactivates it once its x
 * leaves the span between the player's left and right groups.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour {
    public float speed;

    // Update is called once per frame
    void Update() {
        if (transform.position.x < PlayerController.instance.leftGroup.transform.position.x ||
            transform.position.x > PlayerController.instance.rightGroup.transform.position.x) {
            gameObject.SetActive(false);
        }

        transform.Translate(Vector3.right * Time.deltaTime * speed);
    }
}
