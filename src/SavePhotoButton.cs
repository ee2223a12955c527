/*
 * Save button on the detection result: puts the photo just taken (the texture that CameraMain.takePhoto
 * shows on its debugCube) into the album's first empty slot, and tells the outcome in the camera's dialog.
 */
using UnityEngine;

public class SavePhotoButton : ButtonBase {
	public CameraMain main;

	// 処理実行
	protected override void exec() {
		Texture2D texture = (Texture2D)main.debugCube.renderer.material.mainTexture;
		Sprite photo = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
		LoadDataBase<AlbumData>.Instance.SavePhotoInEmpty(photo, id => popup("アルバムに保存したにゃ！"), popup);
	}

	void popup(string message) {
		DialogPopup.popup(main.dialogPrefab, message, null, null, null, DialogPopup.Type.OK);
	}
}
