/*
 * Switches a shop screen between exchange and shop modes and fills the matching scroll list with
 * filtered shop entries. Awake gathers each mode's UI objects into a group, places an offer button
 * inside the item window and subscribes to the window's tab event. That event rebuilds whichever
 * list view the stored scene mode in ShopData selects. Activate toggles the groups and the offer
 * button and passes the mode to the item window. A click on any built item is re-raised through
 * OnClickScrollItemEvent with that item's shop entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ShopUISwitcher : MonoBehaviour
{
    public GameObject tutorialPrefab;
    public ShopItemWindow ItemWindow;
    public GameObject scrollItemPrefab;
    public GameObject purchasedScrollItemPrefab;
    public GameObject offerButton;
    public GameObject webLinkButtonPrefab;
    private ScrollListView exchangeListView;
    private ScrollListView shopListView;
    private ButtonOffer buttonOffer;


    public event System.Action<ShopDB.DATA_SHOP> OnClickScrollItemEvent;


    /// <summary>
    /// These objects are shown only in exchange mode; the list below holds those shown only in shop
    /// mode.
    /// </summary>
    private List<GameObject> inactiveExchangeObjects = new List<GameObject>();
    private List<GameObject> inactiveShopObjects = new List<GameObject>();

    protected void Awake()
    {
        inactiveExchangeObjects.Add(transform.FindDeepChild("buttonToShop").gameObject);
        inactiveExchangeObjects.Add(transform.FindDeepChild("exchangeSceneTitle").gameObject);
        inactiveExchangeObjects.Add(transform.FindDeepChild("ExchangeScrollItemView").gameObject);

        inactiveShopObjects.Add(transform.FindDeepChild("buttonToExchange").gameObject);
        inactiveShopObjects.Add(transform.FindDeepChild("webLinkButtons").gameObject);
        inactiveShopObjects.Add(transform.FindDeepChild("shopSceneTitle").gameObject);
        inactiveShopObjects.Add(transform.FindDeepChild("ShopScrollItemView").gameObject);

        GameObject obj = Instantiate(offerButton) as GameObject;
        // SetParent with false keeps the prefab's local layout rather than its world position, and
        // the scale is then forced to one.
        obj.transform.SetParent(ItemWindow.gameObject.transform, false);
        obj.transform.localScale = Vector3.one;
        buttonOffer = obj.GetComponent<ButtonOffer>();

        exchangeListView = transform.FindChild("ExchangeScrollItemView").GetComponent<ScrollListView>();
        shopListView = transform.FindChild("ShopScrollItemView").GetComponent<ScrollListView>();

        // A tab change rebuilds only the list of the currently stored mode; the other list keeps
        // its previous items.
        ItemWindow.OnUpdateTabItemEvent += (itemTypeArray, paymentTypeArray) =>
        {
            if (LoadDataBase<ShopData>.Instance.shopSceneMode == ShopMain.Mode.Exchange)
            {
                UpdateShopList(exchangeListView, itemTypeArray, paymentTypeArray);
            }
            else
            {
                UpdateShopList(shopListView, itemTypeArray, paymentTypeArray);
            }
        };
    }

    public void Activate(ShopMain.Mode nextMode)
    {
        buttonOffer.IsShow = nextMode == ShopMain.Mode.Shop;
        // Group visibility reads the stored scene mode, not nextMode, so the stored mode has to
        // hold the mode being entered before this runs.
        inactiveExchangeObjects.ForEach(i => i.SetActive(LoadDataBase<ShopData>.Instance.shopSceneMode == ShopMain.Mode.Exchange));
        inactiveShopObjects.ForEach(i => i.SetActive(LoadDataBase<ShopData>.Instance.shopSceneMode == ShopMain.Mode.Shop));
        ItemWindow.SetShopMode(nextMode);
    }

    private void UpdateShopList(ScrollListView scrollListView, int[] filterItemTypeArray, int[] filterPaymentTypeArray)
    {
        scrollListView.DestroyScrollItems();
        
        // 各データを取得
        var allShopData =  LoadDataBase<ShopData>.Instance.dbDataShop.Select(i => new ShopDB.DATA_SHOP(i)).ToArray();
        // An entry passes only when both its item type and its payment type appear in the filters;
        // an empty filter array lets nothing through.
        var filterShopData = allShopData.Where(i =>
            filterItemTypeArray.Any(type => type == i.item_type) &&
            filterPaymentTypeArray.Any(type => type == i.payment_type)).ToArray();

        int nCatAccessoryIdOffset = 1; // index for catAccessoryIds
        int nCatDressIdOffset = 1; // index for catDressIds

        // ディスプレイ契約用リンククリエイト
        if (filterPaymentTypeArray.Any(i => i == 1))
        {
            // The link button goes in first, ahead of the items, whenever payment type 1 is in the
            // filter, even if no entry passed.
            GameObject webLinkPrefab = Instantiate(webLinkButtonPrefab) as GameObject;
            scrollListView.AddScrollItem(webLinkPrefab);
        }

        foreach(var shopData in filterShopData)
        {
            SimpleButton button = null;

            if (shopData.payment_type == 1)
            {
                // Payment type 1 entries use the purchased prefab and keep its default name, so
                // they do not advance either counter.
                button = ShopPurchasedScrollItem.CreateShopScrollItem(purchasedScrollItemPrefab, shopData);
            }
            else
            {
                button = ShopItem.CreateShopScrollItem(scrollItemPrefab, shopData);
                if (shopData.item_type == (int)GiftData.GiftType.ACCESSORY)
                {
                    // Accessory and dress buttons are numbered separately from 1 in filtered
                    // order, so the third accessory gets fillZero of 3 whatever dresses came
                    // before it.
                    button.name = "ShopScrollAccessory" + Util.fillZero(nCatAccessoryIdOffset, 3);
                    nCatAccessoryIdOffset++;
                }
                else if (shopData.item_type == (int)GiftData.GiftType.DRESS)
                {
                    button.name = "ShopScrollDress" + Util.fillZero(nCatDressIdOffset, 3);
                    nCatDressIdOffset++;
                }
            }

            // The foreach variable is fresh on each iteration, so each listener reports its own
            // entry.
            button.onClickEvent.AddListener(() =>
            {
                if (OnClickScrollItemEvent != null)
                {
                    OnClickScrollItemEvent(shopData);
                }
            });

            scrollListView.AddScrollItem(button.gameObject);
        }
        scrollListView.Reload(false);

        // The accessory tutorial takes precedence; the dress tutorial is shown only when the
        // accessory one is off and DRESSUP_START is not enabled.
        if (Tutorial.getEnable(TutorialState.SELECT_BUY_ACCESSORY))
        {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.SELECT_BUY_ACCESSORY, delegate { }, TutorialCtrlState.TUTORIAL_SHOT);
        }
        else if (!Tutorial.getEnable(TutorialState.DRESSUP_START) && Tutorial.getEnable(TutorialState.SELECT_BUY_DRESS))
        {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.SELECT_BUY_DRESS, delegate { }, TutorialCtrlState.TUTORIAL_SHOT);
        }
    }
}
