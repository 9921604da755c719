// Stand-in for the MobileAppTracking plugin's MATBinding: a tracking service that logs what it is told.
using UnityEngine;

public static class MATBinding
{
	public static void Init(string advertiserId, string conversionKey)
	{
		Debug.Log("MATBinding.Init: advertiserId=" + advertiserId);
	}

	public static void MeasureSession()
	{
		Debug.Log("MATBinding.MeasureSession");
	}
}
