/*
 * Downloads asset bundles from the asset bundle URL through Unity's versioned cache and hands one
 * named asset of the requested kind to a callback. loadAsset derives the bundle name from the type
 * and keeps the bundle in bundleList for later calls. loadAssetNoCache takes an explicit bundle
 * name and unloads the bundle after use. Failures are logged, and when asked for, an error dialog
 * is shown with the prefab given to setDialogPrefab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットバンドルの読み込み。読み込んだバンドルは保持し、名前を指定してアセットを取り出す
/// </summary>
public class LoadAssetBundle : MonoBehaviour
{
	/// <summary>
	/// バンドルの種類。ボイスは SOUND_CAT_VOICE_SCRIPT からバージョン順に並ぶ
	/// </summary>
	public enum AssetBundleType
	{
		SPRITE_REWARD,
		SPRITE_ACCESSORY,
		SPRITE_HOME_BG,
		SPRITE_BASE_CAT,
		SPRITE_DROP_CAT,
		SPRITE_DRESS,
		SPRITE_FOOD,
		LIVE2D_TEXTURE,
		LIVE2D_MOC,
		LIVE2D_MOTION,
		SOUND_CAT_VOICE_SCRIPT,
	}

	/// <summary>
	/// ボイスのバンドル1つに入るキャラ数
	/// </summary>
	private const int VOICE_CHARA_NUM_PER_BUNDLE = 100;

	/// <summary>
	/// バンドルのバージョン
	/// </summary>
	private const int BUNDLE_VERSION = 1;

	private GameObject dialogPrefab;

	/// <summary>
	/// 読み込み済みのバンドル
	/// </summary>
	private Dictionary<string, AssetBundle> bundleList = new Dictionary<string, AssetBundle>();

	public void setDialogPrefab(GameObject prefab)
	{
		dialogPrefab = prefab;
	}

	/// <summary>
	/// キャラのボイスが入っているボイスバンドルのバージョン(1から)
	/// </summary>
	public static int getVerByCharaID(int charaID)
	{
		// Integer division groups characters by 100, so IDs 1 to 100 give 1 and 101 to 200 give 2.
		// ID 0 also gives 1 because C# division truncates toward zero.
		return (charaID - 1) / VOICE_CHARA_NUM_PER_BUNDLE + 1;
	}

	/// <summary>
	/// 種類のバンドルから名前のアセットを読み込む。バンドルは保持する
	/// </summary>
	/// <param name="errorDialogFlg">読み込めなかった時にダイアログを出すか</param>
	public void loadAsset(AssetBundleType type, string path, Action<UnityEngine.Object> onLoaded, bool errorDialogFlg)
	{
		StartCoroutine(load(type, getBundleName(type), path, onLoaded, errorDialogFlg, true));
	}

	/// <summary>
	/// 名前を指定したバンドルからアセットを読み込む。バンドルは読み込み後に解放する
	/// </summary>
	public void loadAssetNoCache(AssetBundleType type, string bundleName, Action<UnityEngine.Object> onLoaded, bool errorDialogFlg, string fileName)
	{
		StartCoroutine(load(type, bundleName, fileName, onLoaded, errorDialogFlg, false));
	}

	private IEnumerator load(AssetBundleType type, string bundleName, string path, Action<UnityEngine.Object> onLoaded, bool errorDialogFlg, bool cacheFlg)
	{
		AssetBundle bundle;
		if (!bundleList.TryGetValue(bundleName, out bundle))
		{
			// The cache keeps a downloaded bundle per URL and version, so raising BUNDLE_VERSION
			// makes every bundle download again.
			WWW www = WWW.LoadFromCacheOrDownload(Environment.ASSET_BUNDLE_URL + bundleName, BUNDLE_VERSION);
			yield return www;
			if (www.error != null)
			{
				showError(bundleName, errorDialogFlg);
				yield break;
			}
			bundle = www.assetBundle;
			// Another coroutine may have stored the same bundle while this one waited, and
			// Dictionary.Add would throw on the duplicate key.
			if (cacheFlg && !bundleList.ContainsKey(bundleName))
			{
				bundleList.Add(bundleName, bundle);
			}
		}

		UnityEngine.Object asset = bundle.Load(path, getAssetType(type));
		if (!cacheFlg)
		{
			// Unload(false) frees the bundle but leaves the asset just loaded usable.
			bundle.Unload(false);
		}
		if (asset == null)
		{
			showError(bundleName + "/" + path, errorDialogFlg);
			yield break;
		}
		onLoaded(asset);
	}

	private void showError(string name, bool errorDialogFlg)
	{
		Debug.LogWarning("LoadAssetBundle error : " + name);
		if (errorDialogFlg)
		{
			DialogPopup.popup(dialogPrefab, "データの読み込みにしっぱいしたにゃ", "エラー", null, null, DialogPopup.Type.OK);
		}
	}

	private static string getBundleName(AssetBundleType type)
	{
		if (type >= AssetBundleType.SOUND_CAT_VOICE_SCRIPT)
		{
			// Types from the voice entry up get numbered names, so SOUND_CAT_VOICE_SCRIPT is
			// voice_1 and a value two past it is voice_3. Other types use their lower-cased names,
			// such as sprite_reward.
			return "voice_" + (type - AssetBundleType.SOUND_CAT_VOICE_SCRIPT + 1);
		}
		return type.ToString().ToLower();
	}

	private static Type getAssetType(AssetBundleType type)
	{
		switch (type)
		{
			case AssetBundleType.LIVE2D_TEXTURE:
				return typeof(Texture2D);
			case AssetBundleType.LIVE2D_MOC:
			case AssetBundleType.LIVE2D_MOTION:
				return typeof(TextAsset);
			default:
				if (type >= AssetBundleType.SOUND_CAT_VOICE_SCRIPT)
				{
					return typeof(AudioClip);
				}
				return typeof(Sprite);
		}
	}
}
