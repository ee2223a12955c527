/*
 * Lays out item objects in an NGUI grid inside a scroll view, and tracks whether the view moved
 * since the last frame. Awake takes the first UIScrollView and UIGrid found among the children and
 * records the view's resting position, so both must exist before Awake runs. Items are added and
 * removed through this class, which keeps its own list. Layout changes only when Reload runs, and
 * Reload can also move the view back to the recorded resting position.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUIのスクロールビューとグリッドでアイテムを並べるリスト
/// 子孫に UIScrollView(UIPanel付き) と、その下にアイテムを並べる UIGrid を置く
/// </summary>
public class ScrollListView : MonoBehaviour
{
	/// <summary>
	/// スクロールビュー
	/// </summary>
	public UIScrollView scrollView { get; private set; }

	/// <summary>
	/// アイテムを並べるオブジェクト（グリッド）
	/// </summary>
	public GameObject scrollPanel
	{
		get { return grid.gameObject; }
	}

	/// <summary>
	/// スクロール中かどうか（前のフレームから動いていればスクロール中）
	/// </summary>
	public bool isScrolling { get; private set; }

	private UIGrid grid;
	private List<GameObject> scrollItems = new List<GameObject>();

	/// <summary>
	/// スクロールしていない時の位置
	/// </summary>
	private Vector3 defaultScrollPosition;
	private Vector3 lastScrollPosition;

	protected void Awake()
	{
		scrollView = GetComponentInChildren<UIScrollView>();
		grid = GetComponentInChildren<UIGrid>();
		defaultScrollPosition = scrollView.transform.localPosition;
		lastScrollPosition = defaultScrollPosition;
	}

	protected void LateUpdate()
	{
		Vector3 position = scrollView.transform.localPosition;
		// Any movement since the previous LateUpdate, however small, counts as scrolling for this
		// whole frame.
		isScrolling = (position - lastScrollPosition).sqrMagnitude > 0f;
		lastScrollPosition = position;
	}

	/// <summary>
	/// アイテムを追加する（並べ直しはReloadで行う）
	/// </summary>
	public void AddScrollItem(GameObject item)
	{
		// Parenting to the grid puts the item under Reposition. Setting the parent keeps the world
		// scale, so the local scale is reset to one afterwards.
		item.transform.parent = grid.transform;
		item.transform.localScale = Vector3.one;

		// ドラッグでこのリストがスクロールするようにする
		UIDragScrollView drag = item.GetComponentInChildren<UIDragScrollView>();
		if (drag != null)
		{
			drag.scrollView = scrollView;
		}

		scrollItems.Add(item);
	}

	/// <summary>
	/// アイテムを外して破棄する
	/// </summary>
	public void RemoveScrollItem(GameObject item, bool reload)
	{
		// The item leaves the list before Destroy and is detached from the grid, for the same
		// reason as in DestroyScrollItems, so the Reposition below skips it.
		scrollItems.Remove(item);
		item.transform.parent = null;
		Destroy(item);

		if (reload)
		{
			Reload(false);
		}
	}

	/// <summary>
	/// 全てのアイテムを破棄する
	/// </summary>
	public void DestroyScrollItems()
	{
		foreach (GameObject item in scrollItems)
		{
			// 破棄はフレームの最後なので、並べ直しに入らないよう先に外す
			item.transform.parent = null;
			Destroy(item);
		}
		scrollItems.Clear();
	}

	public GameObject[] GetScrollItems()
	{
		// Returns a copy, so callers may remove items while looping over the result.
		return scrollItems.ToArray();
	}

	/// <summary>
	/// アイテムを並べ直す
	/// </summary>
	/// <param name="resetScroll">trueならスクロール位置を先頭に戻す</param>
	public void Reload(bool resetScroll = true)
	{
		grid.Reposition();

		if (resetScroll)
		{
			// Moving by the difference between the resting and current positions returns the view
			// to rest. For example, resting y 0 and current y 120 gives a move of -120.
			scrollView.MoveRelative(defaultScrollPosition - scrollView.transform.localPosition);
		}
	}

	/// <summary>
	/// 指定したアイテムが表示範囲の一番上に来るようにスクロールする
	/// </summary>
	public void MoveScrollConstrainTarget(Transform target)
	{
		UIPanel panel = scrollView.panel;
		Vector3 position = scrollView.transform.InverseTransformPoint(target.position);
		// This is the top edge of the visible area in the view's local space: clip centre y, plus
		// clip offset y, plus half the clip height. For example, centre 0, offset -50 and height
		// 400 give 150.
		float top = panel.baseClipRegion.y + panel.clipOffset.y + panel.baseClipRegion.w * 0.5f;

		// The target's position is treated as the centre of a grid cell. Adding half the cell
		// height gives its top edge, and the view shifts so that edge meets the visible top.
		scrollView.MoveRelative(new Vector3(0f, top - (position.y + grid.cellHeight * 0.5f), 0f));
	}
}
