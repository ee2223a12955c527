/*
 * Creates the popup menu for one album photo and wires its preview, share and delete buttons.
 * Popup creates the menu and calls SetupButton, which binds each button to the given PhotoData. A
 * confirmed delete removes the photo from AlbumData and then raises OnDeleteEvent. Destroying the
 * menu raises OnDestroyEvent, which lets the owner react to the menu closing.
 */
using System;
using UnityEngine;

public class AlbumPopupMenu : MonoBehaviour
{
  public GameObject photoDialogPrefab;
  public GameObject photoPreviewDialogPrefab;
  public GameObject errorDialogPrefab;

  public event System.Action<PhotoData> OnDeleteEvent;

  public event System.Action OnDestroyEvent;

  void SetupButton(PhotoData photoData)
  {
    // Every button is looked up by name under the "window" child, so the prefab has to keep that
    // hierarchy.
    Transform menuTransform = transform.FindChild("window");

    SimpleButton previewButton = menuTransform.FindChild("buttonPreview").GetComponent<SimpleButton>();
    SimpleButton shareButton = menuTransform.FindChild("buttonShare").GetComponent<SimpleButton>();
    SimpleButton deleteButton = menuTransform.FindChild("buttonDelete").GetComponent<SimpleButton>();

    previewButton.onClickEvent.AddListener(delegate () {
      PhotoDialog.Popup(
        photoPreviewDialogPrefab,
        photoData.photo,
        "撮った写真にゃ", string.Empty,
        PhotoDialog.Type.PREVIEW
        );
    });
    shareButton.onClickEvent.AddListener(delegate () {
      // The photo is first written to cache storage, and sharing starts only from the callback
      // with the saved path; a failure message goes to PopupErrorDialog.
      LoadDataBase<AlbumData>.Instance.SaveLocalStorageInCache(photoData.savePhotoId, savePath => {
        SocialConnector.Share(
          "#りりとも #ねこさば ",
          "http://game.example",
          savePath
        );
      }, PopupErrorDialog);
    });
    // Favorite photos get a disabled delete button.
    deleteButton.EnableButton = !photoData.favorite;
    deleteButton.onClickEvent.AddListener(delegate () {
      PhotoDialog dialog = PhotoDialog.Popup(
        photoDialogPrefab,
        photoData.photo, 
        "写真を削除にゃ", 
        "この写真を削除するにゃ？",
        PhotoDialog.Type.IIE_HAI
        );
      dialog.OnAgreeEvent += delegate () {
        // The photo is deleted from AlbumData before listeners are told, so a handler sees the
        // data already removed.
        LoadDataBase<AlbumData>.Instance.deletePhoto(photoData.savePhotoId);
        if (OnDeleteEvent != null)
        {
          OnDeleteEvent(photoData);
        }
      };
    });
  }

  public static AlbumPopupMenu Popup(GameObject prefab, PhotoData photoData)
  {
    GameObject menuObj = Instantiate(prefab) as GameObject;
    AlbumPopupMenu menu = menuObj.GetComponent<AlbumPopupMenu>();
    menu.SetupButton(photoData);
    return menu;
  }

  void PopupErrorDialog(string message)
  {
    LiliyaAnnounceDialog.Popup(errorDialogPrefab, "写真をシェアするにゃ", message, DialogPopup.Type.OK, LiliyaAnnounceDialog.LiliyaPose.Sad);
  }

  void OnDestroy()
  {
    if (OnDestroyEvent != null)
    {
      OnDestroyEvent();
    }
  }
}
