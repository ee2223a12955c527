/*
 * Builds one accessory entry for a scrollable list and defers loading its picture until the entry
 * is on screen. CreateAccessoryScrollItem fills the labels from the accessory record and checks
 * HomeData to see whether the accessory is already placed. It queues the sprite load on the new
 * item's actionQueue, which Update later drains, and wires a click handler. On click, a placed
 * accessory offers to be picked up, while an unplaced one switches the home screen into
 * accessory-setting mode.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AccessoryScrollItem : SimpleButton
{
  public GameObject confirmPopupDialog;

  /// <summary>
  /// Deferred work for this entry, filled at creation and drained by Update one action per frame
  /// while the entry is visible.
  /// </summary>
  private Queue<Action> actionQueue = new Queue<Action>();

  public static GameObject CreateAccessoryScrollItem(GameObject prefab, DB_DATA_ACCESSORY accessoryData)
  {
    var item = Instantiate(prefab) as GameObject;
    var scrollItem = item.GetComponent<AccessoryScrollItem>();

    // Computed once at creation and captured by the click handler below, so the placed logo and
    // the click branch stay fixed until the entry is rebuilt.
    bool isPutAccessory = LoadDataBase<HomeData>.Instance.accessoryData.Any((i)=>{return i.accessory_id == accessoryData.accessory_id;});

    UILabel sizeLabel = item.transform.FindChild("sizeLabel").gameObject.GetComponent<UILabel>();
    // A size_type of 1 shows "S" in blue (78,157,255 out of 255); every other value shows "L" in
    // orange.
    sizeLabel.text = accessoryData.size_type == 1 ? "S" : "L";
    sizeLabel.color = accessoryData.size_type == 1 ? new Color(78f / 255f , 157f / 255f, 1.0f) : new Color(1.0f, 113f / 255f, 44f / 255f);

    UILabel nameLabel = item.transform.FindChild("itemNameLabel").gameObject.GetComponent<UILabel>();
    nameLabel.text = accessoryData.name;

    UILabel introduceLabel = item.transform.FindChild("introduceLabel").gameObject.GetComponent<UILabel>();
    introduceLabel.text = accessoryData.detail_text;

    GameObject go = item.transform.FindChild("item").gameObject;
    UI2DSprite sprite = go.GetComponent<UI2DSprite>();
    // The sprite request is only queued here, so entries scrolled out of view never start a load.
    scrollItem.actionQueue.Enqueue(()=>{
        Util.getAccessorySprite(accessoryData.accessory_id, (loadSprite) => {
          sprite.nextSprite = loadSprite;
          sprite.MakePixelPerfect();
          }, "s");
    });

    var putNowLogoSprite = item.transform.FindChild("putNow").gameObject;
    putNowLogoSprite.SetActive(isPutAccessory);

    scrollItem.onClickEvent.AddListener(
        delegate()
        {
        if(isPutAccessory)
        {
        // A placed accessory opens a confirm dialog, and only its yes button removes the
        // accessory.
        var dialog = ItemConfirmDialog.Popup(
            scrollItem.confirmPopupDialog, 
            (int)GiftData.GiftType.ACCESSORY,
            accessoryData.accessory_id, 
            "アクセサリを置くにゃ", 
            "設置中のアクセサリにゃ" + "\n" +
            "回収するにゃ？", string.Empty);
        dialog.OnYesClickEvent += delegate {
          var requestPutAccessoryData = LoadDataBase<HomeData>.Instance.accessoryData
            .Where( i => i.accessory_id == accessoryData.accessory_id).First();
          LoadDataBase<AccessoryData>.Instance.PickAccessory(requestPutAccessoryData.placeId);
        };
        }
        else
        {
          // Both HomeData fields are assigned before homeInit is called.
          LoadDataBase<HomeData>.Instance.requestItemId = accessoryData.accessory_id;
          LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.SetAccessory;
          LoadDataBase<HomeData>.Instance.homeInit();
        }
        }
        );
    return item;
  }

  protected override void Update()
  {
    base.Update();

    // Needs a UIDragScrollView on this object with its scrollView set, and a queued action runs
    // only once the entry's position is inside the panel's visible area.
    if (actionQueue.Count > 0)
    {
      var scrollView = this.GetComponent<UIDragScrollView>().scrollView;
      if (scrollView.panel.IsVisible(transform.position))
      {
        // At most one action runs per frame, so two queued actions take two visible frames.
        actionQueue.Dequeue()();
      }
    }
  }

}
