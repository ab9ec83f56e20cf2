using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Walks along moveDirection and attacks the player that its sight meets. A dropped enemy falls first,
/// then joins the group that walks its way. Out of health it is knocked away and goes back to the pool.
/// </summary>
public class EnemyController : MVC<EnemyModel, EnemyView, EnemyController> {
    public float moveSpeed;
    public float fallSpeed;
    public float attackTime;
    public float deathTime;
    public int maxHealth;

    [ReadOnly]
    public int health;
    [ReadOnly]
    public MoveDirection moveDirection;
    [ReadOnly]
    public MoveDirection bindingDirection;
    [ReadOnly]
    public Group group;
    [ReadOnly]
    public bool isAnimate;
    [ReadOnly]
    public bool isAttacking;
    [ReadOnly]
    public bool isHelicopting;

    public Action onHumanDeath;

    void Update() {
        if (isHelicopting) {
            var left = PlayerController.instance.leftGroup;
            transform.position += fallSpeed * Time.deltaTime * Vector3.down;

            // Lands on the groups' ground.
            if (transform.position.y <= left.transform.position.y) {
                isHelicopting = false;
                transform.position = transform.position.set(y: left.transform.position.y);
                (left.direction == moveDirection ? left : PlayerController.instance.rightGroup).AddEnemy(this);
            }

            return;
        }

        if (isAnimate && !isAttacking)
            transform.position += moveSpeed * Time.deltaTime * (moveDirection == MoveDirection.Left ? Vector3.left : Vector3.right);
    }

    public void RestoreBody() {
        health = maxHealth;
        isAnimate = true;
        isAttacking = false;
    }

    public void HelicopterSpawn(Vector3 position, MoveDirection direction) {
        transform.position = position;
        moveDirection = direction;
        isHelicopting = true;
    }

    public void Attack(MoveDirection direction) {
        bindingDirection = direction;
        isAttacking = true;
        StartCoroutine(Hit());
    }

    IEnumerator Hit() {
        // The blow lands after attackTime, if this enemy still lives.
        yield return new WaitForSeconds(attackTime);
        isAttacking = false;

        var body = PlayerController.instance.GetComponent<PlayerBody>();
        if (health > 0 && !body.controller.isDeath)
            body.ApplyDame();
    }

    public void Death(Vector3 force, MoveDirection direction) {
        isAnimate = false;
        onHumanDeath?.Invoke();
        EaSingleton<UI>.instance.IncreaseScore();
        StartCoroutine(KnockAway(direction == MoveDirection.Left ? new Vector3(-force.x, force.y) : force));
    }

    IEnumerator KnockAway(Vector3 velocity) {
        for (float t = 0; t < deathTime; t += Time.deltaTime) {
            transform.position += velocity * Time.deltaTime;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
