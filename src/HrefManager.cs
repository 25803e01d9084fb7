/*
 * Opens a web address when a link in the TextPic on the same object is clicked. The click handler
 * is attached while the object is enabled and removed when it is disabled. The clicked href name
 * is looked up in the list of name and URL pairs set in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI.Extensions;

public class HrefManager : MonoBehaviour
{
    public List<HyperLinkDetails> hyperLinkDetails = new List<HyperLinkDetails>();
    void OnEnable()
    {
        this.gameObject.GetComponent<TextPic>().onHrefClick.AddListener(OnHrefClick);
    }

    void OnDisable()
    {
        this.gameObject.GetComponent<TextPic>().onHrefClick.RemoveListener(OnHrefClick);

    }

    void OnHrefClick(string hrefName)
    {
        Debug.Log("Click on the " + hrefName);
        // Only the first entry whose name matches is opened, and a name with no match does
        // nothing.
        for (int i = 0; i < hyperLinkDetails.Count; i++)
        {
            if (hyperLinkDetails[i].hyperlinkName == hrefName)
            {
                Application.OpenURL(hyperLinkDetails[i].hyperlinkURL);
                break;
            }
        }
    }
}

[System.Serializable]
public class HyperLinkDetails
{
    public string hyperlinkName;
    public string hyperlinkURL;
}
