/// <summary>
/// チュートリアルの段階. この順に進む. SceneBase が 0 から数で回すので値は 0 から連番.
/// </summary>
public enum TutorialState
{
	MENU_TO_PUT_FOOD = 0,		// メニューからごはんを置く
	SELECT_FOOD,				// ごはんを選ぶ
	MENU_TO_BUY_ACCESSORY,		// メニューからアクセサリーを買いに行く
	SELECT_BUY_ACCESSORY,		// 買うアクセサリーを選ぶ
	MENU_TO_PUT_ACCESSORY,		// メニューからアクセサリーを置く
	SELECT_PUT_ACCESSORY,		// 置くアクセサリーを選ぶ
	MENU_TO_BUY_DRESS,			// メニューから衣装を買いに行く
	SELECT_BUY_DRESS,			// 買う衣装を選ぶ
	MENU_TO_HOME,				// ホームに戻る(ここからホームの猫を選べる)
	MENU_TO_DRESSUP,			// メニューからきせかえ
	USE_DRESS_CONFIRM,			// 衣装を使う確認(猫を選んで出る)
	DRESSUP_START,				// きせかえ開始
}
