// Stand-in for the UI extensions' TextPic: a Text with an onHrefClick event. Nothing is drawn; a click
// on a link is the host invoking the event with the link's name.
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    public class TextPic : Text
    {
        public UnityEvent<string> onHrefClick = new UnityEvent<string>();
    }
}
