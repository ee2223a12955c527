/*
 * A simpler gift row that shows "name x num", the text and the small icon; collectGift passes the
 * gift's id to GiftMain.receiveGift, so setData must run first.
 */
using UnityEngine;

public class GiftPrefab : MonoBehaviour {

    public UILabel labelTitle;
    public UILabel labelContent;
    public UI2DSprite itemImage;
    public GiftMain _main;

    GiftData _data;

	public void setData(GiftData data, GiftMain main) {
		_main = main;
		_data = data;
		
		string title = data.name + " x " + data.num.ToString();
		
		labelTitle.text = title;
		labelContent.text = data.text;
		data.getSprite((Sprite sp) => {
			itemImage.nextSprite = sp;
		});
	}

	public void collectGift() {
		_main.receiveGift(_data.user_gift_id);
	}
}
