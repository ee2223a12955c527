/*
 * Fading star marker. On wake it moves itself under a "SwipePanel" beneath "Panel", creating that
 * panel at depth 10001 if it is missing so the star draws on top, and starts hidden. setPos places
 * it at the starting alpha of 0.5. Update then lowers alpha by 0.5 per second, reaching 0 after
 * one second, when the object deactivates itself and Update stops until setPos runs again.
 */
using UnityEngine;

public class SwipeStarEffect : MonoBehaviour {

	Transform pic;

	const float alphaPer = 0.5f;
	private UITexture starTexture;

	public bool Active
	{
			set{
					gameObject.SetActive(value);
			}
			get{
					return gameObject.activeSelf;
			}
	}

	//一番前に
	GameObject FindParentFromHierarchy()
	{
		GameObject rootPanel = GameObject.Find("Panel");

		Transform swipePanel = rootPanel.transform.FindChild("SwipePanel");

		if(swipePanel == null)
		{
			GameObject handlingObject = new GameObject("SwipePanel");
			handlingObject.layer = LayerMask.NameToLayer("UI");
			handlingObject.transform.SetParent(rootPanel.transform, false);
			UIPanel panel = handlingObject.AddComponent<UIPanel>();
			panel.depth = 10001;
			swipePanel = handlingObject.transform;
		}
		return swipePanel.gameObject;
	}

	void Awake()
	{
		transform.SetParent(FindParentFromHierarchy().transform, false );
		pic = transform.FindChild("pic");
		starTexture = pic.GetComponent<UITexture>();
		setAlpha(0);
	}

	void Update () 
	{
		setAlpha(starTexture.color.a - (Time.deltaTime * alphaPer));
	}
	public void setPos(Vector3 pos)
	{
		transform.position = pos;
		setAlpha(alphaPer);
	}

	public void setAlpha(float alpha)
	{
		// Setting any alpha also switches the object on or off: it is active only when alpha is
		// above 0.
		Active = (alpha > 0);
		starTexture.color = new Color(starTexture.color.r, starTexture.color.g,starTexture.color.b,alpha);
	}
}
