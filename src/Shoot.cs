/*
 * Builds a ball path from summed sine curves. x sums each curve's side bends and y each curve's
 * bounce arcs, amplitudes change linearly as t goes from 0 to 1, and z is always 0.
 */
using UnityEngine;

[System.Serializable]
public class Shoot {
	public Curve[] curves ;

	private float offx0;
	private float offx1;
	public float speedMultipler ;

	public Shoot(ShootProperties properties) {
		this.curves = new Curve[properties.curves.Length];
		for (int i = 0 ; i < properties.curves.Length ; i ++) {
			curves[i] = new Curve(properties.curves[i]);
		}
		speedMultipler = properties.speedMultiplier;
	
		CalculateOffsets();
	}

	void CalculateOffsets() {
		// The offsets are zeroed first because InterpolatePosition subtracts them; the computed
		// values make x start and end at 0.
		offx0 = 0 ;
		offx1 = 0 ;	
		offx0 = InterpolatePosition(0).x ;
		offx1 = InterpolatePosition(1).x ;

	}

	public Vector3 InterpolatePosition(float t) {
		float x = 0.0f;
		float y = 0.0f;
		float z = 0.0f;


		// y is 0 at t = 0 and t = 1, and Abs turns each sine half into an arc, so parableBounces 1
		// gives two arcs meeting the ground at t = 0.5. A decay of 0.5 halves an amplitude by t =
		// 1.
		foreach (Curve curve in curves ) {

			// combas
			
			x += Mathf.Sin(curve.combaNum * Mathf.PI * t + curve.combaOffset * Mathf.PI / 2) * Mathf.Lerp(curve.combaAmplitude, curve.combaAmplitude * (1 - curve.combaDecay), t);
			// parables
			
			y += Mathf.Sin((curve.parableBounces +1) * Mathf.PI * t) * Mathf.Lerp (curve.parableAmplitude, curve.parableAmplitude * (1 - curve.parableDecay), t);
		}
		// remove comba offset
		x -= Mathf.Lerp(offx0, offx1, t);
		

		return new Vector3(x, Mathf.Abs(y), z);
	}	

}
