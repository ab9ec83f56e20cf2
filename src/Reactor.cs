/*
 * Base for background effects. If the selected background type is in types, it plays ReactorEffect
 * once at start when playOnAwake is set, then again after every ReactorRate() seconds for as long
 * as the object lives. Otherwise it does nothing. ReactorRate is read again on every cycle.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class Reactor : MonoBehaviour
{

    public bool playOnAwake;
    public List<BackgroundType> types;

    public abstract void ReactorEffect();
    public abstract float ReactorRate();

    protected virtual IEnumerator Start()
    {
        var isMatch = types.Any(t => t == EaSingleton<DynamicBackground>.instance.selectedBackground.type);

        if (isMatch && playOnAwake)
            ReactorEffect();

        while (isMatch)
        {
            yield return new WaitForSeconds(ReactorRate());
            ReactorEffect();
        }
    }
}
