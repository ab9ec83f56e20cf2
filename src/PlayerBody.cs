using UnityEngine;

/// <summary>
/// What enemies hit: each hit takes dameTake from health, and at none the game is over.
/// </summary>
public class PlayerBody : MVC<PlayerModel, PlayerView, PlayerController> {
    public int maxHealth;
    [ReadOnly]
    public int health;
    public int dameTake;

    void Awake() {
        health = maxHealth;
    }

    public void ApplyDame() {
        health -= dameTake;
        if (health > 0)
            return;

        controller.isDeath = true;
        controller.isDestroyed = true;
        EaSingleton<UI>.instance.GameOver();
    }
}
