/*
 * Tweens a RectTransform in from a hidden position and scale using DOTween. Awake records the
 * resting pose. When relative is set, hiddenPos is an offset that Awake turns into a point: a rest
 * position of (0,100) plus an offset of (0,-500) hides at (0,-400). Show snaps to the hidden pose
 * and tweens back, Hide tweens out, and ShowInstant uses zero-length tweens.
 */
using UnityEngine;
using DG.Tweening;

public class AppearAnim : UIAnim
{
    [SerializeField]
    Vector2 hiddenPos;

    [SerializeField]
    bool relative = true;
    [SerializeField]
    float time = 0.5f;
    [SerializeField]
    Ease ease = Ease.InOutQuad;

    Vector3 scaleOrig;
    [SerializeField]
    Vector3 hiddenScale = Vector3.one;

    Vector2 posOrig;
    RectTransform rt;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
        posOrig = rt.anchoredPosition;
        scaleOrig = transform.localScale;
        // Awake runs once, so the offset is added only once.
        if (relative)
            hiddenPos += posOrig;
    }

    public override void Show()
    {
        rt.anchoredPosition = hiddenPos;
        rt.DOAnchorPos(posOrig, time).SetEase(ease);
        transform.localScale = hiddenScale;
        transform.DOScale(scaleOrig, time).SetEase(ease);
    }

    public override void Hide()
    {
        rt.DOAnchorPos(hiddenPos, time).SetEase(ease);
        transform.DOScale(hiddenScale, time).SetEase(ease);
    }

    public override void ShowInstant()
    {
        rt.DOAnchorPos(posOrig, 0);
        transform.DOScale(scaleOrig, 0);
    }
}
