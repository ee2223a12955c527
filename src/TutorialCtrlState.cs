/// <summary>
/// チュートリアル表示の終わらせ方.
/// </summary>
public enum TutorialCtrlState
{
	TUTORIAL_NORMAL,	// タップして閉じた時にその段階を終了にする
	TUTORIAL_SHOT,		// 一度出したらその段階は終了(タップで閉じるだけ)
}
