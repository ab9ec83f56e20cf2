using UnityEngine;

/// <summary>
/// The player stands between its two enemy groups. It is dead once its body has no health left.
/// </summary>
public class PlayerController : MVC<PlayerModel, PlayerView, PlayerController> {
    public static PlayerController instance;

    public Group leftGroup;
    public Group rightGroup;
    public MoveDirection bindingDirection;
    public bool autoAttack;

    [ReadOnly]
    public bool isDeath;
    [ReadOnly]
    public bool isDestroyed;

    void Awake() {
        instance = this;
    }

    /// <summary>
    /// Restores health and kills both groups' enemies, so the player does not stand among its killers.
    /// </summary>
    public void Revive() {
        var body = GetComponent<PlayerBody>();
        body.health = body.maxHealth;
        isDeath = false;
        isDestroyed = false;

        leftGroup.KillAllEnemy();
        rightGroup.KillAllEnemy();
    }
}
