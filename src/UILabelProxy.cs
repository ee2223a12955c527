/*
 * Creates a label from a prefab under the scene's Panel in Start, then forwards text and enabled
 * state to it. Text set before Start is held and applied then. OnEnable and OnDisable do nothing
 * until the label exists, and OnDestroy removes the separate label object.
 */
using UnityEngine;

public class UILabelProxy : MonoBehaviour
{
	public GameObject uiLabelPrefab;
	
	/**
	 * タグやUIなどあらゆるGameObjectの親オブジェクト 
	 * 大きさや位置を調整するためにUILabelのものとは別に用意している
	 */
	private GameObject uiLabelParentObject;
	
	/**
	 * UILabelコンポーネントの実体
	 */
	private UILabel uiLabelObject;
	
	private string tempUILabelText;
	
	public void setText(string text)
	{
		if(uiLabelObject != null)
		{
			uiLabelObject.text = text;
		}
		else
		{
			tempUILabelText = text;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		uiLabelParentObject = (GameObject)Instantiate(uiLabelPrefab);
		uiLabelParentObject.transform.parent = GameObject.Find("Panel").transform;
		
		uiLabelObject = uiLabelParentObject.transform.FindChild("Label").GetComponent<UILabel>();
		
		if(tempUILabelText != null)
		{
			uiLabelObject.text = tempUILabelText;
			tempUILabelText = null;
		}
	}
	
	void OnEnable()
	{
		if(uiLabelObject != null)
		{
			uiLabelObject.enabled = true;
		}
	}
	void OnDisable()
	{
		if(uiLabelObject != null)
		{
			uiLabelObject.enabled = false;
		}
	}
	
	void OnDestroy()
	{
		if(uiLabelParentObject != null)
		{
			Destroy(uiLabelParentObject);
		}
	}
}
