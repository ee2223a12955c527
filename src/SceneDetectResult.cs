/*
 * Fills the detection result panel with the detected colour text, the star rating and the number
 * of self-camera draws left today, and picks which of two confirm buttons appears.
 */
using UnityEngine;

public class SceneDetectResult : MonoBehaviour {
	public UILabel labelColor;
	public UILabel labelNotice;
	public UILabel labelNumToday;
	public GameObject selectConfirm;
	public GameObject closeConfirm;
	public Stars stars;

	// 処理実行
	public void setData(string color, int starCount, int fishCost, int fishNow){
		labelColor.text = color;
		// A positive fish cost hides the remaining-count label. Otherwise the label shows
		// HomeData's SelfCameraGachaNum.
		if(fishCost > 0){
			labelNumToday.gameObject.SetActive(false);
		}else{
			labelNumToday.text = LoadDataBase<HomeData>.Instance.SelfCameraGachaNum.ToString();
		} 

		// With at least one draw left the select button shows. At 0 only the close button shows.
		if (LoadDataBase<HomeData>.Instance.SelfCameraGachaNum > 0) {
			selectConfirm.SetActive(true);
			closeConfirm.SetActive(false);
		} else {
			selectConfirm.SetActive(false);
			closeConfirm.SetActive(true);
		}

		stars.setNumStars(starCount);
	}
}
