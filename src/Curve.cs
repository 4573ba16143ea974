/*
 * Turns the ranges in a CurveProperties into one concrete set of parable and comba values at
 * construction. The values stay fixed afterwards, and the properties are kept alongside them.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

[Serializable]
public class Curve {
	CurveProperties properties;
    public int parableBounces;
    public float parableAmplitude;
    public float parableDecay;
    public int combaNum;
    public float combaAmplitude;
    public float combaDecay;
    public float combaOffset;

    public Curve(CurveProperties properties){
		this.properties = properties;
		parableBounces = properties.parableBounces.GetSample();
		parableAmplitude = properties.parableAmplitude.GetSample();
		parableDecay = properties.parableDecay.GetSample();
		combaNum = properties.combaNum.GetSample();
		combaAmplitude = properties.combaAmplitude.GetSample();
		combaDecay = properties.combaDecay.GetSample();
		combaOffset = properties.combaOffset.GetSample();
	}
}
