/*
 * Deactivates its object lifeTime seconds after each enable. Deactivation stops the coroutine, so
 * each new enable starts a full timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SelfDisable : MonoBehaviour
{
    public float lifeTime;
    void OnEnable()
    {
        StartCoroutine(Life());
    }

    IEnumerator Life()
    {
        yield return new WaitForSeconds(lifeTime);
        gameObject.SetActive(false);
    }
}
