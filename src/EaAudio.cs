using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's sound: one source for effects, one for the background music, and a clip for each
/// EaAudioList value, in its order.
/// </summary>
public class EaAudio : EaSingleton<EaAudio> {
    public AudioSource effectSource;
    public AudioSource musicSource;
    public List<AudioClip> clips;

    public static AudioSource source {
        get { return instance.effectSource; }
    }

    public static AudioSource backgroundMusic {
        get { return instance.musicSource; }
    }

    public static void Play(EaAudioList audio) {
        source.PlayOneShot(instance.clips[(int) audio]);
    }
}
