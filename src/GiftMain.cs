/*
 * Drives the present box window. Start fetches every gift from the server and either shows an
 * empty notice that closes the window, or fills a scroll list with one GiftCatSentScrollItem per
 * gift. A row's receive button calls receiveGift, and receiveManyGifts takes everything at once.
 * Both show a ReceiveGiftDialog listing what was received; its Yes either rebuilds the list or,
 * once nothing is left, reloads home and destroys the window. The gifts list is the shared state:
 * it is replaced by server results and shrunk locally after a single receive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class GiftMain : MonoBehaviour {
    public GameObject completeDialogPrefab;
    public GameObject commonPopupPrefab; //エラーダイアログなどのprefabを押すためのgameobject
    public GameObject scrollItemPrefab;

    /// <summary>
    /// Found in Start, so the refresh methods need Start to have run first.
    /// </summary>
    private ScrollListView giftScrollListView;

    private IList<GiftData> gifts = new List<GiftData>();

    /// <summary>
    /// Shows the gift count as three digits out of 200, so 7 gifts reads "007/200".
    /// </summary>
    public UILabel labelNumGiftNow;

    // Use this for initialization
    void Start() {
        giftScrollListView = gameObject.GetComponentInChildren<ScrollListView>();

        NowLoading.setVisible(true);
        Hashtable param = new Hashtable {
            { "uniqueID", SceneBase.UUID },
        };

        SceneBase.dbAccessor.loadStart("getAllGifts", "Gift", param, delegate (DBResult res) {
            NowLoading.setVisible(false);
            // Replaces any list preset by PopupDialog.
            gifts = GiftData.convert_to_gifts(res["result"]);

            if (gifts.Count == 0) {
                // OK on the empty notice reloads home and destroys this window.
                DialogPopup.popup(commonPopupPrefab, "おくりものはないにゃ！", "確認", new VoidCallback(CloseGiftPanel), null, DialogPopup.Type.OK);
            } else {
                localRefresh(true);
            }
        }, true);

        labelNumGiftNow.text = "000/200";
    }

    /// <summary>
    /// Coroutine variant of localRefresh that adds one row per frame and reloads the list after
    /// each one without resetting the scroll.
    /// </summary>
    private IEnumerator localRefreshAsync() {
        labelNumGiftNow.text = gifts.Count.ToString("D3") + "/200";

        giftScrollListView.DestroyScrollItems();
        foreach (GiftData i in gifts) {
            GiftCatSentScrollItem giftCatGetScrollItem = GiftCatSentScrollItem.CreateGiftCatSentScrollItem(scrollItemPrefab, i);
            giftCatGetScrollItem.OnClickGetButtonEvent += receiveGift;

            giftScrollListView.AddScrollItem(giftCatGetScrollItem.gameObject);
            giftScrollListView.Reload(false);
            yield return null;
        }
    }

    /// <summary>
    /// Rebuilds every row from gifts. When isResetScroll is false, the scroll position is kept, but
    /// if fewer than three rows remain visible the view moves to the row three from the end. With
    /// 10 rows that is index 7, and with 2 rows it is index 0.
    /// </summary>
    public void localRefresh(bool isResetScroll) {
        giftScrollListView.DestroyScrollItems();
        foreach (GiftData i in gifts) {
            GiftCatSentScrollItem giftCatGetScrollItem = GiftCatSentScrollItem.CreateGiftCatSentScrollItem(scrollItemPrefab, i);
            // Fresh rows need fresh subscriptions, since the old rows were destroyed above.
            giftCatGetScrollItem.OnClickGetButtonEvent += receiveGift;

            giftScrollListView.AddScrollItem(giftCatGetScrollItem.gameObject);
        }

        giftScrollListView.Reload(isResetScroll);

        if (isResetScroll == false) {
            GameObject[] gameObjects = giftScrollListView.GetScrollItems();
            // A row counts as visible when its transform position lies inside the scroll panel.
            List<GameObject> visibleGameObjects = gameObjects.Where(i => { return giftScrollListView.scrollView.panel.IsVisible(i.transform.position); }).ToList();
            if (visibleGameObjects.Count < 3) {
                Debug.Log(" visible count: " + visibleGameObjects.Count + ". move scroll constrain.");
                int moveIndex = Math.Max(gameObjects.Length - 3, 0);
                giftScrollListView.MoveScrollConstrainTarget(gameObjects[moveIndex].transform);
            }
        }

        labelNumGiftNow.text = gifts.Count.ToString("D3") + "/200";
    }

    public void CloseGiftPanel() {
        LoadDataBase<HomeData>.Instance.homeReload();
        Destroy(gameObject);
    }

    /// <summary>
    /// Sends one gift id to the server. On success the gift is removed locally without a refetch. A
    /// false result shows the "full, can't receive" message and leaves the list as it was.
    /// </summary>
    public void receiveGift(int userGiftID) {
        NowLoading.setVisible(true);
        Hashtable param = new Hashtable {
            { "uniqueID", SceneBase.UUID },
            { "userGiftID", userGiftID},
        };

        SceneBase.dbAccessor.loadStart("receiveGift", "Gift", param, delegate (DBResult res) {
            NowLoading.setVisible(false);
            bool success = res.getValue<bool>("result", false);
            if (success) {
                // ToList is used because IList<T> has no Find.
                GiftData completeGiftItemData = gifts.ToList().Find(x => x.user_gift_id == userGiftID);
                gifts.Remove(completeGiftItemData);

                ReceiveGiftDialog receiveGiftDialog = ReceiveGiftDialog.PopupDialog(completeDialogPrefab, new[] { completeGiftItemData });

                // When the last gift is taken, Yes closes the window instead of rebuilding an
                // empty list.
                if (gifts.Count == 0) {
                    receiveGiftDialog.OnYesClickEvent += CloseGiftPanel;
                } else {
                    receiveGiftDialog.OnYesClickEvent += () => {
                        // Keeps the scroll position so the user stays near the row just received.
                        localRefresh(false);
                    };
                }
            } else {
                DialogPopup.popup(commonPopupPrefab, "いっぱいで受け取れないにゃ！", null, null, null, DialogPopup.Type.OK);
            }
        }, false);
    }

    /// <summary>
    /// The response nests a result holding success, allGifts (what remains) and completeGifts (what
    /// was received). gifts is replaced even when success is false, so the failure dialog's refresh
    /// shows what is left.
    /// </summary>
    public void receiveManyGifts() {
        NowLoading.setVisible(true);
        Hashtable param = new Hashtable {
            { "uniqueID", SceneBase.UUID },
        };

        SceneBase.dbAccessor.loadStart("receiveManyGifts", "Gift", param, delegate (DBResult response) {
            NowLoading.setVisible(false);
            DBResult res = response.getNestResult("result");
            bool success = res.getValue<bool>("success", false);
            // 受け取った後のgiftリストで更新する。
            gifts = GiftData.convert_to_gifts(res["allGifts"]);
            GiftData[] completeGiftDataArray = GiftData.convert_to_gifts(res["completeGifts"]).ToArray();
            // Bell, gold bell and can entries are each merged into one summed entry, so BELL 100
            // and BELL 200 appear as a single BELL 300 row.
            completeGiftDataArray = DistinctGiftItem(completeGiftDataArray, (int)GiftData.GiftType.BELL);
            completeGiftDataArray = DistinctGiftItem(completeGiftDataArray, (int)GiftData.GiftType.BELL_GOLD);
            completeGiftDataArray = DistinctGiftItem(completeGiftDataArray, (int)GiftData.GiftType.CAN);

            if (success) {
                ReceiveGiftDialog receiveGiftDialog = ReceiveGiftDialog.PopupDialog(completeDialogPrefab, completeGiftDataArray);

                if (gifts.Count() == 0) {
                    receiveGiftDialog.OnYesClickEvent += CloseGiftPanel;
                } else {
                    receiveGiftDialog.OnYesClickEvent += () => {
                        // Unlike a single receive, this resets the scroll to the start.
                        localRefresh(true);
                    };
                }

            } else {
                DialogPopup.popup(commonPopupPrefab, "所持数がいっぱいで、にゃんこが受け取れなかったにゃ！", null, () => { localRefresh(true); }, null, DialogPopup.Type.OK);
            }
        }, false);

    }

    /// <summary>
    /// giftTypeでのバンドリング
    /// </summary>
    /// <param name="giftDataArray">Gift data array.</param>
    /// <param name="giftType">Gift type.</param>
    private GiftData[] DistinctGiftItem(GiftData[] giftDataArray, int giftType) {
        int[] removeUserGiftIds = new int[0];
        var tmpGifts = giftDataArray.Where(i => { return (int)i.gift_type == giftType; }).ToList();
        foreach(var group in tmpGifts){
            // Logging only; it does not affect the result.
            Debug.LogWarning("item = " + group.gift_type.ToString() + ", name = " + group.name);
        }
        if (tmpGifts.Count != 0) {
            int sum = 0;
            tmpGifts.ForEach(i => { sum += i.num; });
            GiftData firstGiftItem = tmpGifts.First();
            firstGiftItem.num = sum;

            removeUserGiftIds = tmpGifts
                .Where(i => { return i.user_gift_id != firstGiftItem.user_gift_id; })
                .Select(i => { return i.user_gift_id; })
                .ToArray();
        }

        return giftDataArray
            .Where(i => { return !removeUserGiftIds.Any(id => { return id == i.user_gift_id; }); })
            .ToArray();

    }

    /// <summary>
    /// Sets gifts before the new window's Start runs; Start's own fetch then replaces them.
    /// </summary>
    public static GiftMain PopupDialog(GameObject prefab, IList<GiftData> gifts) {

        GameObject initDialog = Instantiate(prefab) as GameObject;
        GiftMain giftMain = initDialog.GetComponent<GiftMain>();

        giftMain.gifts = gifts;

        return giftMain;
    }
}
