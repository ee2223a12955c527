/*
 * Turns the detector plugin's raw colour code and df score into game values: a colour label, a 1
 * to 5 star count, a fish cost and a numeric birth colour code. The score is bucketed once by
 * getCatRateRank, and that rank indexes both the star and fish tables. Missing or none colour
 * codes get a random label, and the blue-gray label also picks its birth code at random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * 猫の顔を探知検出の結果。
 **/
[Serializable]
public class CatFaceDetectResult {

	public string colorType; //think like Enum.
	public int catRateStarCount;
	public int fishNeed;
	public int colorCodeForBirth;

	
	/// <summary>
	/// Fields are derived in this order so colorCodeForBirth comes from the label just chosen, even
	/// when that label was random.
	/// </summary>
	public CatFaceDetectResult (PluginReturnValue pluginReturnValue) {
		this.colorType = generateColorType (pluginReturnValue.colorTypeCode);
		this.catRateStarCount = getStarCount (pluginReturnValue.dfValue);
		this.fishNeed = getFishNeed (pluginReturnValue.dfValue);
		this.colorCodeForBirth = getColorCodeForBirth(this.colorType);

		Debug.Log ("DEV: pluginReturnValue.dfValue" + pluginReturnValue.dfValue + " getCatRateRank " + getCatRateRank (pluginReturnValue.dfValue));
	}

	public int FinishCameraTutorial
	{
		get{
			return LoadDataBase<UserData>.Instance.status.cameraTutorial;
		}
	}
	
	private static string generateColorType(int pluginReturnColorCode) {
		
		switch (pluginReturnColorCode) {
			
		// The not-found and none codes each pick one of the four labels uniformly; any code not
		// listed throws.
		case PluginReturnValue.COLOR_NOT_FOUND:
			Debug.Log ("================ Color of this cat is [NOT_FOUND] ");
			string[] options = new string[]{"青・灰", "黒", "茶", "白"};
			System.Random randomF = new System.Random();
			return options[randomF.Next (0,options.Length)];
			
		case PluginReturnValue.COLOR_TYPE_NONE:
			string[] options2 = new string[]{"青・灰", "黒", "茶", "白"};
			System.Random randomF2 = new System.Random();
			return options2[randomF2.Next (0,options2.Length)];
			
		case PluginReturnValue.COLOR_TYPE_GRAY:
			return "青・灰";
			
		case PluginReturnValue.COLOR_TYPE_BLUE:
			return "青・灰";
			
		case PluginReturnValue.COLOR_TYPE_BLACK:
			return "黒";
			
		case PluginReturnValue.COLOR_TYPE_MIKE:
			return "茶";

		// Pink gets the same label as the mike code.
		case PluginReturnValue.COLOR_TYPE_PINK:
			return "茶";
			
		case PluginReturnValue.COLOR_TYPE_WHITE:
			return "白";
			
		default:
			throw new Exception();
		}
	}
	
	private static int getStarCount (double dfValue) {
		int[] starCounts = new int[]{1,2,3,4,5};
		int rank = getCatRateRank(dfValue);
		return starCounts [rank];
	}

	private static int getFishNeed (double dfValue) {
		// Ranks 0 to 4 cost 1, 1, 2, 3 and 5.
		int[] fishNeeds = new int[]{1,1,2,3,5};
		int rank = getCatRateRank(dfValue);
		return fishNeeds [rank];
	}
	
	
	/// <summary>
	/// Returns the index of the first threshold the value is below: 0.1 gives 0, 1.6 gives 2, and
	/// 2.0 gives 4 because it is not below 2. The MaxValue bound keeps finite values within 0 to 4,
	/// matching the five-entry tables.
	/// </summary>
	private static int getCatRateRank (double dfValue) {
		double[] threshholds = new double[]{0.2, 1.5, 1.8, 2,  double.MaxValue};
		
		int catRateRank = 0;
		for (catRateRank = 0; catRateRank < threshholds.Length; catRateRank++) {
			if (dfValue < threshholds[catRateRank]) {
				break;
			}
		}
		
		return catRateRank;
	}
	
	private static Dictionary<string,int> colorCodes;
	
	/// <summary>
	/// Blue-gray yields 2 when a draw from 0 to 99 exceeds 50 (49 of 100 outcomes) and 5 otherwise;
	/// an unknown label throws.
	/// </summary>
	private static int getColorCodeForBirth(string _colorType) {
		switch (_colorType) {
		case "青・灰":
		{
			System.Random random = new System.Random();
			return random.Next(0, 100) > 50 ? 2 : 5;
		}
		case "黒":
			return 4;
		case "茶":
			return 1;
		case "ピンク":		// ここで生成はされないが、分岐の為に存在
			return 3;
		case "白":
			return 6;
		default:
			throw new Exception();
		}
	}
}
