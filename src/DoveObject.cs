/*
 * Single dove that, when told to fly away and it has a target, turns on its animator and moves in
 * local space to the target over about one second. It then hides and goes back to its starting
 * spot.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class DoveObject : MonoBehaviour {
    public Transform target;
    public Animator doveAnimator;

    private SpriteRenderer _doveRenderer;

    public SpriteRenderer doveRenderer {
        get { return _doveRenderer ?? (_doveRenderer = GetComponent<SpriteRenderer>()); }
    }

    public void FlyAway() {
        if (target != null && isActiveAndEnabled) {
            doveAnimator.enabled = true;
            EaMonoBehaviour.Invoke(FlyMerator(), this);
        }
    }

    IEnumerator FlyMerator() {
        float t = 0;
        Vector3 savePos = transform.localPosition;

        // t adds up elapsed seconds, so the flight lasts about one second at any frame rate. Lerp
        // clamps t, so the last step lands exactly on the target.
        while (t < 1.0f) {
            t += Time.deltaTime;
            transform.localPosition = Vector3.Lerp(savePos, target.transform.localPosition, t);
            yield return new WaitForEndOfFrame();
        }

        gameObject.SetActive(false);
        transform.localPosition = savePos;
    }

    void OnDrawGizmos() {
        if (target) {
            Debug.DrawLine(transform.position, target.position, Color.green);
        }
    }
}
