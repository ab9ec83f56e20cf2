/*
 * Flies at a random height from a start point toward a limit Group and drops pooled enemies at
 * spawnRate intervals while on screen. Once it passes the limit it deactivates itself. Move must
 * be called after the object is taken from the pool, because Update reads limit and direction. A
 * flight marked repeat asks HelicopterManager for one more flight toward the limit's opposite
 * group when it finishes. Its audio follows whether the player is destroyed.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class Helicopter : MonoBehaviour
{
    public Transform spawnPoint;
    public float spawnRate;
    public float moveSpeed;
    public float minY;
    public float maxY;
    [ReadOnly]
    public Group limit;
    [ReadOnly]
    public MoveDirection bindingDirection;
    private Vector3 direction;
    private AudioSource _audioSource;
    private SpriteRenderer _spriteRenderer;
    private float spawnCounting;


    [ReadOnly]
    public bool repeat;
    public AudioSource audioSource
    {
        get { return _audioSource ?? (_audioSource = GetComponent<AudioSource>()); }
    }

    public SpriteRenderer spriteRenderer
    {
        get { return _spriteRenderer ?? (_spriteRenderer = GetComponent<SpriteRenderer>()); }
    }

    void OnEnable()
    {
        spawnCounting = 0;
        audioSource.Play();
    }

    /// <summary>
    /// Past the bound means beyond the limit's x in the travel direction: below it when moving
    /// left, above it when moving right.
    /// </summary>
    bool IsOutOfBound => bindingDirection == MoveDirection.Left ? transform.position.x < limit.transform.position.x : transform.position.x > limit.transform.position.x;

    /// <summary>
    /// Checked every frame: audio stops while the player is destroyed and resumes once they are
    /// not.
    /// </summary>
    protected virtual void AutoDisableAudio()
    {
        if (PlayerController.instance.isDestroyed)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
        else
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }
    }
    protected virtual void Update()
    {
        AutoDisableAudio();

        if (IsOutOfBound)
        {
            if (repeat)
            {
                EaSingleton<HelicopterManager>.instance.SpawnHelicopter(limit.opposite);
                // Cleared before deactivation, so each flight requests only one follow-up.
                repeat = false;
            }

            gameObject.SetActive(false);
            return;
        }

        transform.position += Time.deltaTime * moveSpeed * direction;

        // OnSpawnEnemy resets the timer only when it actually spawns, so while the helicopter is
        // off screen it tries again every frame.
        spawnCounting += Time.deltaTime;
        if (spawnCounting >= spawnRate)
        {
            OnSpawnEnemy();
        }
    }

    public virtual void Move(Vector3 startPoint, Group limit, MoveDirection direction, bool repeat = false)
    {
        this.direction = direction == MoveDirection.Left ? Vector3.left : Vector3.right;
        bindingDirection = direction;
        this.limit = limit;
        // The sprite is flipped only for rightward travel.
        spriteRenderer.flipX = direction == MoveDirection.Right;
        // Keeps startPoint's x and z and replaces y with a random height between minY and maxY.
        transform.position = startPoint.set(y: Random.Range(minY, maxY));
        this.repeat = repeat;
    }

    public virtual void OnSpawnEnemy()
    {
        // An invisible helicopter drops nothing and keeps its elapsed time, so it spawns as soon
        // as it becomes visible if the rate has already passed.
        if (!spriteRenderer.isVisible) return;

        spawnCounting = 0;
        var newEnemy = EaPool.GetPool<EnemyController>(EaPoolList.Enemy);
        newEnemy.HelicopterSpawn(spawnPoint.position, bindingDirection);
    }
}
