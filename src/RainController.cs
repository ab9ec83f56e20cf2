/*
 * At start, stays active with a chance of appearRate percent, since the roll is 0 to 99. If it
 * stays active, it turns off the background's ambient. Rain intensity then rises each frame by
 * rainSpeed per second.
 */
using DigitalRuby.RainMaker;
using UnityEngine;

public class RainController : MonoBehaviour
{
    public RainScript2D rain { get; set; }

    float intensity = 0;

    void Start()
    {
        rain = GetComponent<RainScript2D>();
        gameObject.SetActive(Random.Range(0, 100) < GameConfig.instance.rain.appearRate);

        if (isActiveAndEnabled)
        {
            EaSingleton<DynamicBackground>.instance.ambient.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        intensity += Time.deltaTime * GameConfig.instance.rain.rainSpeed;
        rain.RainIntensity = intensity;
    }
}
