/*
 * Moves the lizard up and down between LizardManager's top and bottom markers at the configured
 * speed. At each end it pauses for a random delay from config and flips its sprite vertically to
 * face the new way. Only the Top and Bottom directions are handled; any other value leaves it
 * still.
 */
using UnityEngine;

public class Lizard : MonoBehaviour
{
    public MoveDirection moveDirection;
    [ReadOnly]
    public float currentDelay;

    SpriteRenderer _spriteRenderer;

    public SpriteRenderer spriteRenderer
    {
        get { return _spriteRenderer ?? (_spriteRenderer = GetComponent<SpriteRenderer>()); }
    }
    void Start()
    {
        // Starting downward means the sprite starts flipped.
        spriteRenderer.flipY = moveDirection == MoveDirection.Bottom;
    }

    void Update()
    {
        // While a pause is pending, the lizard only counts it down. Movement resumes on the first
        // frame after the delay reaches zero or below.
        if (currentDelay > 0)
        {
            currentDelay -= Time.deltaTime;
            return;
        }

        switch (moveDirection)
        {
            case MoveDirection.Top:
                // A step can carry the lizard up to one frame's movement past the marker before it
                // turns.
                if (transform.position.y < EaSingleton<LizardManager>.instance.top.position.y)
                {
                    transform.position += GameConfig.instance.background.lizardMoveSpeed * Time.deltaTime * Vector3.up;
                }
                else
                {
                    // Reversal happens in one frame without moving: new direction, flip and a
                    // fresh random pause.
                    moveDirection = MoveDirection.Bottom;
                    spriteRenderer.flipY = true;
                    currentDelay = Random.Range(GameConfig.instance.background.lizardDelayMin, GameConfig.instance.background.lizardDelayMax);
                }
                break;
            case MoveDirection.Bottom:
                if (transform.position.y > EaSingleton<LizardManager>.instance.bottom.position.y)
                {
                    transform.position += GameConfig.instance.background.lizardMoveSpeed * Time.deltaTime * Vector3.down;
                }
                else
                {
                    moveDirection = MoveDirection.Top;
                    spriteRenderer.flipY = false;
                    currentDelay = Random.Range(GameConfig.instance.background.lizardDelayMin, GameConfig.instance.background.lizardDelayMax);
                }
                break;
        }
    }
}
