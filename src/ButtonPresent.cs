/*
 * Opens the present box. On click it fetches all of the user's gifts from the server behind a
 * loading indicator, then shows either a "no presents" notice or the gift list window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonPresent : SimpleButton
{
    public GameObject commonPopupPrefab;
    public GameObject presentPrefab;


    protected override void Start()
    {
        base.Start();
        onClickEvent.AddListener(() =>
        {
            NowLoading.setVisible(true);
            Hashtable param = new Hashtable
            {
                { "uniqueID", SceneBase.UUID },
            };

            SceneBase.dbAccessor.loadStart("getAllGifts", "Gift", param, delegate (DBResult result) {
                NowLoading.setVisible(false);
                IList<GiftData> gifts = GiftData.convert_to_gifts(result["result"]);
                if (gifts.Count == 0) {
                    LiliyaAnnounceDialog.Popup(commonPopupPrefab, "確認", "おくりものはないにゃ！", DialogPopup.Type.OK, LiliyaAnnounceDialog.LiliyaPose.Goro);
                } else {
                    // GiftMain's Start sends its own getAllGifts request and replaces this list
                    // with that result.
                    GiftMain.PopupDialog(presentPrefab, gifts);
                }
            }, true);
        });
    }
}
