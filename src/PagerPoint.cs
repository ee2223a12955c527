/*
 * Shows one of two sprites for the selected or unselected state, starting unselected in Awake.
 */
using UnityEngine;

public class PagerPoint : MonoBehaviour
{
	/**
	 * 選択済みの見た目
	 */
	public SpriteRenderer selectedSprite;
	
	/**
	 * 未選択の見た目
	 */
	public SpriteRenderer notSelectedSprite;
	
	void Awake()
	{
		setSelected(false);
	}
	
	public void setSelected(bool selected)
	{
		selectedSprite.enabled = selected;
		notSelectedSprite.enabled = !selected;
	}
}
