/*
 * Plays the crow sound each time the inherited ambient timer fires.
 */
using DG.Tweening;
using UnityEngine;

public class CrowAmbient : Ambient {
    public override void AmbientEffect() {
        EaAudio.Play(EaAudioList.Crow);
    }
}
