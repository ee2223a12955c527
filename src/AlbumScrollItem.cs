/*
 * Builds one album scroll entry from a prefab. The photo sprite is cleared and the button stays
 * disabled until the photo is available; then the sprite and favorite mark are set and clicks are
 * enabled. Cursor and favorite visibility are driven through child objects found in Awake.
 */
using UnityEngine;

public class AlbumScrollItem : SimpleButton
{
	public PhotoData PhotoData{ get; private set; }	
	private GameObject cursor;
	private GameObject favorite;
	
	public bool SelectCursor {
		get { return cursor.activeSelf; }
		set { cursor.SetActive(value); }
	}
	
	public bool Favorite {
		get { return favorite.activeSelf; }
		set { favorite.SetActive(value); }
	}
	
	protected override void Awake()
	{
		base.Awake();
		cursor = transform.FindChild("cursor").gameObject;
		favorite = transform.FindChild("favorite").gameObject;
	}
	
	private void SetupView(PhotoData photoData)
	{
		GameObject photoObject = transform.FindChild("photo").gameObject;
		UI2DSprite photo = photoObject.GetComponent<UI2DSprite>();
		
		photo.nextSprite = photoData.photo;
		Favorite = (photoData.favorite);
	}
	
	public static AlbumScrollItem CreateScrollItem(GameObject prefab, PhotoData photoData)
	{
		GameObject instance = Instantiate(prefab) as GameObject;
		AlbumScrollItem scrollItem = instance.GetComponent<AlbumScrollItem>();
		scrollItem.PhotoData = photoData;
		scrollItem.EnableButton = false;
		
		GameObject photoObject = instance.transform.FindChild("photo").gameObject;
		UI2DSprite photo = photoObject.GetComponent<UI2DSprite>();	
		photo.sprite2D = null;
		
		// The photo is not loaded yet, so setup and enabling wait for the data's load-finished
		// callback. Until then the entry shows no sprite and ignores taps.
		if (photoData.photo == null) {
			photoData.loadFinishedCallback = () => {
				scrollItem.SetupView(photoData);
				scrollItem.EnableButton = true;
			};
		} else {
			scrollItem.SetupView(photoData);
			scrollItem.EnableButton = true;
		}
		
		return scrollItem;
	}
}
