/*
 * Plays the meteor particle system as its Reactor effect, repeating every meteorAppearRate seconds
 * from the background config.
 */
using UnityEngine;

public class MeteorManager : Reactor
{
    public ParticleSystem meteor;

    public override void ReactorEffect()
    {
        meteor.Play();
    }

    public override float ReactorRate()
    {
        return GameConfig.instance.background.meteorAppearRate;
    }
}
