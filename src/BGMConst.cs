namespace BGM
{
	/// <summary>
	/// BGM の種類. UtilSound.BGMDataTable のキー. BGM_NONE は何も流していない状態.
	/// </summary>
	public enum BGMConst
	{
		BGM_NONE = 0,
		BGM_TITLE,
		BGM_HOME,
		BGM_BATTLE,
		BGM_BOSS_POP,
		BGM_BOSS_COOL,
		BGM_SUPER_NADE_TIME,
		BGM_BATTLE_WIN_LOOP,
		BGM_STORY,
		BGM_STORY_BOSS,
		BGM_WIN_START,
	}
}
