/*
 * Slides the object along world x by moveSpeed units per second, so a negative speed moves it
 * left. The SpriteRenderer is looked up on first access and then cached.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ground : MonoBehaviour
{
    public float moveSpeed;

    public bool flipX = false;

    public List<Dove> doves;
    private SpriteRenderer _renderer;

    public SpriteRenderer spriteRenderer
    {
        get { return _renderer == null ? (_renderer = GetComponent<SpriteRenderer>()) : _renderer; }
    }

    private void Update()
    {
        transform.position += moveSpeed * Time.deltaTime * Vector3.right;
    }
}
