using UnityEngine;

public class AccessorySortData {

	public int user_accessory_id;
    public int accessort_id;
	public int rarity;
	public GameObject game_object;

    public AccessorySortData ( int userAccId, int accId, int rarity, GameObject go )
	{
        user_accessory_id = userAccId;
        accessort_id = accId;
		this.rarity = rarity;
		game_object = go;
	}
}
