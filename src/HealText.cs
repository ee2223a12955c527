/*
 * Creates a label showing "+" and the heal value under the object named Panel, at the same x/y as
 * this world position, then destroys itself at once in Start.
 */
using UnityEngine;

public class HealText : MonoBehaviour
{
	public GameObject labelPrefab;
	
	private string _healVal;
	
	public void setHealVal(string healVal) {
		_healVal = healVal;
	}
	
	public static GameObject Instantiate(GameObject prefab, Vector3 pos, string healVal) {
		GameObject label = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		HealText ht = label.GetComponent<HealText>();
		ht.setHealVal(healVal);
		return label;
	}
	
	void Start()
	{
		// The text is set on labelPrefab before the copy is made, so the copy carries it.
		UILabel label = labelPrefab.transform.FindChild("Label").GetComponent<UILabel>();
		label.text = "+" + _healVal;
		
		GameObject panel = GameObject.Find("Panel");
		// Converting to Panel's local space keeps the label over the same spot after reparenting;
		// z is set to 0.
		var rPos = panel.transform.InverseTransformPoint(transform.position);

		GameObject obj = (GameObject)Instantiate(labelPrefab);
		obj.transform.parent = panel.transform;
		obj.transform.localPosition = new Vector3(rPos.x, rPos.y, 0);

		Destroy(gameObject);
	}
	
	void Update()
	{
	}
}
