using UnityEngine;

public class BirthConnectMain : SceneBase
{
	bool nextFlg = false;

	protected override void Awake() {
		base.Awake();
		NowLoading.setVisible(true);	
	}

	// Update is called once per frame
	void Update ()
	{
		if (!BirthConnectMain.moving && !nextFlg)
		{
			nextFlg = true;
			moveScene("birth");
		}
	}
}
