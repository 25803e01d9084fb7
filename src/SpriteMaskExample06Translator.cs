/*
 * Swings target around its starting local position by max minus min, scaled by the sine of time.
 * It reaches the full difference on either side, and z is set to zero.
 */
using UnityEngine;

public class SpriteMaskExample06Translator : MonoBehaviour {
    public Transform target;

    public Vector2 min;
    public Vector2 max;
    Vector2 basePosition;
    Vector2 deltaPosition;

    void Start()
    {
        basePosition = target.localPosition;

        deltaPosition = max - min;
    }

    void Update()
    {
        float t = Mathf.Sin(Time.time);

        Vector2 applyPosition = deltaPosition;
        applyPosition.Scale(new Vector2(t, t));

        target.localPosition = basePosition + applyPosition;
    }
}
