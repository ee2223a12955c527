/*
 * Works like HealText, but keeps its label: Start creates it under Panel at this object's position
 * showing the raw seconds. setActive later shows, hides and repositions that label, and setText
 * reformats it. Instantiate must be used so _timeVal is set before Start reads it.
 */
using UnityEngine;

public class HealTimeText : MonoBehaviour
{	
	public GameObject labelPrefab; 
	
	private int _timeVal;
	
	private UILabel scriptLabel;
	
	private GameObject panel;
	
	private GameObject timeText;
	
	public void setTimeVal(int timeVal) {
		_timeVal = timeVal;
	}
	
	public static GameObject Instantiate(GameObject prefab, Vector3 pos, int timeVal) {
		GameObject label = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		HealTimeText ht = label.GetComponent<HealTimeText>();
		ht.setTimeVal(timeVal);
		return label;
	}
	
	void Start()
	{
		panel = GameObject.Find("Panel");
		Vector3 rPos = panel.transform.InverseTransformPoint(transform.position);
		
		Vector3	scale = Vector3.zero;
		timeText = Instantiate(labelPrefab) as GameObject;
		// Setting transform.parent keeps the world scale, which would alter the local scale. So
		// the prefab's scale is read before reparenting and applied again after.
		scale = timeText.transform.localScale;
		timeText.transform.parent = panel.transform;
		
		timeText.transform.localScale = scale;
		timeText.transform.localPosition = new Vector3(rPos.x, rPos.y, 0);
		
		scriptLabel = timeText.transform.FindChild("Label").GetComponent<UILabel>();
		scriptLabel.text = _timeVal.ToString();
	}
	
	void Update()
	{
		
	}

	public void setActive(bool active)
	{
		if (timeText != null) {
			timeText.SetActive(active);
		}
		// Only when shown is the label moved to follow this object's current position.
		if (active) {
			var rPos = panel.transform.InverseTransformPoint(transform.position);
			if (timeText != null) {
				timeText.transform.localPosition = new Vector3(rPos.x, rPos.y, 0);
			}
		}
	}
	
	public void setText(int time) {
		// setText needs Start to have run, because scriptLabel is assigned there. For example,
		// 3725 s gives hour 1, min 2, sec "05", shown as 1:02:05, while 125 s shows as 2:05.
		int hour = time / 3600;
		int min = (time % 3600) / 60;
		string sec = Util.fillZero(time % 60, 2);
		if (hour > 0) {
			scriptLabel.text = hour + ":" + Util.fillZero(min, 2) + ":" + sec;
		} else {
			scriptLabel.text = min + ":" + sec;
		}
	}
}
