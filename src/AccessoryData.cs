/*
 * Loads the accessory screen and answers questions about the user's record accessories.
 * initAccessoryList shows the loading indicator and asks the server for the user's food items,
 * record accessory ids and the accessory master list. gotoAccessoryList then stores all three and
 * moves to the accessoryList scene. PickAccessory sends a place id, drops that place's entry from
 * the shared home data, and reloads the list the same way.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryData : LoadDataBase<AccessoryData>
{
    /// <summary>
    /// おたからトークID
    /// </summary>
    int[] userRecordAccessoryIds = new int[]{};
    public UserItemData[] itemDataList { get; private set; }
    public List<DB_DATA_ACCESSORY> accessoryDataList { get; private set; }

    public bool IsRecord (int accessoryId)
    {
        // This is a linear search over the ids from the last load; before any load the array is
        // empty, so every id answers false.
        return this.userRecordAccessoryIds.Any(i => i == accessoryId);
    }
    
    public List<DB_DATA_ACCESSORY> getRecordAccessoryList ()
    {
        return this.accessoryDataList.Where(i => this.IsRecord(i.accessory_id)).ToList();
    }

    public void initAccessoryList() {
		NowLoading.setVisible (true);

		Hashtable option = new Hashtable();
        option.Add("uniqueID", SceneBase.UUID);
        SceneBase.dbAccessor.loadStart("init", "Accessory",
		     option, gotoAccessoryList, true);
	}

	private void gotoAccessoryList(DBResult res)
	{
		DBResult result = res.getNestResult("result");

        itemDataList = ((List<object>)result["UserFoodData"]).Select(i => new UserItemData(i)).ToArray();
        // The ids arrive as loosely typed objects and are parsed from their text, so a non-numeric
        // entry throws FormatException.
        userRecordAccessoryIds = ((List<object>)result["UserAccessoryIds"]).Select(i => int.Parse(i.ToString())).ToArray();

		TaskAsset task = new TaskAsset();

        accessoryDataList = ((List<object>)result["DataAccessory"]).Select(i => new DB_DATA_ACCESSORY(i)).ToList();

        //最終
		task.add(() => { 
            SceneBase.moveScene ("accessoryList");
			task.delete();
		});

		task.exec();
	}

	public void PickAccessory(int placeId) {
		Hashtable option = new Hashtable();
		option.Add ("uniqueID", SceneBase.UUID);
        option.Add ("place_id", placeId);
		SceneBase.dbAccessor.loadStart ("pickAccessory", "Accessory", 
			option, (DBResult result) => 
			{
                // ここでロード済みのplaceIdをクリア
                LoadDataBase<HomeData>.Instance.accessoryData = LoadDataBase<HomeData>.Instance.accessoryData.Where(i => i.placeId != placeId).ToArray();
                // The list is reloaded only after the server answers and the home entry for that
                // place has been removed.
                initAccessoryList();
			}, true);
	}
}
