// Stand-in for the iTween tweening library: a small working replacement with the two calls the game
// makes. Each call adds a tween component that moves or scales the object to the target over the
// given seconds of scaled time, then removes itself.
using UnityEngine;

public class iTween : MonoBehaviour
{
    bool scaling;
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        Launch(target, false, position, time);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, true, scale, time);
    }

    static void Launch(GameObject target, bool scaling, Vector3 to, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.scaling = scaling;
        tween.from = scaling ? target.transform.localScale : target.transform.position;
        tween.to = to;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        Vector3 value = Vector3.Lerp(from, to, elapsed / duration);
        if (scaling)
        {
            transform.localScale = value;
        }
        else
        {
            transform.position = value;
        }
        if (elapsed >= duration)
        {
            Destroy(this);
        }
    }
}
