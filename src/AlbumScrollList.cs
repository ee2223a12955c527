/*
 * Fills a scroll list with one entry per saved photo, or with a single notice entry when there are
 * none, and tracks which entry carries the selection cursor. A tap moves the cursor, blocks
 * further hits and queues the click event. Update runs queued actions one per frame and only while
 * the list is not scrolling, so the event waits for scrolling to stop. A long press toggles the
 * entry's favorite mark and saves it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AlbumScrollList : MonoBehaviour {

	public ScrollListView ScrollListView {
		get;
		private set;
	}
	
	public event Action<PhotoData> OnClickScrollItemEvent;
	
	public GameObject scrollItemPrefab;
	public GameObject emptyAnnoucePrefab;
	
	private Queue<Action> actionQueue = new Queue<Action>();
	
	private AlbumScrollItem lastSelectData;
	
	public AlbumScrollItem LastSelectScrollItem()
	{
		return lastSelectData;
	}

	// Use this for initialization
	protected void Awake() {
		ScrollListView = GetComponent<ScrollListView>();
	}
	
	public void Start()
	{
		ReloadScrollView();
	}
	
	public void ReloadScrollView()
	{
		ScrollListView.DestroyScrollItems();

		List<PhotoData> photoDatalist = LoadDataBase<AlbumData>.Instance.photoList;
		Debug.Log("user photo count : " + photoDatalist.Count);
		if (photoDatalist.Count > 0)
		{
			foreach (PhotoData photoData in photoDatalist)
			{
				AlbumScrollItem item = AlbumScrollItem.CreateScrollItem(scrollItemPrefab, photoData);
				item.onClickEvent.AddListener( () => {
					 SelectCursor(item);
					 
					 //音を鳴らしたいのでボタン押下を一旦無効に（SEなし）
					 Util.setHitEnable(false);
					 
					 // Hit testing is re-enabled in the same queued action that raises the event,
					 // so taps stay blocked until Update releases that action.
					 actionQueue.Enqueue(() => {
						 Util.setHitEnable(true);
						 if (this.OnClickScrollItemEvent != null) OnClickScrollItemEvent(photoData);
						 });
				});

				LongPressButton longPressButton = item.gameObject.GetComponent<LongPressButton>();
				longPressButton.onClickEvent.AddListener ( () => { 
					bool newFavorite = ! item.Favorite;
					item.Favorite = newFavorite;
					LoadDataBase<AlbumData>.Instance.UpdateFavorite(photoData.savePhotoId, newFavorite);
				});

				ScrollListView.AddScrollItem(item.gameObject);
			}
		}
		else
		{
			ScrollListView.AddScrollItem(Instantiate(emptyAnnoucePrefab) as GameObject);
		}
		// Clears the cursor from every new entry. SelectCursor skips the notice entry because it
		// has no AlbumScrollItem.
		SelectCursor(null);
		ScrollListView.Reload();
	}
	
	protected void Update() {
		if ((actionQueue.Count > 0) && (! ScrollListView.isScrolling)) {
			Action action = actionQueue.Dequeue();
			action();
		}
	}
	
	public void SelectCursor(AlbumScrollItem targetItem)
	{
		this.lastSelectData = targetItem;
		GameObject targetGameObject = targetItem != null ? targetItem.gameObject : null;
		GameObject[] items = this.ScrollListView.GetScrollItems();
		foreach (GameObject item in items)
		{
			AlbumScrollItem scrollItem = item.GetComponent<AlbumScrollItem>();
			if (scrollItem != null)
			{
				scrollItem.SelectCursor = (item == targetGameObject);
			}
		}
	}
}
