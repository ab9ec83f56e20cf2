/*
 * Ambient whose effect plays the wind clip through EaAudio.
 */
using UnityEngine;

public class WindAmbient : Ambient
{
    public override void AmbientEffect()
    {
        EaAudio.Play(EaAudioList.Wind);
    }
}
