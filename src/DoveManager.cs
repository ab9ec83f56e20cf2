/*
 * On start, shows each listed dove group only if the selected background's type equals type, and
 * hides it otherwise.
 */
using System.Collections.Generic;
using DG.Tweening;
using EasyEditor;
using UnityEngine;

public class DoveManager : EaSingleton<DoveManager> {
    public List<Dove> doves;
    public BackgroundType type;

    // Use this for initialization
    void Start() {
        doves.ForEach(dv => {
            dv.gameObject.SetActive(EaSingleton<DynamicBackground>.instance.selectedBackground.type == type);
        });
    }
}
