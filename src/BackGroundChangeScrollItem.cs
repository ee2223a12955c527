/*
 * Builds one background part entry showing its category, name, description and icon, and marks
 * whether it is already placed or cannot be placed. Only an entry that is neither gets a working
 * button. Tapping it opens a confirmation dialog, and confirming writes the part into the user's
 * layout and sends the updated layout.
 */
using UnityEngine;
using System.Linq;

public class BackGroundChangeScrollItem : SimpleButton
{
    public GameObject confirmPopupDialog;


    public static GameObject CreateBackGroundChangeScrollItem(GameObject prefab, BackGroundPartData bgData)
    {
        GameObject instance = Instantiate(prefab) as GameObject;
        BackGroundChangeScrollItem scrollItem = instance.GetComponent<BackGroundChangeScrollItem>();

        bool putNow = LoadDataBase<BackGroundChangeData>.Instance.UserHomeBgData.partsIds.Any(i => i == bgData.bgId);//はめ込んでるやつならTrue

        UILabel titleLabel = instance.transform.FindChild("titleLabel").gameObject.GetComponent<UILabel>();
        titleLabel.text = bgData.categoryTitle;

        UILabel itemNameLabel = instance.transform.FindChild("itemNameLabel").gameObject.GetComponent<UILabel>();
        itemNameLabel.text = bgData.name;

        UILabel introduceLabel = instance.transform.FindChild("introduceLabel").gameObject.GetComponent<UILabel>();
        introduceLabel.text = bgData.detail;

        GameObject iconObj = instance.transform.FindChild("item").gameObject;
        UI2DSprite sprite = iconObj.GetComponent<UI2DSprite>();

        Util.getRewardSprite(loadSprite =>
        {
            sprite.nextSprite = loadSprite;
            sprite.MakePixelPerfect();
        }, (int)GiftData.GiftType.BG, bgData.bgId, "s");

        //今つけてるやつプレートを制御
        instance.transform.FindChild("putNow").gameObject.SetActive(putNow);

        bool impossible = LoadDataBase<UserData>.Instance.status.roomMaxNum < bgData.partType;//はめ込めないならTrue
        instance.transform.FindChild("impossible").gameObject.SetActive(impossible);//はめ込めないなら赤バツつけるよ
        scrollItem.EnableButton = !(putNow || impossible); //使えない場合はボタンを切る

        // The listener is added only for usable entries, matching the button state set just above.
        if (!putNow && !impossible)
        {
            scrollItem.onClickEvent.AddListener(() =>
            {
                //縦長情報つかないと思うので縦は指定しない
                ItemConfirmDialog dialog = ItemConfirmDialog.Popup(scrollItem.confirmPopupDialog, (int)GiftData.GiftType.BG, bgData.bgId, "背景変更するにゃ", "この背景にするにゃ？");
                dialog.OnYesClickEvent += () =>
                {
                    scrollItem.RequestUpdateLayout(bgData);
                };
            });
        }


        return instance;
    }

    private void RequestUpdateLayout(BackGroundPartData bgData)
    {
        // The layout is read from the shared store, edited in place below and then passed to
        // UpdateBgLayout.
        UserHomeBgData newUserHomeBgData = LoadDataBase<BackGroundChangeData>.Instance.UserHomeBgData;
        // partType is used as a 1-based slot, so a part with partType 2 writes its bgId into
        // partsIds[1]. Entries whose partType is above roomMaxNum never get here, because their
        // button is never wired.
        newUserHomeBgData.partsIds[bgData.partType - 1] = bgData.bgId;

        LoadDataBase<BackGroundChangeData>.Instance.UpdateBgLayout(newUserHomeBgData);
    }

}
