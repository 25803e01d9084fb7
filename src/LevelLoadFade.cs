using System.Collections;
using UnityEngine;

/// <summary>
/// Screen fade: FadeAndLoadLevel2 fades to the colour and, when fadeIn is set, back again over the
/// length, then removes its own object.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
    public Color fadeColor;

    public void FadeAndLoadLevel2(Color color, float fadeLength, bool fadeIn)
    {
        fadeColor = color;
        fadeColor.a = 0;
        StartCoroutine(Fade(fadeLength, fadeIn));
    }

    IEnumerator Fade(float fadeLength, bool fadeIn)
    {
        float half = fadeIn ? fadeLength / 2 : fadeLength;
        for (float t = 0; t < fadeLength; t += Time.deltaTime)
        {
            fadeColor.a = t < half ? t / half : 1 - (t - half) / half;
            yield return null;
        }
        Destroy(gameObject);
    }
}
