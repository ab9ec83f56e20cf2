/*
 * Keeps a row of ground tiles endless by moving tiles from one end to the other. A tile is moved
 * once it is more than 1.5 tile widths (offset) from this object, on the side away from the
 * player's binding direction. It is moved numberOfSheet widths the other way, mirrored, and its
 * doves are reset. A coroutine also spawns a pooled coin near the player at the configured coin
 * rate.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EasyEditor;
using UnityEngine;

public class DynamicGround : MonoBehaviour {
    public List<Ground> grounds;
    public float offset;
    public float coinSpawnMinPos;
    public float coinSpawnMaxPos;
    public float numberOfSheet = 3;

    IEnumerator Start() {
        while (true) {
            yield return new WaitForSeconds(EditorSingleton<GameConfig>.instance.game.spawnCoinRate);

            var coin = EaPool.GetPool(EaPoolList.Coin);
            
            // The integer Random.Range(0, 2) gives 0 or 1, which picks left or right. The coin's x
            // becomes the player's x plus or minus a random distance between coinSpawnMinPos and
            // coinSpawnMaxPos.
            var dir = Random.Range(0, 2) == 0 ? -1 : 1;
            
            coin.transform.position = coin.transform.position.set(PlayerController.instance.transform.position.x +
                                                                  Random.Range(coinSpawnMinPos, coinSpawnMaxPos) *
                                                                  dir);
        }
    }

    void Update() {
        switch (PlayerController.instance.bindingDirection) {
            case MoveDirection.Left:
                grounds.ForEach(g => {
                    if (g.transform.position.x >= this.transform.position.x + (offset * 1.5f)) {
                        // Tiles with doves are mirrored by switching their y rotation between 0
                        // and 180 degrees, so their child doves mirror with them. Tiles without
                        // doves only flip their sprite.
                        if (g.doves.Count != 0)
                            g.transform.rotation =
                                Quaternion.Euler(0, g.transform.rotation.eulerAngles.y <= float.Epsilon ? 180 : 0, 0);
                        else
                            g.spriteRenderer.flipX = !g.spriteRenderer.flipX;

                        // Example: with offset 10, numberOfSheet 3 and this object at x 0, a tile
                        // at x 15 or more jumps back 30 units, to x -15 or more.
                        g.transform.position =
                            g.transform.position.set(g.transform.position.x - numberOfSheet * offset);


                        g.doves.ForEach(d => d.Active());
                    }
                });
                break;

            case MoveDirection.Right:
                grounds.ForEach(g => {
                    if (transform.position.x >= g.transform.position.x + (offset * 1.5f)) {
                        if (g.doves.Count != 0)
                            g.transform.rotation =
                                Quaternion.Euler(0, g.transform.rotation.eulerAngles.y <= float.Epsilon ? 180 : 0, 0);
                        else
                            g.spriteRenderer.flipX = !g.spriteRenderer.flipX;

                        g.doves.ForEach(d => d.Active());

                        g.transform.position =
                            g.transform.position.set(g.transform.position.x + (numberOfSheet * offset));
                    }
                });
                break;
        }
    }
}
