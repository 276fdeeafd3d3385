using System;
using UnityEngine;

public class RR_ScreenState {

	public enum EScreenSize { _16to9, _3to2, _4to3 }

	// The ratio nearest to the screen's, whichever way the device is held.
	public static EScreenSize GetScreenSize()
	{
		float ratio = (float)Math.Max(Screen.width, Screen.height) / Math.Min(Screen.width, Screen.height);
		if (ratio > (16f / 9f + 3f / 2f) / 2f)
			return EScreenSize._16to9;
		if (ratio > (3f / 2f + 4f / 3f) / 2f)
			return EScreenSize._3to2;
		return EScreenSize._4to3;
	}
}
