/*
 * Shows its lizards only when the selected background's type equals type, and hides them
 * otherwise. It also holds the top and bottom markers they patrol between, drawn as a red line in
 * the editor.
 */
using System.Collections.Generic;
using UnityEngine;

public class LizardManager : EaSingleton<LizardManager>
{
    public List<Lizard> lizards;
    public Transform top;
    public Transform bottom;
    public BackgroundType type;

    void Start()
    {
        lizards.ForEach(lizard => lizard.gameObject.SetActive(EaSingleton<DynamicBackground>.instance.selectedBackground.type == type));
    }

    void OnDrawGizmos()
    {
        if (top && bottom)
            Debug.DrawLine(top.position, bottom.position, Color.red);
    }
}
