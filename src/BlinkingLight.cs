/*
 * Makes a light flicker in bursts: a burst of random intensities starts roughly every MaxDeltaTime
 * seconds, or on a public call, and ends by restoring the intensity read at startup.
 */
using UnityEngine;
using System.Collections;

public class BlinkingLight : MonoBehaviour
{
    public float MaxBlinkCount;
    public float MaxDeltaTime;
    public float MaxIntensive;
    public float MinIntensive;

    public Light Light;

    float _lastBlink;
    float _startIntensiv;
    float _minIntensiv;
    float _maxIntensiv;
    // Use this for initialization
    void Start()
    {
        _startIntensiv = Light.intensity;
    }

    void FixedUpdate()
    {
        // The random jitter is up to a fifth of MaxDeltaTime, so with MaxDeltaTime 5 a burst
        // starts after 4 to 5 seconds.
        if (Time.time - _lastBlink + Random.Range(0, MaxDeltaTime / 5.0f) > MaxDeltaTime)
        {
            _lastBlink = Time.time;
            StartCoroutine(Blink(MaxBlinkCount));
        }
    }

    IEnumerator Blink(float MaxCount)
    {
        float i = 0;
        float count = Random.Range(MaxCount/2.0f, MaxCount);
        // The float counter runs ceil(count) steps: count 3.4 gives 4 intensity changes, each held
        // for a random 0 to 0.3 s.
        while (i < count)
        {
            float t = Random.Range(MinIntensive, MaxIntensive);
            Light.intensity = t;
            yield return new WaitForSeconds(Random.Range(0, 0.3f));
            i++;
        }
        Light.intensity = _startIntensiv;
        yield return 0;
    }

    public void Blink()
    {
        if (Time.time - _lastBlink + Random.Range(MaxDeltaTime/3.0f, MaxDeltaTime) > MaxDeltaTime)
        {
            _lastBlink = Time.time;
            StartCoroutine(Blink(MaxBlinkCount));
        }
    }
}
