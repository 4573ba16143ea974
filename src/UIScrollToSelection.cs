using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scroll Rect content that will make content scroll so that given 'selection' is in top of the 'view'.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class UIScrollToSelection : MonoBehaviour
{
    /// <summary>
    /// 'Look-at' speed when finding selected child
    /// </summary>
    public float scrollSpeed = 10f;

    /// <summary>
    /// Auto-assigned 'ScrollRect' that will be scrolled.
    /// </summary>
    [SerializeField]
    public ScrollRect m_ScrollRect;

    /// <summary>
    /// Transform of the 'ScrollRect' used when calculating position.
    /// </summary>
    [SerializeField]
    RectTransform m_RectTransform;

    /// <summary>
    /// Content-RectTransform of the 'ScrollRect' that will be scrolled
    /// </summary>
    [SerializeField]
    RectTransform m_ContentRectTransform;

    /// <summary>
    /// Current selected child transform
    /// </summary>
    [SerializeField]
    RectTransform m_SelectedRectTransform;

    /// <summary>
    /// The child to bring into view. It must be a direct child of the content, or the update does
    /// nothing.
    /// </summary>
    [SerializeField]
    GameObject selected;
    
    /// <summary>
    /// Invoked when the scroll completes or the target is already in view, just before the
    /// component disables itself.
    /// </summary>
    [SerializeField]
    public System.Action Finished;

    [SerializeField]
    float acum = 0;
    Vector2 initialPos;

    /// <summary>
    /// init is reset by SelectGameObject, so initialPos is taken on the first update of each
    /// selection and the lerp starts from where the content is then.
    /// </summary>
    [SerializeField]
    bool init = false;
    [SerializeField]
    int offset = 0;

    #region Awake
    void Awake()
    {
        m_ScrollRect = GetComponent<ScrollRect>();        
        m_ContentRectTransform = m_ScrollRect.content;      
    }
    #endregion

    #region Update
    void Update()
    {
        UpdateScrollToSelected();
    }
    #endregion

    #region internal
    /// <summary>
    /// Runs each frame while enabled. Values are in content units: scrollValue is how far the
    /// content has scrolled, and min and max bound the band where the selection counts as visible.
    /// </summary>
    void UpdateScrollToSelected()
    {
        if ( selected == null) { return; }
        //bug when removing card from fluor list
        if (selected.transform.parent != m_ContentRectTransform.transform) { return; }

       
        //store pos only once
        if (init == false)
        {
            initialPos = m_ScrollRect.normalizedPosition;
            init = true;
        }




        // Get rectransform of the selection item 
        m_SelectedRectTransform = selected.GetComponent<RectTransform>();

        // Calculate difference between this and scroll-rects transform
        Vector3 difference = m_RectTransform.localPosition - m_SelectedRectTransform.localPosition;
        // apply an additional offset
        difference.y += offset;

        // Calculate what the hight of scroll-rects content actually is
        // !! NOTE !! Content preferably uses 'ContentSizeFitter' that will update
        //            the items instantaneously.
        float contentHeightAmount =
            m_ContentRectTransform.rect.height - m_RectTransform.rect.height;

        // Calculate how much we want to increase scroll-rects scroll amount.
        float scroll = 
            m_ContentRectTransform.rect.height - difference.y;


        // Calculate how much scroll-rects content is already scrolled.
        float scrollValue =
            m_ScrollRect.normalizedPosition.y * contentHeightAmount;


        // Calculate maximum viewport value and minimum viewport value
        float min =
            scrollValue - m_SelectedRectTransform.rect.height /2 + m_RectTransform.rect.height;


        float max =
            scrollValue + m_SelectedRectTransform.rect.height /2;


        // Calculate final normalized scroll value for scroll-rects scrollPosition property.
        if (scroll > min)
        {
            // Target normalized y = (scrollValue + overshoot) / contentHeightAmount. For example,
            // content 1000 and view 400 give 600; scrollValue 300 with overshoot 60 gives 360 /
            // 600 = 0.6.
            float scr = scroll -min;
            float scr2 = scrollValue + scr;
            float scr3 = scr2 / contentHeightAmount;

            // Uses unscaled time, so the lerp ignores Time.timeScale. At speed 2, acum reaches 1
            // in about half a second.
            acum += scrollSpeed * Time.unscaledDeltaTime;

            m_ScrollRect.normalizedPosition =
                Vector2.Lerp(initialPos, new Vector2(0, scr3), acum);

            if (acum >= 1)
            {
                Done();
            }
        }
        else if (scroll < max)
        {

            float scr = scroll -max;
            float scr2 = scrollValue + scr;
            float scr3 = scr2 / contentHeightAmount;

            acum += scrollSpeed * Time.unscaledDeltaTime;

            m_ScrollRect.normalizedPosition =
                Vector2.Lerp(initialPos, new Vector2(0, scr3),acum);
            if (acum >= 1)
            {
                Done();
            }
        }
        else
        {
            Done();
        }
    }
    #endregion
    #region externals

    /// <summary>
    /// Enables the component and restarts the lerp from zero. offset shifts the target vertically
    /// in local units.
    /// </summary>
    public void SelectGameObject(GameObject go, int offset, float speed = 2)
    {
        enabled = true;
        selected = go;
        acum = 0;
        init = false;
        scrollSpeed = speed;
        this.offset = offset;
    }

    void Done()
    {
        if (Finished != null) { Finished(); }
        // Disabling stops Update, so the selection is not chased again until the next
        // SelectGameObject.
        enabled = false;
    }
    #endregion
}
