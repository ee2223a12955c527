/*
 * Static screen helpers for placing web views: the two properties return Unity's Screen height and
 * width in pixels, unchanged.
 */
using System;
using UnityEngine;

/// <summary>
/// Helper to generate native API.
/// </summary>
public class UniWebViewHelper {

    /// <summary>
    /// Deprecated: This method is deprecated in ver1.7.0. There is no need to check retina on iOS any more as we take the
    /// screen scale as physical factor and it works fine everywhere. Please use ScreenHeight() and ScreenWidth() instead.
    /// </summary>
	[Obsolete("RunningOnRetinaIOS() is deprecated in ver1.7.0. Use ScreenHeight() and ScreenWidth() and set inset based on that instead.", true)]
	public static bool RunningOnRetinaIOS() {
		// The Obsolete error flag stops any call from compiling, so callers must use screenHeight
		// and screenWidth instead.
		return false;
	}

    /// <summary>
    /// Helper method to get the corrent screen height with screen scale in Unity.
    /// </summary>
    /// <value>The screen height according to scale.</value>
    public static int screenHeight {
        get {
            // No scaling is applied, so the value counts pixels exactly as Unity reports them.
            return Screen.height;
        }
    }

    /// <summary>
    /// Helper method to get the corrent screen width with screen scale in Unity.
    /// </summary>
    /// <value>The screen width according to scale.</value>
    public static int screenWidth {
        get {
            return Screen.width;
        }
    }
}
