/*
 * A confirmation popup whose four texts come from localization IDs, either the given IDs or the
 * defaults, set together with a callback. Close passes the user's choice to that callback, if
 * there is one, and then hides the popup.
 */
using UnityEngine;

public class ConfirmPopup : UIElement
{
    public LocalizedText title;
    public LocalizedText content;
    public LocalizedText confirm;
    public LocalizedText cancel;

    PopUpCallback callback;

    public void Setup(string titleID, string contentID, PopUpCallback cb, string confirmID, string cancelID)
    {
        title.ID = titleID;
        content.ID = contentID;
        confirm.ID = confirmID;
        cancel.ID = cancelID;
        callback = cb;
    }

    public void Setup(PopUpCallback cb)
    {
        title.ID = "CONFIRMTITLE";
        content.ID = "CONFIRMCONTENT";
        confirm.ID = "CONFIRM";
        cancel.ID = "CANCEL";
        callback = cb;
    }

    /// <summary>
    /// v is the user's answer and goes straight to the callback; the popup hides either way.
    /// </summary>
    public void Close(bool v)
    {
        if (callback != null)
            callback(v);
        Hide();
    }
}
