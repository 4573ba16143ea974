/*
 * Fades this object's Image to fully opaque on Show and fully transparent on Hide, using a DOTween
 * tween of the configured length and easing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class FadeAnim : UIAnim {
	Image im;

	[SerializeField] float time = 1;
	[SerializeField] Ease ease = Ease.InOutQuad;

	void Awake() {
		im = GetComponent<Image>();
	}

	public override void Show() {
		im.DOFade(1, time).SetEase(ease);
	}

	public override void Hide() {
		im.DOFade(0, time).SetEase(ease);
	}
}
