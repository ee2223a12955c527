/*
 * Builds one food entry for the accessory screen's list, showing its name, description, picture
 * and remaining count. Clicking a usable food switches the home screen into food-setting mode.
 * Clicking a food with none left offers a trip to the shop's exchange tab instead.
 */
using UnityEngine;

public class FoodScrollItem : SimpleButton
{
  public GameObject popUpDialog;

  public static GameObject CreateFoodScrollItem(GameObject prefab, UserItemData userItemData)
  {
    var item = Instantiate(prefab) as GameObject;
    var scrollItem = item.GetComponent<FoodScrollItem>();

    UILabel titleLabel = item.transform.FindChild("titleLabel").gameObject.GetComponent<UILabel>();
    titleLabel.text = "ごはん";

    UILabel itemNameLabel = item.transform.FindChild("itemNameLabel").gameObject.GetComponent<UILabel>();
    itemNameLabel.text = userItemData.name;

    UILabel introduceLabel = item.transform.FindChild("introduceLabel").gameObject.GetComponent<UILabel>();
    introduceLabel.text = userItemData.detail;

    GameObject go = item.transform.FindChild("item").gameObject;
    UI2DSprite sprite = go.GetComponent<UI2DSprite>(); 
    // Unlike accessory entries, the food picture is requested as soon as the entry is created,
    // whether visible or not.
    Util.getRewardSprite(loadSprite =>{
        sprite.nextSprite = loadSprite;
        sprite.MakePixelPerfect();
        }, (int)GiftData.GiftType.ITEM, userItemData.itemId, "s");

    GameObject countLabel = item.transform.FindDeepChild("countLabel").gameObject;
    // Foods with unlimited use hide the count label, though its text is still set.
    countLabel.SetActive(!userItemData.IsEternalUse);
    countLabel.GetComponent<UILabel>().text = "× " + userItemData.num;

    scrollItem.onClickEvent.AddListener(
      delegate()
      {
        // The count is read when the entry is clicked, while the label text was written once at
        // creation.
        if(userItemData.IsEternalUse || userItemData.num > 0)
        {
          LoadDataBase<HomeData>.Instance.requestItemId = userItemData.itemId;
          LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.SetFood;
          LoadDataBase<HomeData>.Instance.homeInit();
        }
        else
        {
          var dialog = LiliyaImaginedDialog.Popup(scrollItem.popUpDialog,
              (int)GiftData.GiftType.ITEM,
              userItemData.itemId,
              "ごはんがないにゃ",
              "おみせに買いに行くにゃ？",
              DialogPopup.Type.IIE_HAI);
          dialog.OnAgreeEvent += delegate{
            // Agreeing opens the shop in Exchange mode on "tab1".
            LoadDataBase<ShopData>.Instance.shopInit(ShopMain.Mode.Exchange,null,"tab1");
          };
        }
      }
    );
    return item;
  }
}
