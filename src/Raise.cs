/*
 * On start, uses DOTween to move its RectTransform to a new anchored height and scale it over time
 * with the chosen ease, while spinning it about y without end.
 */
using UnityEngine;
using DG.Tweening;

public class Raise : MonoBehaviour {

    public float newPos;
    public float newScale = 0.25f;
    public float time = 0.5f;
    public Ease ease;

    // Use this for initialization
    void Start () {
        GetComponent<RectTransform>().DOAnchorPosY(newPos, time).SetEase(ease);
        GetComponent<RectTransform>().DOScale(newScale, time).SetEase(ease);
        // Each loop adds another 90 degrees, so it turns a quarter turn per third of time.
        GetComponent<RectTransform>().DORotate(Vector3.up * 90.0f, time / 3.0f).SetLoops(-1, LoopType.Incremental);

    }
}
