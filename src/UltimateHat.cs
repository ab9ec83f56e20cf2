/*
 * Asks the player's view to create a ball, then hides this object.
 */
using UnityEngine;

public class UltimateHat : MonoBehaviour
{
    public void CreateBall()
    {
        PlayerController.instance.view.CreateBall();
        gameObject.SetActive(false);
    }
}
