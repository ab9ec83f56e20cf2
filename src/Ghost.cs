/*
 * Takes a GhostInstance from the pool and hands it this object's current position, rotation, world
 * scale and renderer. Start must have run first, because that is where the renderer is cached.
 */
using UnityEngine;

public class Ghost : MonoBehaviour
{
    private SpriteRenderer ghostRenderer;

    void Start()
    {
        ghostRenderer = GetComponent<SpriteRenderer>();
    }

    public void Clone()
    {
        var clone = EaPool.GetPool<GhostInstance>(EaPoolList.GhostInstance);
        clone.Clone(transform.position, transform.rotation, transform.lossyScale, ghostRenderer);
    }
}
