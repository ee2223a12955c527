/*
 * Stores album photos in PlayerPrefs. Each photo is one string, "width,height,base64 PNG", under
 * the prefix plus a three-digit id, with a separate "_FAVORITE" integer beside it. The ids in use
 * are kept as a comma-joined string under "TEST_SHOOT_DATA_LIST". Save writes the photo and then
 * rewrites that list, DeletePhoto removes both keys and rewrites it, and Load rebuilds a sprite.
 * Save reports its failures through OnError and returns false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class PhotoPrefsAccessor
{
	
	private const char SEPARATOR = ',';

	public const string PhotoPrefix = "TEST_SHOOT_DATA";

	/// <summary>
	/// エラー時に呼ばれるコールバック
	/// </summary>
	public event Action<string> OnError;

	/// <summary>
	/// 保存された写真のID.
	/// </summary>
	/// <returns>The photo identifiers.</returns>
	public int[] getPhotoIds()
	{
		// A missing or empty list gives an empty array.
		string idList = PlayerPrefs.GetString("TEST_SHOOT_DATA_LIST", string.Empty);

		if(string.IsNullOrEmpty(idList))
			return new int[0];

		Debug.Log("Album Photo IDs from \"TEST_SHOOT_DATA_LIST\" = " + idList);

		string[] rawIdList = idList.Split(SEPARATOR);

		return rawIdList
			.Select( i=>
				{
				int result = default (int);
				// An entry that does not parse is logged and turned into -1, which the Where below
				// drops, so "3,x,7" gives [3,7].
				if (int.TryParse(i, out result))
				 return result;
				Debug.LogError("photo id list parse error. id:" + i);
				return -1;
				})
			.Where( i => i >= 0).ToArray();
	}

	/// <summary>
	/// Returns the lowest id from 0 to SAVE_PHOTO_MAX-1 that is not in the list. For example,
	/// [0,1,3] gives 2, and -1 means every slot is taken.
	/// </summary>
	public int findEmptyPhotoId()
	{
		int[] photoIds = getPhotoIds();
		for(int i  = 0; i < AlbumData.SAVE_PHOTO_MAX; i++)
		{
			if(!photoIds.Any( id => i == id ))
				return i;
		}
		return -1;
	}

	/// <summary>
	/// PhotoPrefsから指定キーの写真を取得します。<br/>
	/// 元々保存していた大きさにリサイズされます。<br/>
	/// </summary>
	/// <param name="photoId">Photo identifier.</param>
	public PhotoData Load(int photoId)
	{
		PhotoData result = null;
		
		// フォトデータ
		string dataKey = FormatDataKey(photoId);
		string originData = PlayerPrefs.GetString(dataKey, string.Empty);

		// The base64 alphabet has no comma, so a valid record splits into exactly three parts.
		string[] rawData = originData.Split(SEPARATOR);

		Debug.Log("Photo load : originData = " + originData);

		// データがないかフォーマットが違ったらnullを返す
		if(rawData.Length != 3)
			return null;

		// 横幅
		int width = int.Parse(rawData[0]);
		// 縦幅
		int height = int.Parse(rawData[1]);
		// 画像データ
		string encodedStr = rawData[2];

		Debug.Log("photoId = " + photoId + ", dataKey = " + dataKey + ". load data[" + ( !string.IsNullOrEmpty(encodedStr) ? "hit!" : "not found" ) + "]");

		if(!string.IsNullOrEmpty(encodedStr))
		{
			byte[] imageData = Convert.FromBase64String(encodedStr);
			// LoadImage resizes the texture to the PNG's own size, while the sprite rect below
			// uses the stored width and height.
			Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
			texture.LoadImage(imageData);

			// Vector2.zero puts the pivot at the bottom-left corner.
			Sprite sprite = Sprite.Create(texture, new Rect(0,0,width,height), Vector2.zero);

			// お気に入りの判定を返す
			int favoriteFlag = PlayerPrefs.GetInt(dataKey + "_FAVORITE", 0);

			// Favorite is true only when the stored flag is exactly 1.
			result = new PhotoData()
			{
				savePhotoId = photoId,
				favorite = favoriteFlag == 1,
				photo = sprite
			};
		}

		return result;
	}

	/// <summary>
	/// PhotoPrefsにsaveTextureを保存します。<br/>
	/// </summary>
	/// <param name="photoId">Photo identifier.</param>
	/// <param name="saveTexture">Save texture.</param>
	public bool Save(int photoId, Texture2D saveTexture)
	{
		// The check counts every stored id, including photoId itself if it is already present.
		int[] ids = getPhotoIds();
		if (AlbumData.SAVE_PHOTO_MAX <= ids.Length) {
			if (OnError != null) {
				OnError("アルバムがいっぱいで\n保存できないにゃ！");
			}
			return false;
		}
		// 保存用キー
		string dataKey = FormatDataKey(photoId);

		// Texture2DからpngBinaryデータを作成してstring型でPlayerPrefsに保存する。
		byte[] bytes = saveTexture.EncodeToPNG();
		string originData = "";

		// A 640x480 texture produces "640,480," followed by the base64 text.
		originData += saveTexture.width.ToString() + SEPARATOR;
		originData += saveTexture.height.ToString() + SEPARATOR;
		originData += Convert.ToBase64String(bytes);

		try
		{
			// If this write fails, OnError is raised and the id list is left unchanged.
			PlayerPrefs.SetString(dataKey, originData);
		}
		catch(PlayerPrefsException e)
		{
			Debug.LogError(e.StackTrace);

			if(OnError != null)
			{
				OnError("保存に失敗したのにゃ！");
			}

			return false;
		}

		// 現在保存されている写真のキーを更新
		List<int> photoIdList = ids.Where( i => i != photoId).ToList();
		photoIdList.Add(photoId);

		UpdatePhotoIds(photoIdList.ToArray());

		Debug.Log("save photo data. dataKey = " + dataKey + "\n[ " + originData + " ]");

		// Flushes to disk only after both the photo and the id list are written.
		PlayerPrefs.Save();

		return true;
	}
	
	/// <summary>
	/// PhotoPrefsにsaveSpriteを保存します。<br/>
	/// </summary>
	/// <param name="photoId">Photo identifier.</param>
	/// <param name="saveSprite">Save sprite.</param>
	public bool Save(int photoId, Sprite saveSprite)
	{
		return Save(photoId, saveSprite.texture);
	}

	/// <summary>
	/// お気に入り状態の更新
	/// </summary>
	/// <param name="photoId">写真のユニーク番号（0 - 99）</param>
	/// <param name="favorite">お気に入りに登録するかどうか</param>
	public void UpdateFavorite(int photoId, bool favorite)
	{
		string dataKey = FormatDataKey(photoId);

		string log = "photo data update. dataKey = " + dataKey +
			"_FAVORITE => " + favorite.ToString();

		Debug.Log(log);

		PlayerPrefs.SetInt(dataKey + "_FAVORITE", favorite ? 1 : 0);

		PlayerPrefs.Save();
	}

	public void DeletePhoto(int photoId)
	{
		string dataKey = FormatDataKey(photoId);

		Debug.Log("photo data delete. dataKey = " + dataKey);

		PlayerPrefs.DeleteKey(dataKey);
		PlayerPrefs.DeleteKey(dataKey + "_FAVORITE");

		var photoIds = getPhotoIds().Where( i => i != photoId).ToList();

		UpdatePhotoIds(photoIds.ToArray());
	}

	private void UpdatePhotoIds(int[] photoIds)
	{
		string idListStr = string.Empty;
		
		// Ids are comma-joined with no trailing separator. An empty array writes "", which
		// getPhotoIds reads as no photos.
		if(photoIds.Length >= 1)
		{
			idListStr += photoIds[0].ToString();
			for(int i = 1; i < photoIds.Length; i++)
				idListStr += SEPARATOR + photoIds[i].ToString();
		}
		
		Debug.Log("Update Album Photo IDs from \"TEST_SHOOT_DATA_LIST\" = {" + idListStr + "}");
		
		PlayerPrefs.SetString("TEST_SHOOT_DATA_LIST", idListStr);
	}

	private string FormatDataKey(int id)
	{
		// "{1:000}" pads the id to three digits, so 7 gives "TEST_SHOOT_DATA007".
		return string.Format("{0}{1:000}", PhotoPrefix, id);
	}
}
