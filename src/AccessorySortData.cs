/*
 * Groups one accessory's user and master ids, its rarity and its scene object into a sortable
 * record.
 */
using UnityEngine;

public class AccessorySortData {

	public int user_accessory_id;
    public int accessory_id;
	public int rarity;
	public GameObject game_object;

    public AccessorySortData ( int userAccId, int accId, int rarity, GameObject go )
	{
        user_accessory_id = userAccId;
        accessory_id = accId;
		this.rarity = rarity;
		game_object = go;
	}
}
