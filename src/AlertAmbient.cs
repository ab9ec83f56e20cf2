/*
 * Plays the warning sound each time the inherited ambient timer fires.
 */
using DG.Tweening;
using UnityEngine;

public class AlertAmbient : Ambient {
    public override void AmbientEffect() {
        EaAudio.Play(EaAudioList.Warning);
    }
}
