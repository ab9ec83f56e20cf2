/*
 * Singleton that fixes the camera's aspect ratio and eases the camera's x toward the player. Its
 * two callbacks open the shop or the menu panel and switch the UI canvas sorting layer.
 */
using DG.Tweening;
using EasyEditor;
using UnityEngine;

public class CameraAspect : EaSingleton<CameraAspect> {
    public float dampen { get; set; } = 1;
    public float speed;
    
    void Start() {
        GetComponent<Camera>().aspect = 2.055555555555556f;
    }

    void Update() {
        // dampen grows by speed per second and is used as the Lerp factor, which clamps at 1. A
        // lowered dampen makes the follow ease in again, and the follow is exact once dampen
        // reaches 1.
        dampen += Time.deltaTime * speed;
        transform.position = Vector3.Lerp(transform.position, transform.position.set(PlayerController.instance.transform.position.x), dampen);
    }

    public void OnFocusComplete() {
        EaSingleton<UI>.instance.shopPanel.SetActive(true);
        EaSingleton<UI>.instance.canvas.sortingLayerName = EaSingleton<UI>.instance.focusRendering;
    }

    public void OnUnFocusComplete() {
        EaSingleton<UI>.instance.menuPanel.SetActive(true);
        EaSingleton<UI>.instance.canvas.sortingLayerName = EaSingleton<UI>.instance.unFocusRendering;
    }
}
