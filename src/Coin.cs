/*
 * Pooled coin that hides itself after a timed fade. If a CoinCollector trigger touches it first,
 * it credits the configured bonus, spawns a pooled collector effect where it was, and refreshes
 * the money display.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Coin : MonoBehaviour {
    public float tweenDuration;
    public List<DOTweenAnimation> tweens;

    void OnEnable() {
        StartCoroutine(SelfDisable());
    }

    void OnTriggerEnter(Collider other) {
        if (other.CompareTag("CoinCollector")) {
            StopAllCoroutines();

            gameObject.SetActive(false);
            EaAudio.Play(EaAudioList.Collect);
            EaSerializable<GameData>.instance.money += EditorSingleton<GameConfig>.instance.game.coinBonus;

            var collector = EaPool.GetPool(EaPoolList.Collector);
            collector.transform.position = transform.position;

            EaSingleton<UI>.instance.UpdateMoney();
        }
    }

    IEnumerator SelfDisable() {
        // The coin's lifetime reuses spawnCoinRate, the same wait DynamicGround uses between
        // spawns. After it, the tweens play for tweenDuration before the coin hides.
        yield return new WaitForSeconds(EditorSingleton<GameConfig>.instance.game.spawnCoinRate);
        tweens.ForEach(t => {
            t.DOPlay();
        });
        yield return new WaitForSeconds(tweenDuration);
        gameObject.SetActive(false);
    }
}
