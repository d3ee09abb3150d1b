/*
 * Static pass-throughs to Unity's Time.timeScale setter and the scaled Time.deltaTime.
 */
using UnityEngine;

public static class SelnobexTime
{
    public static void SetTimeScale(float _scale)
    {
        Time.timeScale = _scale;
    }

    public static float GetWorldSpeed()
    {
        return Time.deltaTime;
    }
}
