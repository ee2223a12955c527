/*
 * A dialog for refilling one food placement. The factory records the place and the item the place
 * holds, and opens on that item clamped to 1–3. Buttons cycle through items 1 to 3, and each view
 * shows the item's name, icon and owned count. The fill gauge appears only for the item the dialog
 * opened with. Confirming places the food through HomeData.PutFood, or offers the shop when an
 * item other than 1 is out of stock.
 */
using UnityEngine;
using System.Linq;
using System;

public class RefillFoodDialog : MonoBehaviour
{

    public GameObject popupDialog;

    /// <summary>
    /// 補充用ボタンのタップでここが呼ばれてスクロール処理
    /// </summary>
    /// <param name="addVal">Add value.</param>
    public void NextViewItem(int addVal)
    {
        int _max = 3;
        int _min = 1;
        // Adding _max before the modulo keeps the result within 1..3 for any addVal of -3 or more.
        // Example: ViewItemId 1 with -1 gives (0 + 3 - 1) % 3 = 2, which is item 3. ViewItemId 3
        // with +1 gives 6 % 3 = 0, which is item 1.
        int offsetCount = (ViewItemId + (-_min) + _max + addVal) % _max;
        int viewItemId = _min + offsetCount;

        SwitchViewItem(viewItemId);
    }

    /// <summary>
    /// ごはんを補充手続きを行う
    /// </summary>
    public void RequestRefill()
    {
        int hasAmount = LoadDataBase<UserData>.Instance.status.GetHasCount((int)GiftData.GiftType.ITEM, ViewItemId);
        // Item 1 skips the stock check, and its count badge is hidden, so it always goes straight
        // to PutFood.
        if (ViewItemId != 1 && hasAmount <= 0) {
            LiliyaImaginedDialog dialog = LiliyaImaginedDialog.Popup(popupDialog, (int)GiftData.GiftType.ITEM, ViewItemId, "ごはんがないにゃ", "おみせに買いに行くにゃ？", DialogPopup.Type.IIE_HAI);
            dialog.OnAgreeEvent += () => {
                LoadDataBase<ShopData>.Instance.shopInit(ShopMain.Mode.Exchange, null, "tab1");
            };
        }
        else {
            LoadDataBase<HomeData>.Instance.PutFood(ViewItemId, targetPlaceId);
        }
    }

    /// <summary>
    /// リフィルダイアログを表示する
    /// </summary>
    /// <returns>The refill dialog.</returns>
    /// <param name="dialogPrefab">Dialog prefab.</param>
    /// <param name="placeId">Place identifier.</param>
    /// <param name="firstSelectItemId">First select item identifier.</param>
    public static RefillFoodDialog PopupRefillDialog(GameObject dialogPrefab, int placeId, int firstSelectItemId)
    {
        GameObject newObject = Instantiate(dialogPrefab) as GameObject;
        RefillFoodDialog refillDialog = newObject.GetComponent<RefillFoodDialog>();
        refillDialog.targetPlaceId = placeId;
        refillDialog.firstSelectItemId = firstSelectItemId;
        // Unity runs Awake inside Instantiate, so iconSprite is set before SwitchViewItem uses it
        // below.
        refillDialog.ViewItemId = Mathf.Clamp(firstSelectItemId, 1, 3);

        refillDialog.SwitchViewItem(refillDialog.ViewItemId);

        return refillDialog;
    }

    private int targetPlaceId;
    private int firstSelectItemId;
    public int ViewItemId { get; private set; }

    private UI2DSprite iconSprite;

    protected virtual void Awake()
    {
        iconSprite = transform.FindDeepChild("icon").GetComponent<UI2DSprite>();
    }

    private void SwitchViewItem(int itemId)
    {
        ViewItemId = itemId;

        string itemName = Util.getItemName((int)GiftData.GiftType.ITEM, itemId) + "を補充するにゃ？";
        transform.FindChild("messageLabel").GetComponent<UILabel>().text = itemName;

        bool isFirstSelectedItem = itemId == firstSelectItemId;

        transform.FindChild("gaugeBG").gameObject.SetActive(isFirstSelectedItem);

        if (isFirstSelectedItem)
        {
            // First() requires foodData to hold an entry for targetPlaceId. foodRate becomes the
            // gauge's horizontal scale, so 0.5 shows half a bar.
            var placeData = LoadDataBase<HomeData>.Instance.foodData.Where(i => i.placeId == targetPlaceId).First();
            var gaugeRate = transform.FindDeepChild("gaugeRate");
            gaugeRate.localScale = new Vector3(placeData.foodRate, 1.0f, 1.0f);
        }

        Util.getRewardSprite((loadSprite) =>
        {
            iconSprite.nextSprite = loadSprite;
        }, (int)GiftData.GiftType.ITEM, itemId, "s");

        // 食料のラベル
        transform.FindDeepChild("countBG").gameObject.SetActive(itemId != 1);
        transform.FindDeepChild("countLabel").GetComponent<UILabel>().text = "×" + LoadDataBase<UserData>.Instance.status.GetHasCount((int)GiftData.GiftType.ITEM, itemId);
    }
}
