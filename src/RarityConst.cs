/// <summary>
/// レアリティ. サーバーの cat_rarity (1..) と同じ値. N が最低、UR が最高.
/// </summary>
public enum RarityConst
{
	C = 0,			// 未設定(UnitBase の既定値)
	RARITY_N = 1,
	RARITY_R = 2,
	RARITY_SR = 3,
	RARITY_UR = 4,
}
