/*
 * Shows the sprite for a card rarity from N through UR, and starts hidden by clearing the sprite.
 * Any other rarity value makes setContent throw a UnityException.
 */
using UnityEngine;

public class Rarity : MonoBehaviour
{
	public SpriteRenderer raritySpriteRender;
	public Sprite spriteN, spriteR, spriteSR, spriteUR;
	
	public void setContent(RarityConst rarity)
	{
		raritySpriteRender.sprite = getSprite(rarity);
	}
	
	public void hide()
	{
		raritySpriteRender.sprite = null;
	}
	
	Sprite getSprite(RarityConst rarity)
	{
		switch(rarity)
		{
		case RarityConst.RARITY_N : return spriteN;
		case RarityConst.RARITY_R : return spriteR;
		case RarityConst.RARITY_SR : return spriteSR;
		case RarityConst.RARITY_UR : return spriteUR;
		default : throw new UnityException();
		}
	}
	
	void Awake()
	{
		hide();
	}
}
