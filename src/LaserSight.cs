/*
 * Each frame, casts an unlimited 2D ray along the line's local right axis and sets three
 * LineRenderer points. On a hit, the points are the origin, the hit point, and a point length
 * units along the reflected direction. With no hit, the last two points are the same spot, length
 * units out. The Debug draws appear only in the editor.
 */
using DG.Tweening;
using UnityEngine;

public class LaserSight : MonoBehaviour
{
    public LineRenderer line;
    public float length = 100;
    public float dampen = 5;

    private void Update()
    {
        Ray2D ray = new Ray2D(line.transform.position, line.transform.right);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, float.MaxValue);
        Debug.DrawRay(ray.origin, ray.direction);
        if (hit.collider != null)
        {
            var direction = Vector2.Reflect(ray.direction, hit.normal);
            line.SetPositions(new Vector3[] { line.transform.position, hit.point, hit.point + direction * length });
            Debug.DrawLine(hit.point, line.transform.position, Color.red, 1f);
        }
        else
        {
            line.SetPositions(new Vector3[] { line.transform.position, ray.origin + ray.direction * length, ray.origin + ray.direction * length });
        }
    }
}
