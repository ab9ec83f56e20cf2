/*
 * Group of DoveObject children on a ground tile. TriggerDove makes each active dove within the
 * configured horizontal distance of the player fly away, with a sound on the BloodMoon background.
 * Active resets every dove to a visible, unanimated spot sprite.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Dove : MonoBehaviour {
    private List<DoveObject> _doves;

    public List<DoveObject> doves {
        // Child doves are fetched once and cached. An empty cache counts as unset, so a group with
        // no doves searches its children again on every access.
        get { return (_doves == null || _doves.Count == 0 ? (_doves = GetComponentsInChildren<DoveObject>().ToList()) : _doves); }
    }

    public void TriggerDove() {
        var haveDove = false;
        
        doves.ForEach(dv => {
            if (!dv.isActiveAndEnabled)
                return;
            
            if (Mathf.Abs(dv.transform.position.x - PlayerController.instance.transform.position.x) <= EditorSingleton<GameConfig>.instance.background.doveFlyAwayDistance) {
                haveDove = true;
                dv.FlyAway();   
            }
        });
        
        if(haveDove && EaSingleton<DynamicBackground>.instance.selectedBackground.type == BackgroundType.BloodMoon)
            EaAudio.Play(EaAudioList.Dove_FlyUp);
    }

    public void Active() {
        doves.ForEach(dv => {
            dv.gameObject.SetActive(true);
            dv.doveAnimator.enabled = false;
            dv.doveRenderer.sprite = EditorSingleton<GameConfig>.instance.background.doveSpot;
        });
    }
}
