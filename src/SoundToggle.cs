/*
 * A UI switch bound to either the music flag or the sound-effect flag in GameData, chosen by type.
 * It shows the on or off image and label and applies muting through GameData.UpdateAudio.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundToggle : MonoBehaviour
{
    public Image on;
    public Image off;
    public Text description;

    /// <summary>
    /// The getter treats any type other than Music as the sound-effect flag; the setter changes
    /// nothing for other types.
    /// </summary>
    public bool state
    {
        get
        {
            return type == SoundType.Music ? EaSerializable<GameData>.instance.music : EaSerializable<GameData>.instance.soundEffect;
        }
        set
        {
            switch (type)
            {
                case SoundType.Music:
                    EaSerializable<GameData>.instance.music = value;
                    break;
                case SoundType.SoundEffect:
                    EaSerializable<GameData>.instance.soundEffect = value;
                    break;
            }
        }
    }

    public SoundType type;

    public void Start()
    {
        UpdateAudio();
    }

    public void UpdateAudio()
    {
        on.enabled = state;
        off.enabled = !state;
        description.text = state ? "ON" : "OFF";
        EaSerializable<GameData>.instance.UpdateAudio();
    }
    /// <summary>
    /// Flips the stored flag, refreshes the images and mute state, then plays the button click.
    /// </summary>
    public void Toggle()
    {
        state = !state;
        UpdateAudio();
        EaAudio.Play(EaAudioList.Btn);
    }
}
