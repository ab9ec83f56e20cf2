using UnityEngine;

public class PlayerView : MonoBehaviour {
    public Animator animator;
    public GameObject ball;

    /// <summary>
    /// Launches a copy of the ball from the player.
    /// </summary>
    public void CreateBall() {
        var _ball = Instantiate(ball);
        _ball.transform.position = transform.position;
    }
}
