/*
 * Header labels for the draw screen. It attaches itself under the object named "Panel" in Awake.
 * In Start it copies the two draw titles, the SR ticket count and the fish count from
 * CameraGachaData once.
 */
using UnityEngine;

public class CameraGachaLabel : MonoBehaviour {
	public UILabel rareOneTitle;
	public UILabel rareMultiTitle;
	public UILabel SRTicketNum;
	public UILabel fishNum;

	void Awake () {
		transform.parent = GameObject.Find("Panel").transform;
		transform.localScale = new Vector3(1.0f, 1.0f );
	}
	// Use this for initialization
	void Start () {
		rareOneTitle.text = LoadDataBase<CameraGachaData>.Instance.rareGachaOneTitle;
		rareMultiTitle.text = LoadDataBase<CameraGachaData>.Instance.rareGachaMultiTitle;
		SRTicketNum.text = LoadDataBase<CameraGachaData>.Instance.haveSRTicketNum.ToString();
		fishNum.text = LoadDataBase<CameraGachaData>.Instance.haveFishNum.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
