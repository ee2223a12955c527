/*
 * Builds one row of the gift list from a GiftData. The row holds the description text, optional
 * cat and accessory icons, the reward plate, and a receive button that raises
 * OnClickGetButtonEvent with the gift's user_gift_id. Icon loads are not started during setup but
 * queued. Update then runs at most one queued load per frame, and only while the row's position
 * lies inside the scroll panel's visible area. Rows that are scrolled out of view keep their loads
 * pending until they come into view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GiftCatSentScrollItem : MonoBehaviour {
    /// <summary>
    /// Raised with user_gift_id when the receive button is clicked; with no listener the click does
    /// nothing.
    /// </summary>
    public event Action<int> OnClickGetButtonEvent;

    /// <summary>
    /// Objectのロード完了してから、チェックを外すという処理が書きにくいため、
    /// Actionのキューを利用してロードとチェックの制御を行う。
    /// </summary>
    private Queue<Action> actionQueue = new Queue<Action>();

    /// <summary>
    /// Use this factory rather than a bare Instantiate, since SetupView is private and it is what
    /// fills the row and queues its loads.
    /// </summary>
    public static GiftCatSentScrollItem CreateGiftCatSentScrollItem(GameObject prefab, GiftData giftData) {
        GameObject initGiftItem = Instantiate(prefab) as GameObject;
        GiftCatSentScrollItem giftCatGetScrollItem = initGiftItem.GetComponent<GiftCatSentScrollItem>();

        giftCatGetScrollItem.SetupView(giftData);
        return giftCatGetScrollItem;

    }

    private void SetupView(GiftData giftData) {
        transform.FindChild("introduceLabel").GetComponent<UILabel>().text = giftData.text;

        // 紹介するにゃんこがいる場合
        if (giftData.sentCatId > 0) {
            Transform catIconTransform = transform.FindDeepChild("cat_icon");
            // The sprite is looked up from cat_icon upward, so it may sit on cat_icon itself or on
            // an ancestor.
            UI2DSprite iconSprite = catIconTransform.GetComponentInParent<UI2DSprite>();
            // Cleared so the cat slot shows nothing until the queued load assigns nextSprite.
            iconSprite.sprite2D = null;
            actionQueue.Enqueue(
                () => {
                    Util.getRewardSprite((Sprite loadSprite) => {
                        iconSprite.nextSprite = loadSprite;
                    }, (int)GiftData.GiftType.CAT, giftData.sentCatId, "s");
                }
            );
        }

        // Zero or less means no accessory, and the accessory icon is then left as the prefab has
        // it.
        if (giftData.playedAccessoryId > 0) {
            GameObject accessoryIcon = transform.FindChild("accessoryIcon").gameObject;
            var iconSprite = accessoryIcon.GetComponent<UI2DSprite>();
            actionQueue.Enqueue(
                () => {
                    Util.getRewardSprite((Sprite sprite) => {
                        iconSprite.nextSprite = sprite;
                    }, (int)GiftData.GiftType.ACCESSORY, giftData.playedAccessoryId, "s");
                }
            );
        }

        // Runs after the icon loads are queued, so a reward sprite load for other types is queued
        // last.
        SetupRewardGiftType(giftData);

        // 受け取るボタンのイベントを登録する
        SimpleButton sendGiftButton = GetComponentInChildren<SimpleButton>();
        sendGiftButton.onClickEvent.AddListener(() => {
            if (OnClickGetButtonEvent != null) {
                OnClickGetButtonEvent(giftData.user_gift_id);
            }
        });
    }

    protected void Update() {
        if (actionQueue.Count != 0) {
            // Looked up every frame while loads are pending; the row needs a UIDragScrollView
            // child linked to the list's scroll view.
            UIScrollView scrollView = GetComponentInChildren<UIDragScrollView>().scrollView;
            // Only the row's transform position is tested, so the loads start once that point
            // enters the panel.
            if (scrollView.panel.IsVisible(transform.position)) {
                // One action per frame: a row with a cat icon, an accessory icon and a reward
                // sprite finishes loading over three visible frames.
                Action action = actionQueue.Dequeue();
                action.Invoke();
            }
        }
    }

    private void SetupRewardGiftType(GiftData giftData) {
        // BELL hides the gold plate and writes the count into the normal bell label; BELL_GOLD
        // does the reverse.
        switch (giftData.gift_type) {
            case GiftData.GiftType.BELL: {
                    transform.FindChild("goldBellCountPlate").gameObject.SetActive(false);
                    GameObject goldCount = transform.FindDeepChild("bellCountLabel").gameObject;
                    goldCount.GetComponent<UILabel>().text = giftData.num.ToString();
                }
                break;
            case GiftData.GiftType.BELL_GOLD: {
                    transform.FindChild("bellCountPlate").gameObject.SetActive(false);
                    GameObject goldCount = transform.FindDeepChild("goldBellCountLabel").gameObject;
                    goldCount.GetComponent<UILabel>().text = giftData.num.ToString();
                }
                break;
            default: {
                    // Every other type logs itself, hides the bell plate and reuses the gold
                    // plate's sprite to show the reward image in size "m", with the count in the
                    // gold label.
                    Debug.Log(string.Concat("unknown gift type:",giftData.gift_type.ToString(), ". userGiftId=", giftData.user_gift_id, ", giftName=", giftData.name));
                    transform.FindChild("bellCountPlate").gameObject.SetActive(false);
                    var rewardSprite = transform.FindChild("goldBellCountPlate").GetComponent<UI2DSprite>();
                    rewardSprite.sprite2D = null;
                    actionQueue.Enqueue(
                        () => {
                            Util.getRewardSprite((loadSprite) => {
                                rewardSprite.nextSprite = loadSprite;
                                rewardSprite.type = UIBasicSprite.Type.Simple;
                                // Simple type plus the texture's size shows the loaded image at
                                // its native pixel size.
                                rewardSprite.width = loadSprite.texture.width;
                                rewardSprite.height = loadSprite.texture.height;
                            }, (int)giftData.gift_type, giftData.gift_id, "m");
                        }
                    );

                    GameObject goldCount = transform.FindDeepChild("goldBellCountLabel").gameObject;
                    goldCount.GetComponent<UILabel>().text = giftData.num.ToString();
                }
                break;
        }
    }
}
