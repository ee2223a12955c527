/*
 * Runs the native cat-face detector on a Color32 buffer. It first makes sure OpenCV is loaded
 * through its Android Java loader, then pins the managed array so native code can read it in
 * place. It calls the plugin and wraps the results in PluginReturnValue and then
 * CatFaceDetectResult. PluginReturnValue rounds the time and score and zeroes the score when
 * nothing was detected, so an undetected face falls into the lowest rank.
 */
using UnityEngine;
using System;

using System.Runtime.InteropServices;

public class CatFaceDetector : MonoBehaviour 
{
	
	[DllImport ("hello-jni")] 
	private static extern void cppDetectCatFace (System.IntPtr colors, int width, int height, ref double out_timecost, ref bool out_detected, ref double out_dfValue, ref int out_colorType);
	
	/// <summary>
	/// Set only after initDebug returns true, so a failed load is tried again on the next
	/// detection.
	/// </summary>
	private static bool inited = false;
	
	/// <summary>
	/// Exceptions from the Java call reach the caller of detectCatFace.
	/// </summary>
	private static void ensureInited() {
		if (!inited) {
			try {
				print ("DEV:try to load org.opencv.android.OpenCVLoader...");

				AndroidJavaClass javaclass = new AndroidJavaClass ("org.opencv.android.OpenCVLoader");
				
				if (javaclass.CallStatic<bool> ("initDebug")) {
					print ("DEV:org.opencv.android.OpenCVLoader.initDebug() OK.");

					inited = true;
				}
				
			} catch (Exception e) {
				throw e;
			}
		}
	}

	/**
	 * 猫の顔を探知するメソッド
	 **/
	public static CatFaceDetectResult detectCatFace (ref Color32[] pixels, int width, int height)
	{
		ensureInited();
		
		// Pinning stops the garbage collector from moving the array while native code holds its
		// address; the finally block frees the handle on both success and failure.
		GCHandle pinnedArray = GCHandle.Alloc (pixels, GCHandleType.Pinned);
		IntPtr pointer = pinnedArray.AddrOfPinnedObject ();
		
		/** return values */
		double out_timecost = 0;
		bool out_detected = false;
		double out_dfValue = 0;
		int out_colorType = 0;
		
		try
		{
			// ref requires these locals to be assigned beforehand; the plugin reports its results
			// through them.
			cppDetectCatFace (pointer , width, height, ref out_timecost, ref out_detected, ref out_dfValue, ref out_colorType);
		}
		catch (Exception e)
		{
			Debug.Log ("DEV: 猫顔検出Plugin実行失敗。");
			throw e;
		}
		finally
		{
			pinnedArray.Free ();
		}
		
		
		PluginReturnValue returnValue = new PluginReturnValue (out_timecost, out_detected, out_dfValue, out_colorType);
		Debug.Log ("DEV: " + returnValue.ToString ());
		
		CatFaceDetectResult result = new CatFaceDetectResult (returnValue);
		
		return result;
	}

}


public class PluginReturnValue {
	public const int COLOR_TYPE_NONE = 0;
	public const int COLOR_TYPE_WHITE = 1;
	public const int COLOR_TYPE_GRAY = 2;
	public const int COLOR_TYPE_BLACK = 3;
	public const int COLOR_TYPE_MIKE = 4;
	public const int COLOR_TYPE_PINK = 5;
	public const int COLOR_TYPE_BLUE = 6;
	
	public const int COLOR_NOT_FOUND = 999;
	
	public double timecost;
	public bool detected;
	public double dfValue;
	public int colorTypeCode;
	
	public PluginReturnValue (double timecost, bool detected, double dfValue, int colorTypeCode) {
		// The time is kept to 2 decimals and the score to 4, using Math.Round's default
		// round-half-to-even.
		this.timecost = formatedDouble (timecost,2);
		this.detected = detected;
		this.dfValue = (detected)? formatedDouble (dfValue ,4) : 0;//Not Detected時dfvalueが変な値返すので強制的に０に代入。
		this.colorTypeCode = colorTypeCode;
	}
	
	public override string ToString () {
		
		// With an empty separator, the fields are joined only by their leading spaces.
		string separator = "";
		
		string result = "「検出結果」";
		result += separator + " 検出:" + this.detected.ToString ();
		result += separator + " 時間:" + this.timecost.ToString () + "s";
		result += separator + " DF値:" + this.dfValue.ToString () + "df";
		result += separator + " 色コード:" + this.colorTypeCode.ToString ();
		
		return result;
	}
	
	
	private static double formatedDouble (double n, int digitReserved) {
		return System.Math.Round(n, digitReserved);
	}
	
}
