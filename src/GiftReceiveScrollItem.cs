/*
 * Builds one row for the received-gifts dialog. Bell and gold bell use the sprites assigned on the
 * prefab, any other type loads its small reward sprite, and the count label shows num.
 */
using System;
using UnityEngine;

public class GiftReceiveScrollItem : MonoBehaviour {
    public Sprite bellSprite;                                   // 茶色のにゃんベル
    public Sprite goldBellSprite;

    /// <summary>
    /// Reads the sprite fields from the new instance, so the prefab must carry this component with
    /// both sprites set.
    /// </summary>
    public static GameObject CreateScrollItem(GameObject prefab, GiftData giftData) {
        GameObject initItem = Instantiate(prefab) as GameObject;
        // Gift種別によって画像を切り替える。
        GiftReceiveScrollItem giftReceiveScrollItem = initItem.GetComponent<GiftReceiveScrollItem>();

        UI2DSprite itemSprite = initItem.transform.FindChild("itemIcon").GetComponent<UI2DSprite>();
        if (giftData.gift_type == GiftData.GiftType.BELL) {
            itemSprite.nextSprite = giftReceiveScrollItem.bellSprite;
        } else if (giftData.gift_type == GiftData.GiftType.BELL_GOLD) {
            itemSprite.nextSprite = giftReceiveScrollItem.goldBellSprite;
        } else {
            // 各ギフトタイプに合わせた画像を表示する
            Util.getRewardSprite((Sprite loadSprite) => {
                // The row is returned at once; the loaded sprite is applied whenever this callback
                // runs, sized to its texture's pixels.
                itemSprite.nextSprite = loadSprite;
                itemSprite.type = UIBasicSprite.Type.Simple;
                itemSprite.width = loadSprite.texture.width;
                itemSprite.height = loadSprite.texture.height;
            }, (Int32)giftData.gift_type, giftData.gift_id, "s");
        }

        GameObject countLabel = initItem.transform.FindDeepChild("countLabel").gameObject;
        countLabel.GetComponent<UILabel>().text = giftData.num.ToString();

        return initItem;
    }
}
