/*
 * Fills the received-gifts dialog with one GiftReceiveScrollItem row per received gift and
 * forwards its Yes button to OnYesClickEvent, which callers subscribe to after PopupDialog
 * returns.
 */
using System;
using UnityEngine;

/// <summary>
/// プレゼント BOX で、プレゼントを受け取り完了後に呼ばれるダイアログ
/// </summary>
public class ReceiveGiftDialog : MonoBehaviour {
    public event Action OnYesClickEvent;

    public GameObject giftScrollItemPrefab;

    /// <summary>
    /// Set by PopupDialog right after Instantiate, before this component's Start runs it once and
    /// clears it.
    /// </summary>
    private Action onceAction;

    protected void Start() {
        // スクロールにアイテムが付与されている状態にしてからリロードを行う
        if (onceAction != null) {
            onceAction();
            onceAction = null;
        }
    }

    public static ReceiveGiftDialog PopupDialog(GameObject dialogPrefab, GiftData[] completeGiftDataArray) {
        GameObject initDialog = Instantiate(dialogPrefab) as GameObject;
        ReceiveGiftDialog dialog = initDialog.GetComponent<ReceiveGiftDialog>();

        ScrollListView scrollListView = initDialog.transform.FindDeepChild("scrollItemView").GetComponent<ScrollListView>();

        foreach (GiftData completeGiftData in completeGiftDataArray) {
            GameObject scrollItem = GiftReceiveScrollItem.CreateScrollItem(dialog.giftScrollItemPrefab, completeGiftData);
            scrollListView.AddScrollItem(scrollItem);
        }

        dialog.onceAction = () => {
            scrollListView.Reload();
            scrollListView.scrollPanel.GetComponent<UICenterOnChild>().Recenter();
        };

        SimpleButton yesButton = dialog.transform.FindDeepChild("buttonYes").GetComponent<SimpleButton>();
        // The event is read at click time, so subscribing after PopupDialog returns still works;
        // with no subscriber, Yes does nothing here.
        yesButton.onClickEvent.AddListener(() => {
            if (dialog.OnYesClickEvent != null) {
                dialog.OnYesClickEvent();
            }
        });

        return dialog;
    }

}
