/*
 * Enemy sight trigger: a collider with the opposite tag starts an attack in the current direction.
 * This is skipped while attacking or helicopting, or if the PlayerBody is dead or its health or
 * dameTake isn't positive.
 */
using UnityEngine;

public class EnemySight : MVC<EnemyModel, EnemyView, EnemyController> {
    void OnTriggerEnter(Collider other) {
        if (controller.isAttacking)
            return;

        if (other.CompareTag(model.oppositeTag)) {
            if (controller.isHelicopting)
                return;

            var target = other.GetComponent<PlayerBody>();

            if (target.health > 0 && target.dameTake > 0 && !target.controller.isDeath) {
                controller.Attack(controller.moveDirection);
            }
        }
    }
}
