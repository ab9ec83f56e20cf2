/*
 * Once at start, activates its windmills only if the selected background type matches type, and
 * deactivates them otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindMillManager : MonoBehaviour
{
    public List<WindMill> windMills;
    public BackgroundType type;

    void Start()
    {
        windMills.ForEach(wm => wm.gameObject.SetActive(type == EaSingleton<DynamicBackground>.instance.selectedBackground.type));
    }
}
