/*
 * Implements the album scene. Awake creates the photo list and a counter label showing the saved
 * photo count out of AlbumData.SAVE_PHOTO_MAX. Start makes a photo click open a popup menu placed
 * under the clicked item, and makes a delete remove the entry, refresh the list and update the
 * counter. A coroutine then loads the stored photo textures, filling at most one photo per frame
 * into the matching AlbumData records.
 */
using System;
using UnityEngine;
using System.Collections;

public class AlbumMain : SceneBase {

  public GameObject albumScrollListViewPrefab;
  AlbumScrollList scrollListView;

  public GameObject albumCountsPrefab;
  UILabel albumCount;

  public GameObject photoDialogPrefab;
  public GameObject menuPrefab;

  protected override void Awake ()
  {
    base.Awake();
    var albumScrollView = Instantiate(albumScrollListViewPrefab) as GameObject;
    scrollListView = albumScrollView.GetComponent<AlbumScrollList>();

    var albumCountsLabel = Instantiate(albumCountsPrefab) as GameObject;
    albumCount = albumCountsLabel.transform.FindChild("countLabel").GetComponent<UILabel>();
    // "D3" pads the count to three digits, so 5 saved photos shows "005/" followed by the maximum.
    albumCount.text = LoadDataBase<AlbumData>.Instance.photoList.Count.ToString("D3") + "/" + AlbumData.SAVE_PHOTO_MAX;

    UtilSound.playVolumeBGM(BGM.BGMConst.BGM_STORY);
  }

  protected void Start()
  {
    scrollListView.OnClickScrollItemEvent += delegate(PhotoData data) {
      var selectItem = scrollListView.LastSelectScrollItem();
      AlbumPopupMenu menu = AlbumPopupMenu.Popup(
        menuPrefab,
        data);
	  var pop = menu.transform.FindChild("window");
	  var org = pop.localPosition;
      // The world position is set first, then read back in local space, so the 90-unit drop and
      // the restored z are applied in the window's own coordinates.
      pop.position = selectItem.transform.position;
      var pos = pop.localPosition;
      pos.y -= 90f;
      pos.z = org.z;
	  pop.localPosition = pos;
	  

      menu.OnDeleteEvent += delegate(PhotoData photoData) {
        // AlbumPopupMenu has already deleted the photo from AlbumData before raising this event,
        // so only the list entry and the counter are updated here.
        scrollListView.ScrollListView.RemoveScrollItem(selectItem.gameObject, false);
        scrollListView.ReloadScrollView();
        Destroy(menu.gameObject);

        // 写真の削除にゃメッセージ
        PhotoDialog.Popup(
          photoDialogPrefab,
          photoData.photo, 
          "写真を削除にゃ", 
          "写真を削除したにゃ！",
          PhotoDialog.Type.OK
          );
        albumCount.text = LoadDataBase<AlbumData>.Instance.photoList.Count.ToString("D3") + "/" + AlbumData.SAVE_PHOTO_MAX;
      };

      menu.OnDestroyEvent += delegate() {
        // Also fires when the delete handler above destroys the menu, so the cursor is cleared
        // after a delete too.
        scrollListView.SelectCursor(null);
      };
    };
    // The coroutine is started by name, so renaming loadPhotoAsync without changing this string
    // stops the photos from loading.
    StartCoroutine("loadPhotoAsync");
  }

  System.Collections.IEnumerator loadPhotoAsync()
  {
    PhotoPrefsAccessor accessor = new PhotoPrefsAccessor();
    foreach (var id in accessor.getPhotoIds())
    {
      // Textureを遅延読み込み
      var data = accessor.Load(id);
      // Only a successful load yields, so ids that load as null are skipped without costing a
      // frame.
      if (data != null)
      {
        // A loaded photo is applied only if AlbumData already has a record with the same
        // savePhotoId.
        var photoData = LoadDataBase<AlbumData>.Instance.photoList.Find(photo => photo.savePhotoId == data.savePhotoId);
        if (photoData != null)
        {
          photoData.favorite = data.favorite;
          photoData.photo = data.photo;
          photoData.loadFinishedCallback();
        }
        yield return null;
      }
    }
  }
}
