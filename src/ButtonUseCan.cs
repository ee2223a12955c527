/*
 * Lets the player spend a cat-food can on the cat this button belongs to. exec opens a yes/no
 * popup whose answer picks the next step: useCan sends a canHeal request through
 * SceneBase.dbAccessor, gotoShop opens the exchange tab of the shop, and cancel does nothing more.
 * canHeal takes the response and updates both the cat's floating text and HomeMain's can counter.
 */
using UnityEngine;
using System.Collections;

public class ButtonUseCan : ButtonBase
{
	private HomeMain homeMain;
	private CatHome cat;

	protected override void Awake ()
	{
		base.Awake ();

		homeMain = GameObject.Find("homeMain").GetComponent<HomeMain>();
		// The CatHome sits on the picParent sibling under the same parent, so this button must be
		// a direct child of the cat's root object.
		cat      = transform.parent.FindChild("picParent").GetComponent<CatHome>();
	}

	protected override void exec ()
	{
		print("hit");
		_execFlg = true;

		//	SE.
		UtilSound.playVolumeSE(SEConst.SE_OPEN_WINDOW);

		// The choice uses the locally cached can count; the count in the heal response later
		// replaces the displayed value through setCanNum.
		if (LoadDataBase<UserData>.Instance.status.can > 0) {
			DialogPopup.popup(homeMain.confirmPopupPrefab, "猫缶を使って\n" + cat.catName + "を回復するにゃ？", "確認",
			                  new VoidCallback(useCan),
			                  new VoidCallback(cancel),
			                  DialogPopup.Type.IIE_HAI);
		} else {
			DialogPopup.popup(homeMain.confirmPopupPrefab, "猫缶がないのにゃあ\n購入するにゃ？", "確認",
			                  new VoidCallback(gotoShop),
			                  new VoidCallback(cancel),
			                  DialogPopup.Type.IIE_HAI);
		}
	}

	public void useCan() {
		NowLoading.setVisible(true);
		Hashtable reqMap;
		reqMap = new Hashtable ();
		reqMap.Add("uniqueID", SceneBase.UUID);
		SceneBase.dbAccessor.loadStart("canHeal", "Home", reqMap, canHeal, false, false);
	}

	public void canHeal(DBResult res) {
		_execFlg = false;
		NowLoading.setVisible(false);
		DBResult resultValue = res.getNestResult("result").getNestResult("healStatus");
		int addValue = resultValue.getValue<int>("cat_hp", 0);
		int canNum = resultValue.getValue<int>("can_num", 0);
		LoadDataBase<UserData>.Instance.status.nadePoint = resultValue.getValue<int>("nade_point", 0);
		LoadDataBase<UserData>.Instance.status.npLeftTime = resultValue.getValue<int>("np_left_time", 0);

		//	SE.
		UtilSound.playVolumeSE(SEConst.SE_HEAL);

		// loveUp only shows addValue as floating text and refreshes HomeMain's nade point display.
		cat.loveUp(addValue);
		
		homeMain.setCanNum(canNum);
	}

	public void gotoShop() {
		LoadDataBase<ShopData>.Instance.shopInit(ShopMain.Mode.Exchange, null, "tab1");
	}

	public void cancel() {
		_execFlg = false;
	}
}
