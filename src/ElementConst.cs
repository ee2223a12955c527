/// <summary>
/// 属性. 実際の属性は 1..5 (HpGauge が (int)element-1 で引く)、None は属性なし.
/// </summary>
public enum ElementConst
{
	None = 0,
	ELEMENT_TYPE_DARK = 5,
}
