/*
 * Holds one food placed at a home spot, read from a string-keyed dictionary, and reports how much
 * of it is left as a share of its maximum.
 */
using System.Collections.Generic;

/// <summary>
/// ホームの置き場所に置いたごはん
/// </summary>
public class PutFoodData : DATABASE
{
	public int placeId;
	public int itemId;
	public int foodAmount;
	public int foodMaxAmount;

	public PutFoodData(object obj) : base()
	{
		// The cast throws if obj is not this dictionary type, and each indexer throws
		// KeyNotFoundException when its key is missing.
		Dictionary<string, object> dic = (Dictionary<string, object>)obj;
		this.placeId = toInt(dic["place_id"]);
		this.itemId = toInt(dic["item_id"]);
		this.foodAmount = toInt(dic["food_amount"]);
		this.foodMaxAmount = toInt(dic["food_max_amount"]);
	}

	/// <summary>
	/// 残りの割合(0..1)
	/// </summary>
	public float foodRate
	{
		get
		{
			// A maximum of zero or less gives 0 instead of dividing by zero. For example, 3 left
			// of 4 gives 0.75.
			if (foodMaxAmount <= 0)
			{
				return 0f;
			}
			return (float)foodAmount / foodMaxAmount;
		}
	}
}
