/*
 * Holds one gift from the user's present box as parsed from a server response, together with a
 * helper that loads its small icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GiftData {

    public int user_gift_id;
    public GiftType gift_type;

    /// <summary>
    /// gift_type ごとに異なる値が入る。 type=cat {ナンバー}
    /// </summary>
    public int gift_id;

    public string name;

    /// <summary>
    /// ギフトの数を表します。にゃんべるだった場合は、にゃんべるの数が入ります。
    /// </summary>
    public int num;

    /// <summary>
    /// ギフトの説明用のテキスト
    /// </summary>
    public string text;

    /// <summary>
    /// 紹介するにゃんこのID
    /// </summary>
    public int sentCatId;

    /// <summary>
    /// 着用されているアクセサリーのID
    /// </summary>
    public int playedAccessoryId;

    /// <summary>
    /// Expects a List&lt;object&gt; of dictionaries keyed user_gift_id, gift_type, gift_id,
    /// gift_name, gift_num, gift_text, cat_id and accessory_id; a different shape or a missing key
    /// throws. Enum.Parse accepts a name or a number, so "2" and "BELL_GOLD" both give BELL_GOLD,
    /// and an undefined number such as "99" passes through as (GiftType)99.
    /// </summary>
    public static IList<GiftData> convert_to_gifts(object resValue) {
        IList<GiftData> gifts = new List<GiftData>();

        List<object> itemObjectList = (List<object>)resValue;

        foreach (object item in itemObjectList) {
            Dictionary<string, object> giftTable = (Dictionary<string, object>)item;

            GiftData giftData = new GiftData();
            giftData.user_gift_id = Convert.ToInt32(giftTable["user_gift_id"]);
            giftData.gift_type = (GiftType)Enum.Parse(typeof(GiftType), giftTable["gift_type"].ToString());
            giftData.gift_id = Convert.ToInt32(giftTable["gift_id"]);
            giftData.name = Convert.ToString(giftTable["gift_name"]);
            giftData.num = Convert.ToInt32(giftTable["gift_num"]);
            giftData.text = Convert.ToString(giftTable["gift_text"]);
            giftData.sentCatId = Convert.ToInt32(giftTable["cat_id"]);
            giftData.playedAccessoryId = Convert.ToInt32(giftTable["accessory_id"]);

            gifts.Add(giftData);
        }

        return gifts;
    }

    /// <summary>
    /// Loads the small ("s") reward sprite for this gift's type and id and hands it to func.
    /// </summary>
    public void getSprite(Action<Sprite> func) {
        Util.getRewardSprite(func, (int)gift_type, gift_id, "s");
    }

    /// <summary>
    /// These numbers are cast to int for Util.getRewardSprite and for GiftMain's bundling, so
    /// changing them changes what those receive.
    /// </summary>
    public enum GiftType {
        BELL = 1,
        BELL_GOLD = 2,
        CAN = 3,
        ITEM = 4,
        ROOM = 5,
        ACCESSORY = 6,
        DRESS = 7,
        HOUSE_CAT = 8,
        CAT = 9,
        BG = 10
    }

}
