/*
 * Fills the accessory screen's scroll list with the user's foods followed by their accessories,
 * and reloads it once after all entries are added. Each kind is numbered from 1 in its own object
 * names. After loading, it starts at most one tutorial, and the food tutorial takes precedence.
 */
using System.Linq;
using UnityEngine;

public class AccessoryScrollList : MonoBehaviour {

  public GameObject scrollItemPrefab;
  public GameObject fooditemPrefab;
  public GameObject tutorialPrefab;

  public void Start()
  {
    var scrollListView = GetComponent<ScrollListView>();

    int foodNo = 1;
    var itemList = LoadDataBase<AccessoryData>.Instance.itemDataList;
    Debug.Log("user food count : " + itemList.Length);
    foreach (var itemData in itemList)
    {
      var item = FoodScrollItem.CreateFoodScrollItem(fooditemPrefab, itemData);
      // The food and accessory counters are separate, so the first entry of each kind is numbered
      // 1 under its own name prefix.
      item.name = "accessoryScrollItemFood" + Util.fillZero(foodNo, 3);
      ++foodNo;
      scrollListView.AddScrollItem(item);
    }

    int accNo = 1;
    var dbAccData = LoadDataBase<AccessoryData>.Instance.getRecordAccessoryList();
    Debug.Log("user accessory count : " + dbAccData.Count);
    foreach (var accessoryData in dbAccData)
    {
      var item = AccessoryScrollItem.CreateAccessoryScrollItem(scrollItemPrefab, accessoryData);
      item.name = "accessoryScrollItemAccessory" + Util.fillZero(accNo, 3);
      ++accNo;
      scrollListView.AddScrollItem(item);
    }

    // Called only after every entry has been added, so the list lays out all entries in one pass.
    scrollListView.Reload();

    if (Tutorial.getEnable(TutorialState.SELECT_FOOD))
    {
      Tutorial.Instantiate(tutorialPrefab,
          TutorialState.SELECT_FOOD, delegate{},
          TutorialCtrlState.TUTORIAL_SHOT);
    }
    else if (Tutorial.getEnable(TutorialState.SELECT_PUT_ACCESSORY))
    {
      Tutorial.Instantiate(tutorialPrefab,
          TutorialState.SELECT_PUT_ACCESSORY, delegate{},
          TutorialCtrlState.TUTORIAL_SHOT);
    }
  }
}
