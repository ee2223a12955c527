/*
 * Shared static helpers for tap and swipe tests, item names and asset loading. The input tests
 * read the mouse button state and obey the shared hitEnable switch. Some of them also raycast
 * against one collider and record a world point in hitPos on a hit. The loaders build asset names
 * from zero-padded ids and pass them to ObjectManager, which hands the loaded object to a
 * callback, so results arrive later rather than as return values.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// 共通処理。入力の判定と、アセットバンドルからの画像・Live2Dデータの読み込み
/// </summary>
public class Util
{
	/// <summary>
	/// 判定に使うレイの長さ
	/// </summary>
	private const float RAY_DISTANCE = 1000f;

	/// <summary>
	/// 猫の基本画像の枚数
	/// </summary>
	private const int BASE_CAT_SPRITE_NUM = 23;

	/// <summary>
	/// ごはんの減り具合の段階数
	/// </summary>
	private const int FOOD_STEP_NUM = 3;

	/// <summary>
	/// ごはん(アイテムID 1..3)の名前
	/// </summary>
	private static readonly string[] FOOD_NAME = new string[] { "かつおぶし", "高級かつおぶし", "最高級かつおぶし" };

	/// <summary>
	/// タップ判定の有効・無効
	/// </summary>
	private static bool hitEnable = true;

	/// <summary>
	/// 最後にタップが当たったワールド座標
	/// </summary>
	public static Vector3 hitPos;

	/// <summary>
	/// While false, tapTest returns 0 and every shotTest and swipeTest overload returns false.
	/// </summary>
	public static void setHitEnable(bool enable)
	{
		hitEnable = enable;
	}

	/// <summary>
	/// 指(マウス)の位置がコライダーに当たっているか。layerMaskが0ならそのコライダーだけを調べ、
	/// それ以外はレイヤー内で一番手前のコライダーがそれかを調べる
	/// </summary>
	private static bool isHit(Camera camera, Collider collider, int layerMask)
	{
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// With mask 0 only this collider is tested, so other colliders in front do not block it.
		// With a mask, the nearest hit in those layers must be this collider; a button behind
		// another collider on the same layer fails.
		if (layerMask == 0)
		{
			if (!collider.Raycast(ray, out hit, RAY_DISTANCE))
			{
				return false;
			}
		}
		else if (!Physics.Raycast(ray, out hit, RAY_DISTANCE, layerMask) || hit.collider != collider)
		{
			return false;
		}
		// Input.mousePosition has z 0, so this is the point at zero distance from the camera, not
		// hit.point. Under an orthographic camera it carries the pointer's x and y.
		hitPos = camera.ScreenToWorldPoint(Input.mousePosition);
		return true;
	}

	/// <summary>
	/// タップ判定。コライダーが押されていれば1、それ以外は0
	/// </summary>
	/// <param name="releaseFlg">trueなら指が離れたフレームだけを判定する</param>
	public static int tapTest(Camera camera, Collider collider, bool releaseFlg, int layerMask)
	{
		if (!hitEnable)
		{
			return 0;
		}
		// With releaseFlg true only the release frame counts; with false, every frame the button
		// is held counts.
		bool touch = releaseFlg ? Input.GetMouseButtonUp(0) : Input.GetMouseButton(0);
		if (touch && isHit(camera, collider, layerMask))
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// このフレームでどこかがタップされたか
	/// </summary>
	public static bool shotTest()
	{
		// Only the press frame counts, so a held button fires once.
		return hitEnable && Input.GetMouseButtonDown(0);
	}

	/// <summary>
	/// このフレームでコライダーがタップされたか
	/// </summary>
	public static bool shotTest(Camera camera, Collider collider, int layerMask)
	{
		return shotTest() && isHit(camera, collider, layerMask);
	}

	/// <summary>
	/// 指が画面に触れている(スワイプ中)か
	/// </summary>
	public static bool swipeTest()
	{
		return hitEnable && Input.GetMouseButton(0);
	}

	/// <summary>
	/// コライダーの上をスワイプしているか
	/// </summary>
	public static bool swipeTest(Camera camera, Collider collider, int layerMask = 0)
	{
		return swipeTest() && isHit(camera, collider, layerMask);
	}

	/// <summary>
	/// 桁数に満たない分を0で埋める
	/// </summary>
	public static string fillZero(int num, int digits)
	{
		// For example, 7 with 3 digits gives "007". Longer numbers are not cut, so 1234 stays
		// "1234".
		return num.ToString("D" + digits);
	}

	/// <summary>
	/// 報酬の種類とIDからアイテム名
	/// </summary>
	public static string getItemName(int rewardType, int id)
	{
		switch ((GiftData.GiftType)rewardType)
		{
			case GiftData.GiftType.BELL:
				return "にゃんベル";
			case GiftData.GiftType.BELL_GOLD:
				return "おさかな";
			case GiftData.GiftType.CAN:
				return "猫缶";
			case GiftData.GiftType.ITEM:
				// Food names are indexed by id minus one, so id 1 is the first. Ids outside 1 to 3
				// throw IndexOutOfRangeException.
				return FOOD_NAME[id - 1];
			case GiftData.GiftType.ROOM:
				return "お部屋";
			case GiftData.GiftType.ACCESSORY:
				var accessoryList = LoadDataBase<AccessoryData>.Instance.accessoryDataList;
				// Falls back to a generic name when the list is not loaded or has no match. The
				// dress and background cases do the same.
				var accessory = accessoryList == null ? null : accessoryList.FirstOrDefault(i => i.accessory_id == id);
				if (accessory != null)
				{
					return accessory.name;
				}
				return "アクセサリ";
			case GiftData.GiftType.DRESS:
				var dressList = LoadDataBase<DressData>.Instance.userDressList;
				var dress = dressList == null ? null : dressList.FirstOrDefault(i => i.dressId == id);
				if (dress != null)
				{
					return dress.name;
				}
				return "コーディネート";
			case GiftData.GiftType.HOUSE_CAT:
				return "家猫枠";
			case GiftData.GiftType.CAT:
				return "にゃんこ";
			case GiftData.GiftType.BG:
			// Any type not listed above is treated as a background.
			default:
				var partList = LoadDataBase<BackGroundChangeData>.Instance.BackGroundPartData;
				var part = partList == null ? null : partList.FirstOrDefault(i => i.bgId == id);
				if (part != null)
				{
					return part.name;
				}
				return "背景";
		}
	}

	public static string getOS()
	{
		return Application.platform.ToString();
	}

	/// <summary>
	/// Androidのバージョン(例 "Android OS 4.4.2 / API-19" なら4.4)。読めなければ0
	/// </summary>
	public static float getAndroidVersion()
	{
		Match match = Regex.Match(SystemInfo.operatingSystem, @"(\d+)\.(\d+)");
		if (!match.Success)
		{
			return 0f;
		}
		// InvariantCulture keeps the dot as the decimal separator under locales that write
		// decimals with a comma.
		return float.Parse(match.Groups[1].Value + "." + match.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	private static void loadSprite(LoadAssetBundle.AssetBundleType type, string path, Action<Sprite> callback)
	{
		ObjectManager.GetInstance().Register(type, path, (UnityEngine.Object obj) => {
			// A loaded object that is not a Sprite reaches the callback as null.
			callback(obj as Sprite);
		});
	}

	/// <summary>
	/// 報酬のアイコン(size は "s" か "m")
	/// </summary>
	public static void getRewardSprite(Action<Sprite> callback, int rewardType, int id, string size)
	{
		switch ((GiftData.GiftType)rewardType)
		{
			case GiftData.GiftType.ACCESSORY:
				getAccessorySprite(id, callback, size);
				break;
			case GiftData.GiftType.DRESS:
				getDressSprite(id, callback, size);
				break;
			default:
				// For example, type 3, id 12 and size "s" load "reward_03_012_s".
				loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_REWARD, "reward_" + fillZero(rewardType, 2) + "_" + fillZero(id, 3) + "_" + size, callback);
				break;
		}
	}

	/// <summary>
	/// 報酬のアイコンを読み込んでspriteに出す（画像の大きさに合わせる）
	/// </summary>
	public static void setRewardSprite(UI2DSprite sprite, int rewardType, int id, string size)
	{
		getRewardSprite((loadSprite) =>
		{
			sprite.nextSprite = loadSprite;
			sprite.MakePixelPerfect();
		}, rewardType, id, size);
	}

	/// <summary>
	/// アクセサリの画像。IDが0(アクセサリなし)なら読み込まない
	/// </summary>
	public static void getAccessorySprite(int accessoryId, Action<Sprite> callback, string size)
	{
		if (accessoryId == 0)
		{
			// The callback is never called for id 0, so callers must not wait on it.
			return;
		}
		loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_ACCESSORY, "accessory_" + fillZero(accessoryId, 3) + "_" + size, callback);
	}

	public static void getHomeBgSprite(int bgSpriteId, Action<Sprite> callback)
	{
		loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_HOME_BG, "homebg_" + fillZero(bgSpriteId, 3), callback);
	}

	/// <summary>
	/// 猫の基本画像(アニメーションのコマ)を全部読み込んでから返す
	/// </summary>
	public static void getBaseCatSprite(int catId, Action<Sprite[]> callback)
	{
		// Frames are stored by index, so the array order matches frame numbers even if loads
		// finish out of order. The callback fires once, when the 23rd completion is counted.
		Sprite[] spriteList = new Sprite[BASE_CAT_SPRITE_NUM];
		int loadCount = 0;
		for (int i = 0; i < BASE_CAT_SPRITE_NUM; i++)
		{
			int index = i;
			// For example, cat 5 and frame 7 give "005/basecat_005_07".
			loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_BASE_CAT, fillZero(catId, 3) + "/basecat_" + fillZero(catId, 3) + "_" + fillZero(index, 2), (sprite) => {
				spriteList[index] = sprite;
				loadCount++;
				if (loadCount == BASE_CAT_SPRITE_NUM)
				{
					callback(spriteList);
				}
			});
		}
	}

	public static void getDropCatSprite(CatColorConst color, RarityConst rarity, Action<Sprite> callback)
	{
		// Enum values go into the name as plain numbers, so rarity SR ends in "_3".
		loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_DROP_CAT, "dropcat_" + (int)color + "_" + (int)rarity, callback);
	}

	public static void getDressSprite(int dressId, Action<Sprite> callback, string size)
	{
		loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_DRESS, "dress_" + fillZero(dressId, 3) + "_" + size, callback);
	}

	/// <summary>
	/// 置いたごはんの画像(step は減り具合の段階)
	/// </summary>
	public static void getFoodSprite(Action<Sprite> callback, int itemId, int step)
	{
		loadSprite(LoadAssetBundle.AssetBundleType.SPRITE_FOOD, "food_" + fillZero(itemId, 3) + "_" + step, callback);
	}

	/// <summary>
	/// ごはんの残りから画像の段階(1..FOOD_STEP_NUM)。少しでも残っていれば1
	/// </summary>
	public static int getFoodStep(int amount, int max)
	{
		if (max <= 0)
		{
			// A missing maximum shows the highest step.
			return FOOD_STEP_NUM;
		}
		// Rounds the filled share of three steps up, then clamps. With max 9: amount 9 gives 3,
		// amount 4 gives ceil(1.33) = 2, amount 1 gives 1, and amount 0 also gives 1 because of
		// the clamp.
		return Mathf.Clamp(Mathf.CeilToInt((float)amount * FOOD_STEP_NUM / max), 1, FOOD_STEP_NUM);
	}

	/// <summary>
	/// Live2Dモデルのバンドル名(猫とコーディネートごと)
	/// </summary>
	private static string getLive2DBundleName(int catId, int dressId)
	{
		// For example, cat 1 and dress 0 give "live2d_001_000". The texture, model and motion
		// loads of one model all use this bundle name.
		return "live2d_" + fillZero(catId, 3) + "_" + fillZero(dressId, 3);
	}

	public static void getLive2DTexture(int catId, int dressId, int index, Action<Texture2D> callback)
	{
		// Live2D loads use RegisterNoCache, unlike the sprite loads above.
		ObjectManager.GetInstance().RegisterNoCache(LoadAssetBundle.AssetBundleType.LIVE2D_TEXTURE, getLive2DBundleName(catId, dressId), "texture_" + fillZero(index, 2), (UnityEngine.Object obj) => {
			callback(obj as Texture2D);
		});
	}

	public static void getLive2DMoc(int catId, int dressId, Action<TextAsset> callback)
	{
		ObjectManager.GetInstance().RegisterNoCache(LoadAssetBundle.AssetBundleType.LIVE2D_MOC, getLive2DBundleName(catId, dressId), "model", (UnityEngine.Object obj) => {
			callback(obj as TextAsset);
		});
	}

	public static void getLive2DMtn(int catId, int dressId, string motionName, Action<TextAsset> callback)
	{
		ObjectManager.GetInstance().RegisterNoCache(LoadAssetBundle.AssetBundleType.LIVE2D_MOTION, getLive2DBundleName(catId, dressId), motionName, (UnityEngine.Object obj) => {
			callback(obj as TextAsset);
		});
	}
}
