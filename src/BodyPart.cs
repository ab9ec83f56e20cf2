using UnityEngine;

/// <summary>
/// A part of an enemy's body. Damage to any part hurts the whole enemy.
/// </summary>
public class BodyPart : MVC<EnemyModel, EnemyView, EnemyController> {
    public void ApplyDame(int damage, Vector3 from, Vector3 force, MoveDirection direction) {
        // A dead enemy is not hurt again.
        if (controller.health <= 0)
            return;

        controller.health -= damage;
        if (controller.health <= 0)
            controller.Death(force, direction);
    }
}
