using UnityEngine;
using System.Collections;

/// <summary>
/// A dropped cat sprite. It is created through the static Instantiate with its DropStatus, loads
/// the sprite for that colour and rarity on Start, and adds a silver or gold effect child for R or
/// SR. moveStart tweens it toward a fixed point, plays a fade animation on the picture, and
/// destroys the object once the half-second move ends.
/// </summary>
public class DropCat : MonoBehaviour
{
	public GameObject silverPrefab;
	public GameObject goldPrefab;
	public GameObject tutorialPrefab;

	private Sprite[] spriteAnime;
	private Vector3 atkMoveSpeed;
	private Vector3 MOVE_DEST_POS = new Vector3(2.55f,1.95f,0f);
	
	const float MOVE_FRAME_TIME = 0.5f;
	
	Transform pic;
	
	DropStatus sts;

	public void setSts(DropStatus dropStatus)
	{
		sts = dropStatus;
	}

	/// <summary>
	/// Awake has already run inside Instantiate, but Start comes later, so the status set here is
	/// in place when Start reads it.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, Vector3 pos,DropStatus dropStatus)
	{
		GameObject newObject = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		DropCat dropCat = newObject.GetComponent<DropCat>();
		dropCat.setSts(dropStatus);
		return newObject;
	}
	
	void Awake()
	{
		pic = transform.FindChild("pic");
		// Shifts the cat 0.4 units up from its spawn position.
		transform.Translate (0f, 0.4f, 0f);
	}

	void Start()
	{

		Util.getDropCatSprite(sts.color,sts.rarity,(loadSprite) => {
			pic.GetComponent<SpriteRenderer>().sprite = loadSprite;
		});

		// Other rarities get no effect child.
		switch(sts.rarity)
		{
		case RarityConst.RARITY_R:
			GameObject newObject1 = Instantiate(silverPrefab) as GameObject;
			newObject1.transform.parent = transform;
			newObject1.transform.position = transform.position;
			break;
		case RarityConst.RARITY_SR:
			GameObject newObject2 = Instantiate(goldPrefab) as GameObject;
			newObject2.transform.parent = transform;
			newObject2.transform.position = transform.position;
			break;
		}

	}

	void Update()
	{

	}

	public void moveStart()
	{
		iTween.MoveTo (gameObject,MOVE_DEST_POS,MOVE_FRAME_TIME);
		StartCoroutine ("waitMove");

		pic.animation.Play ("smallFadeOut");
	}

	/// <summary>
	/// Waits as long as the tween takes, so the object is destroyed as the move ends.
	/// </summary>
	IEnumerator waitMove()
	{
		yield return new WaitForSeconds(MOVE_FRAME_TIME);
		Destroy (gameObject);
	}
}
