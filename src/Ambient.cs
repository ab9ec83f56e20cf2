/*
 * Base for looping ambient sounds: if the selected background's type is in the type list, Start
 * waits interval seconds and then calls the subclass's AmbientEffect, repeating forever.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public abstract class Ambient : MonoBehaviour {
    public List<BackgroundType> type;
    public float interval;

    IEnumerator Start() {
        if (!type.Any(t => t == EaSingleton<DynamicBackground>.instance.selectedBackground.type))
            yield break;

        var waitingForAmbient = new WaitForSeconds(interval);

        while (true) {
            yield return waitingForAmbient;
            AmbientEffect();
        }
    }

    public abstract void AmbientEffect();
}
