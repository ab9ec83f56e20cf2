/*
 * Plays the bird sound each time the inherited ambient timer fires.
 */
using DG.Tweening;
using UnityEngine;

public class BirdAmbient : Ambient {
    public override void AmbientEffect() {
        EaAudio.Play(EaAudioList.Bird);
    }
}
