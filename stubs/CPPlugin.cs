// Stand-in for the cross-promotion plug-in (CPPlugin; the scripts also name its namespace
// CrossPromotionInternal): a plain stand-in that logs showing and hiding its ad button.
using UnityEngine;

namespace CrossPromotionInternal
{
}

public class CPPlugin
{
    public static readonly CPPlugin instance = new CPPlugin();

    public void ShowAdButton()
    {
        Debug.Log("CrossPromo: ad button shown");
    }

    public void HideAdButton()
    {
        Debug.Log("CrossPromo: ad button hidden");
    }
}
