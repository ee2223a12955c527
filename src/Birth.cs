/*
 * Plays the birth sequence for a newly obtained cat. Callers queue a drop status and a finish
 * callback with addParam. Each Birth instance reads the first queued entry in Awake, builds the
 * cat model and the drop cat, and runs its animation, whose events call displayWhite and
 * displayText. displayText reveals the cat, name and words, then removes that first entry so the
 * next Birth reads the next one. The next button calls the entry's callback unless a tutorial is
 * showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BirthStatus
{
	public delegate void OnFinish();
	
	DropStatus _dropStatus;
	OnFinish _callback;
	
	public BirthStatus(ref DropStatus dropStatus, OnFinish callback)
	{
		_dropStatus = dropStatus;
		_callback = callback;
	}
	
	public DropStatus dropStatus{ get{ return _dropStatus; } }
	public OnFinish callback{ get{ return _callback; } }
}

public class Birth : MonoBehaviour
{
	private const int SKIP_FRAME = 3;
	
	private GameObject panel;
	public GameObject dropCatPrefab;
	
	private GameObject dropCat;
	public GameObject catPrefab;
	
	private GameObject catModel;
	private SimpleModel catModelScript;
	private int catID;
	
	private GameObject effect;
	public GameObject whitePrefab;
	
	public GameObject wordsLabelPrefab;
	
	private UILabel wordsLabel;
	
	private bool skipFlg;
	
	public GameObject nameLabelPrefab;
	
	private GameObject nameLabel;
	
	public GameObject spreadPrefab;
	
	private GameObject spread;
	
	private SimpleButton buttonNext;
	
	private BirthStatus sts;

	//各所で設定するBirthModelに渡すパラメータのスタック。
	//Pop前提のためリストで。
	private static List<BirthStatus> birthStatus = new List<BirthStatus>();
	
	public GameObject tutorialPrefab;
	
	//デフォルトの遷移関数
	private static BirthStatus.OnFinish _callback = null;

	/// <summary>
	/// Appends to the static queue. The queue persists across Birth instances until displayText
	/// removes each entry or clearParam empties it.
	/// </summary>
	public static void addParam(DropStatus dropSts, BirthStatus.OnFinish callback)
	{
		birthStatus.Add(new BirthStatus(ref dropSts, callback));
	}
	
	public static void clearParam()
	{
		birthStatus.Clear();
	}
	
	void Awake()
	{
		// With an empty queue this only logs; the indexing on the next line then throws.
		if(birthStatus.Count == 0) Debug.LogError("birth range Error");
		//birth特化のパラメータ設定
		sts = birthStatus[0];
		
		DropStatus d = sts.dropStatus;
		
		// Only the ids and name come from the drop status; every other stat is passed as zero, and
		// love status and nade points are switched off below.
		CatStatus c = new CatStatus ( d.catID, d.charaID, 0, d.name, 0, 0, 0, 0.0f, 0.0f, 0, 0, 0, 0);
		catModel = SimpleModel.Instantiate(catPrefab, c, d.dressID, d.texNum, d.sizeType, false);
		catModel.SetActive(false);
		catModelScript = catModel.transform.FindChild("Live2DModel").GetComponent<SimpleModel>();
		catModelScript.loveStatusEnable = false;
		catModelScript.nadePointEnable = false;
		
		catModelScript.setStartCallback(() => {
			catModelScript.playVoice(20, L2DMotionConst.WAIT);
			
		});
		
		dropCat = DropCat.Instantiate(dropCatPrefab, Vector3.zero, birthStatus[0].dropStatus);
		
		catID = birthStatus[0].dropStatus.catID;
		
		buttonNext = transform.FindChild("buttonNext").GetComponent<SimpleButton>();
		buttonNext.onClickEvent.AddListener(() => {
			if (! Tutorial.viewingFlg)
				sts.callback();
		});
		
		//エフェクトの取得
		effect = transform.FindChild("effect").gameObject;
		// Keeps exactly one sparkle effect: SR and above hide the normal one, and lower rarities
		// hide the SR one.
		if (birthStatus[0].dropStatus.rarity >= RarityConst.RARITY_SR)
			effect.transform.FindChild("SparkleCat").gameObject.SetActive(false);
		else
			effect.transform.FindChild("SparkleCatSR").gameObject.SetActive(false);
		
		skipFlg = false;
	}
	
	// Use this for initialization
	void Start ()
	{
		panel = GameObject.Find("Panel");
		
		nameLabel = Instantiate(nameLabelPrefab) as GameObject;
		nameLabel.transform.FindChild("sceneNamelabel").GetComponent<UILabel>().text = sts.dropStatus.name;
		nameLabel.SetActive(false);
		
		GameObject o = Instantiate(wordsLabelPrefab) as GameObject;
		o.transform.parent = panel.transform;
		
		wordsLabel = o.transform.FindChild("Label").GetComponent<UILabel>();
		string str = sts.dropStatus.words;
		// Turns literal backslash-n sequences in the stored words into real line breaks.
		str = str.Replace("\\n", "\n");
		wordsLabel.text = str;
		wordsLabel.enabled = false;
		
		UtilSound.playVolumeSE(SEConst.SE_CAT_GROW);
		
		spread = Instantiate(spreadPrefab) as GameObject;
		spread.SetActive(false);
		
		animation.Play();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(Util.shotTest() && ! skipFlg)
		{
			// A tap between 0.5 and 3 seconds into the birth clip jumps straight to time
			// SKIP_FRAME (3). skipFlg makes this happen at most once, and taps outside that window
			// are ignored.
			if(0.5f < animation["birth"].time && animation["birth"].time < SKIP_FRAME)
			{
				skipFlg = true;
				animation.Play();
				animation["birth"].time = SKIP_FRAME;
			}
		}
	}
	
	/**
	 * アニメーションからの呼び出し
	 */
	public void displayWhite()
	{
		UtilSound.playVolumeSE(SEConst.SE_CAT_BIRTH);
		
		GameObject o = Instantiate(whitePrefab) as GameObject;
		o.transform.parent = panel.transform;
		
		effect.SetActive(false);
	}
	
	/**
	 * アニメーションからの呼び出し
	 */
	public void displayText()
	{
		catModel.SetActive(true);
		
		Debug.Log("+++++++++++++++++++++++++++++++++++++++++++++++++charaID:" + sts.dropStatus.charaID);
		dropCat.SetActive(false);
		
		wordsLabel.enabled = true;
		
		spread.SetActive(true);
		
		nameLabel.SetActive(true);
		
		//一度に複数を連続で実行した際にBirthStatusの取得順がおかしくなるので
		//ひとつずつ処理が済んだら消す。
		birthStatus.RemoveAt(0); 
		// The coroutine only waits one second, and nothing in displayText waits for it.
		StartCoroutine("waitTutorial");
	}
	
	/// <summary>
	/// チュートリアル駆動後にiOSアプリを一旦終了させるとなぜかボタンが連打扱いになるため、停止時間を設けて回避
	/// </summary>
	IEnumerator waitTutorial()
	{
		yield return new WaitForSeconds(1f);
	}
	
	void OnDestroy()
	{
		Destroy(effect);
	}
}
