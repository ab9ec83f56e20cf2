/*
 * A Helicopter variant with no audio handling and no enemy spawning that spins while it flies. On
 * enable, it picks the bamboo or night-market sprite from the selected background, and shows its
 * effect only off the bamboo background.
 */
using UnityEngine;

public class Obstacle : Helicopter
{
    public float rotateSpeed;
    public Transform effect;

    Vector3 rotateDir;
    void OnEnable()
    {
        if (EaSingleton<DynamicBackground>.instance)
        {
            var isBamboo = EaSingleton<DynamicBackground>.instance.selectedBackground.type == BackgroundType.Bamboo;
            spriteRenderer.sprite = isBamboo ? GameConfig.instance.game.obstacleBambo : GameConfig.instance.game.obstacleNightMarket;
            effect.gameObject.SetActive(!isBamboo);
        }
    }

    protected override void AutoDisableAudio()
    {
    }

    public override void OnSpawnEnemy()
    {
    }

    protected override void Update()
    {
        base.Update();

        // Spins at rotateSpeed degrees per second around the axis chosen in Move.
        transform.Rotate(rotateDir * Time.deltaTime * rotateSpeed);
    }

    public override void Move(Vector3 startPoint, Group limit, MoveDirection direction, bool repeat = false)
    {
        base.Move(startPoint, limit, direction, repeat);

        // Leftward flight spins around +z and rightward flight around -z.
        rotateDir = direction == MoveDirection.Left ? Vector3.forward : Vector3.back;
    }
}
