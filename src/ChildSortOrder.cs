/*
 * Every frame, sets this sprite's sorting order to parent's y times -10 plus defaultOrder, so
 * lower parents draw in front.
 */
using UnityEngine;

public class ChildSortOrder : MonoBehaviour
{
	public Transform parent;
	public int defaultOrder;
	
	private SpriteRenderer sRenderer;

	void Start()
	{
		sRenderer = GetComponent<SpriteRenderer>();
	}
	
	void Update()
	{
		sRenderer.sortingOrder = (int) (parent.position.y * -10) + defaultOrder;
	}
}
