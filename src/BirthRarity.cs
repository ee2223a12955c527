using UnityEngine;

public class BirthRarity : MonoBehaviour {
	
	public Sprite[] raritySprite = new Sprite[3];
	
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void setRarity(RarityConst rarity)
	{
		GetComponent<SpriteRenderer>().sprite = raritySprite[(int)rarity - 1];
	}
}
