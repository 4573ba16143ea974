/*
 * Base class whose empty show, instant-show and hide hooks UIElement calls on its children.
 */
using UnityEngine;

public class UIAnim : MonoBehaviour
{
    public virtual void Show()
    {       
    }

    public virtual void ShowInstant()
    {      
    }

    public virtual void Hide()
    {
     
    }
}
