/*
 * Manages a local photo album through PhotoPrefsAccessor. initAlbum rebuilds photoList from the
 * stored ids and opens the album scene; at that point each entry holds only its id. The other
 * methods change storage first and then keep photoList in step. Saving picks an empty slot, and
 * sharing writes a stored photo as a PNG to a fixed cache path and hands that path to the caller.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class PhotoData
{
	public int savePhotoId;
	public bool favorite;
	public Sprite photo;
	/// <summary>
	/// Starts as an empty action, so it can be invoked without a null check.
	/// </summary>
	public Action loadFinishedCallback = () => {};
}

public class AlbumData : LoadDataBase<AlbumData>
{
	public const int SAVE_PHOTO_MAX = 100;

	public List<PhotoData> photoList;

	public void initAlbum() {
		NowLoading.setVisible (true);

		PhotoPrefsAccessor storageAccessor = new PhotoPrefsAccessor();
        var savePhotoIds = storageAccessor.getPhotoIds();

		this.photoList = new List<PhotoData>();
        for (int i = 0; i < savePhotoIds.Length; i++)
        {
            this.photoList.Add(new PhotoData { savePhotoId = savePhotoIds[i] });
        }

		SceneBase.moveScene ("album");
	}

	public void SavePhotoInEmpty(Sprite saveSprite, Action<int> doneCallback, Action<string> onErrorCallback)
	{
		PhotoPrefsAccessor storageAccessor = new PhotoPrefsAccessor();
		int emptyPhotoId = storageAccessor.findEmptyPhotoId ();
		storageAccessor.OnError += onErrorCallback;
		// doneCallback runs only when Save reports success; failures reach the caller only through
		// the OnError handler attached just above.
		if (storageAccessor.Save (emptyPhotoId, saveSprite)) {
			doneCallback (emptyPhotoId);
			
		}
	}

	public string PHOTO_LOCAL_CACHE_PATH {
		get {
			return Application.temporaryCachePath + "/lilitomo_photo_album.png";
		}
	}

	public void SaveLocalStorageInCache(int photoId, Action<string> doneCallBack, Action<string> onErrorCallback)
	{
		PhotoPrefsAccessor storageAccessor = new PhotoPrefsAccessor();
		PhotoData photoData = storageAccessor.Load (photoId);
		if(photoData.photo != null){
			string photoPath = PHOTO_LOCAL_CACHE_PATH;
			try
			{
				// Every share overwrites the same cache file, so an earlier path points at the
				// newest photo once another share has run.
				File.WriteAllBytes (photoPath, photoData.photo.texture.EncodeToPNG ());
			}
			catch(Exception ex)
			{
				Debug.LogError(ex.StackTrace);
				if(onErrorCallback != null) onErrorCallback("写真のシェアに失敗したにゃ！");
				return;
			}
				
			if (doneCallBack != null)
				doneCallBack (photoPath);
		}else{
			if(onErrorCallback != null) {
				Debug.LogError("not found photo id . => " + photoId);
				onErrorCallback("写真のシェアに失敗したにゃ！");
			}
		}
	}

	public void UpdateFavorite (int photoId, bool favorite){
		PhotoPrefsAccessor storageAccessor = new PhotoPrefsAccessor();
		storageAccessor.UpdateFavorite (photoId, favorite);
	
		var targetPhotoData = this.photoList.Where (i => photoId == i.savePhotoId).First();
		targetPhotoData.favorite = favorite;
	}

	public void deletePhoto (int photoId){
	
		PhotoPrefsAccessor storageAccessor = new PhotoPrefsAccessor();
		storageAccessor.DeletePhoto (photoId);

		// A missing id is tolerated here; the storage delete has already run either way.
		PhotoData target = this.photoList.Find(i => i.savePhotoId == photoId);
		if(target != null) {
			this.photoList.Remove (target);
		}
	}

}
