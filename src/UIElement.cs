/*
 * Shows and hides a UI object whose children carry UIAnim components, and keeps the object active
 * until their DOTween tweens end. Show cancels any pending hide and activates the object. It then
 * plays each child's Show for popups, or ShowInstant otherwise. Hide plays each child's Hide, then
 * deactivates the object once no child transform is tweening.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This class controls the visibility of a 'Canvas' that needs
/// fade in/out functionality
/// </summary>
public class UIElement : MonoBehaviour
{

	public bool instantiated;
	public bool isPopUp;
	Coroutine hideRT;

	public virtual void Show() {
		CancelAnims();		
		gameObject.SetActive (true);
		if (isPopUp)
		{
    		foreach(var v in GetComponentsInChildren<UIAnim>()) { v.Show(); }
		}
		else
		{
    		foreach(var v in GetComponentsInChildren<UIAnim>()) { v.ShowInstant(); }
		}
	}

	public virtual void Hide() {
		// StartCoroutine fails on an inactive GameObject, so hiding an element that is already
		// hidden stops here.
		if (!(gameObject.activeInHierarchy)) { return; }
		CancelAnims ();
        foreach (var v in GetComponentsInChildren<UIAnim>()) {
            v.Hide();
        }
        hideRT = StartCoroutine(WaitToHide());        
	}
    
	IEnumerator WaitToHide() {
		while (SomeChildAnimating ()) {
			yield return new WaitForEndOfFrame ();
		}
		gameObject.SetActive(false);
	}

	void CancelAnims() {
		// Stopping the pending hide keeps a Show that comes during a fade-out from being
		// deactivated later.
		if (hideRT != null) {
			StopCoroutine(hideRT);
			hideRT = null;
		}
		foreach(var v in GetComponentsInChildren<UIAnim>()) {
			v.transform.DOKill();
		}
	}

	bool SomeChildAnimating() {
		foreach(var v in GetComponentsInChildren<UIAnim>()) {
			if (v.transform.IsTweening()) { return true; }
		}
		return false;
	}
    
}
