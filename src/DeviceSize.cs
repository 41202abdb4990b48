/*
 * Sorts the main camera's aspect ratio into a fixed set of ratios once on Awake, and estimates the
 * physical screen diagonal to tell phones from larger devices. Both results are kept in static
 * fields, so other code can read them without a reference to this object.
 */
using UnityEngine;

public class DeviceSize : MonoBehaviour
{
	public enum ScreenAspect
	{
		ASPECT_3_2,
		ASPECT_4_3,
		ASPECT_5_3,
		ASPECT_16_9,
		ASPECT_16_10,
		ASPECT_80_47,
		ASPECT_128_69,
		ASPECT_128_75,
		ASPECT_427_240
	}

	private static float screenWidth;
	private static float screenHeight;

	public static double devSize;

	public static ScreenAspect m_curAspectRatio; 

	/// <summary>
	/// (W - aspect*H)/H equals W/H minus the camera aspect, so a ratio matches when it lies within
	/// 0.02 of the aspect. Camera.main must exist.
	/// </summary>
	static bool isAspectRatio (int W, int H) {
		if ( (Mathf.Abs ( ( W - Camera.main.aspect * H ) / H ) <= 0.02f) ) 
			return true;
		else
			return false;
	}

	/// <summary>
	/// The checks run in order with no early exit, so the last match wins. Close ratios overlap: an
	/// aspect of 1.778 matches both 16:9 and 427:240 (1.779) and ends as 427:240. With no match,
	/// the field keeps its previous value.
	/// </summary>
	void detectAspectRatio() {
		if (isAspectRatio (3,2)) {
			m_curAspectRatio = ScreenAspect.ASPECT_3_2;
		}

		if (isAspectRatio (4,3)) {
			m_curAspectRatio = ScreenAspect.ASPECT_4_3;
		}

		if (isAspectRatio (5,3)) {
			m_curAspectRatio = ScreenAspect.ASPECT_5_3;
		}

		if (isAspectRatio (16,9)) {
			m_curAspectRatio = ScreenAspect.ASPECT_16_9;
		}

		if (isAspectRatio (16,10)) {
			m_curAspectRatio = ScreenAspect.ASPECT_16_10;
		}

		if (isAspectRatio (80,47)) {
			m_curAspectRatio = ScreenAspect.ASPECT_80_47;
		}

		if (isAspectRatio (128,69)) {
			m_curAspectRatio = ScreenAspect.ASPECT_128_69;
		}

		if (isAspectRatio (128,75)) {
			m_curAspectRatio = ScreenAspect.ASPECT_128_75;
		}

		if (isAspectRatio (427,240)) {
			m_curAspectRatio = ScreenAspect.ASPECT_427_240;
		}
	}

	public static bool isPhone()
	{
		screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
		screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;

		// Takes the diagonal by Pythagoras from width and height after each pixel count is divided
		// by its DPI. Sizes of 3 and 5 give about 5.83, which counts as a phone. The result is
		// also kept in devSize.
		devSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));

		if (devSize > 6.5) {
			return false;
		}
		else {
			return true;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad (this.gameObject);

		detectAspectRatio ();
	}

	void Start()
	{
		Debug.Log ("Aspect Ratio: " + m_curAspectRatio);
	}
}
