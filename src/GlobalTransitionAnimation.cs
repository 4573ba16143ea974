/*
 * Plays a page-curl transition over a screenshot of the screen. Animate, which is also triggered
 * by releasing T, starts TakeSnapshot, and TakeSnapshot ignores new calls while a run is in
 * progress. It captures the rendered frame into a new texture shown by animationImage, then pulls
 * the CUIImage's two control-point curves toward their first points. The first run saves both
 * curves as JSON, and later runs restore them so every run starts from the same shape.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class GlobalTransitionAnimation : MonoBehaviour 
{

	public Image animationImage;
	public Texture2D texture;
	public CUIImage curlyImage;

	bool animating;

	private void Start()
	{
		animationImage.enabled = false;
	}

	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.T))
			Animate();
	}

	public void Animate()
	{
		curlyImage.enabled = true;
		StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
	}

	string original0 = string.Empty;
	string original1 = string.Empty;

	public IEnumerator TakeSnapshot(int width, int height)
	{
		if(animating == false)
		{
			animationImage.enabled = false;
			animating = true;
			// ReadPixels reads the current render target, so it has to wait until the frame is
			// fully rendered.
			yield return new WaitForEndOfFrame();

			// The previous snapshot's sprite and texture are destroyed before being replaced, so
			// repeated runs do not keep old copies alive.
			Destroy(animationImage.sprite);
			Destroy(texture);
			texture = new Texture2D(width, height, TextureFormat.RGB24, true);
			texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			texture.Apply();

			Sprite spr = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
			animationImage.sprite = spr;
			animationImage.enabled = true;

			Vector3_Array2D aux0 = curlyImage.refCurvesControlRatioPoints[0];
			Vector3_Array2D aux1 = curlyImage.refCurvesControlRatioPoints[1];

			if(original0 == string.Empty)
			{
				original0 = JsonUtility.ToJson(aux0);
				original1 = JsonUtility.ToJson(aux1);

			}
			else
			{
				// FromJson builds new objects, so the saved JSON still holds the untouched
				// starting curves for the next run.
				aux0 = JsonUtility.FromJson<Vector3_Array2D>(original0);
				aux1 = JsonUtility.FromJson<Vector3_Array2D>(original1);
				curlyImage.refCurvesControlRatioPoints[0] = aux0;
				curlyImage.refCurvesControlRatioPoints[1] = aux1;
				curlyImage.UpdateCurveControlPointPositions();
				curlyImage.Refresh();
			}



			Vector3 startPosition0 = aux0.array[0];
			Vector3 startPosition1 = aux1.array[0];
			// The first curve collapses toward its first point at mid-height; the second collapses
			// toward its own first point.
			startPosition0.y = 0.5f;



			// Timer starts at the begining of the animation
            float timer = 1;

            // The timer falls by 0.75 per second, so a run lasts about 1.33 s. Curve 0 uses the
            // factor (1-timer)*3, which reaches the clamp of 1 once the timer is at or below 2/3,
            // while curve 1 uses 1-timer. Each step lerps from the already moved points.
            while (timer > 0.0f)
            {
                for (int i = 0; i < aux0.array.Length; i++)
                {
                	aux0.array[i] = Vector3.Lerp(aux0.array[i], startPosition0, ((1 - timer) * 3));
                    aux1.array[i] = Vector3.Lerp(aux1.array[i], startPosition1, 1 - timer);
                }

				curlyImage.refCurvesControlRatioPoints[0] = aux0;
				curlyImage.refCurvesControlRatioPoints[1] = aux1;

				curlyImage.UpdateCurveControlPointPositions();
				curlyImage.Refresh();

				yield return new WaitForEndOfFrame();
                timer -= Time.deltaTime * 0.75f;
            }

			animating = false;
		}
	}
}
