/// <summary>
/// 猫の色. CatFaceDetectResult.getColorCodeForBirth の値とサーバーの cat_color に合わせる.
/// </summary>
public enum CatColorConst
{
	CAT_COLOR_MIKE = 1,		// 茶
	CAT_COLOR_GRAY = 2,		// 青・灰
	CAT_COLOR_PINK = 3,
	CAT_COLOR_BLACK = 4,
	CAT_COLOR_BLUE = 5,		// 青・灰
	CAT_COLOR_WHITE = 6,
}
