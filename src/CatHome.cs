/*
 * Drives one cat on the home screen. Instantiate builds it from a prefab and a CatStatus and wires
 * up sprite swapping and tap selection. Start mirrors the cat and places its accessory according
 * to the animation type. Update runs every frame: it tracks stroking through the swipe test, sets
 * Animator bools and shows or hides the accessory for the current animator state. Stroking is
 * counted in frames, not seconds. The counters rise while the swipe hits and reset after a long
 * pause, and crossing a threshold changes the animation, plays a voice, spawns a heart or reports
 * the voice to the server.
 */
using UnityEngine;
using System;
using System.Collections;

public class CatHome : MonoBehaviour
{
	//	HP減少時間
	public const float HP_INTERVAL = 300f;
	//	猫缶使用ケース
	public const int CLICK_CAN_CNT = 180;
	
	private CatStatus _sts;

	private Animator animator;

	private Camera _camera;

	public GameObject heartPrefab;
	public GameObject loveUpText;
	public GameObject tutorialPrefab;
	public GameObject accessoryRoot;
	
	private Transform pic;
	
	private DateTime lastTime;
	
	private bool rightFlg;
	
	public float timer = HP_INTERVAL;
	
	public GameObject shortCutMenu;
	
	/// <summary>
	/// These thresholds count Update frames while the swipe test hits, so how long they take
	/// depends on the frame rate.
	/// </summary>
	public static int NADE_EFFECT_CNT = 15;
	public static int NADE_LOVEUP_CNT = 80;
	//	Voiceを鳴らす
	public static int NADE_VOICE_START_CNT = 10;
	public static int NADE_VOICE_CNT = 150;
	public static int SE_CNT = 90;
	/// <summary>
	/// This many frames with no stroke reset every stroke counter and the glad/goro2/goro3 flags.
	/// </summary>
	public static int NADE_INIT_CNT = 300;
	public static int GORO2_CNT = 120;
	public static int GORO3_CNT = 240;

	/// <summary>
	/// goroCnt counts stroking frames since the last reset and selects the purr stage. voiceCnt
	/// cycles from 0 to 150 and decides when a sleeping cat speaks. effectCnt spaces out the
	/// hearts, and nadeInitCnt counts idle frames.
	/// </summary>
	private int nadeCnt, seCnt, effectCnt, voiceCnt, goroCnt, nadeInitCnt;
	/// <summary>
	/// Static, so every CatHome shares it: while one cat's voice report is pending, no other cat
	/// sends one.
	/// </summary>
	private static bool dbFlg;
	private bool activeFlg;
	
	private HomeMain homeMain;
	
	public event Action<int> OnCatSelectEvent;
	
	public int catID
	{
		get {
			return _sts.catID;
		}
	}
	
	public int charaID
	{
		get {
			return _sts.charaID;
		}
	}
	
	public string catName
	{
		get {
			return _sts.name;
		}
	}
	
	public void setSts(CatStatus sts) {
		_sts = sts;
	}

	/// <summary>
	/// setSts runs after Awake, which doesn't read _sts, and before Start, which does. A cat
	/// created any other way has no status when Start runs.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, CatStatus sts) {	
		GameObject cat = Instantiate(prefab, sts.pos, Quaternion.identity) as GameObject;
		CatHome hc = cat.transform.FindChild("picParent").GetComponent<CatHome>();
		hc.setSts(sts);

		var anime = TransformExtension.FindDeepChild(cat.transform, "pic");
		var catAnime = anime.GetComponent<CatHomeAnimation>();
		var sRenderer = anime.GetComponent<SpriteRenderer>();
		// Every sprite the animation component raises is copied onto the pic's SpriteRenderer.
		catAnime.OnChangeSprite += (nextSprite) => {
			sRenderer.sprite = nextSprite;
		};
		// The handler is attached before CatId is set, so the first sprite from the load still
		// reaches the renderer even if the load calls back at once.
		catAnime.CatId = sts.catID;
		
		SimpleButton button = cat.transform.FindChild("picParent").GetComponent<SimpleButton>();
		// A tap reports the cat ID only once the MENU_TO_HOME tutorial state holds and something
		// has subscribed to OnCatSelectEvent.
		button.onClickEvent.AddListener(() => {
			if (Tutorial.getState(TutorialState.MENU_TO_HOME)) {
				if (hc.OnCatSelectEvent != null) {
					hc.OnCatSelectEvent(sts.catID);
				}
			}
		});
		
		return cat;
	}
	
	void Awake()
	{
		_camera = Camera.main;
		pic = transform.FindChild("pic");
		animator = pic.GetComponent<Animator>();

		// Integer Random.Range excludes the upper bound, so rand is 7 to 10 and the animator runs
		// at 0.7x to 1.0x speed. This keeps several cats out of step.
		int rand = UnityEngine.Random.Range(7, 11);
		animator.speed = rand * 0.1f;

		homeMain = GameObject.Find("homeMain").GetComponent<HomeMain>();
	}
	
	void Start()
	{
		if(_sts.isLeft) {
			// Mirrors the cat by negating the x scale; the two-argument Vector3 constructor sets z
			// to 0.
			transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y);
		}
		
		//	ホームで見づらいアクセサリの位置補正
		accessoryRoot.SetActive(false);
		// Offsets are local positions under pic/accessoryRoot, chosen by animation type and, for
		// some types, by cat ID. Types 5, 7, 9 to 12, 14 and 15, and any unlisted type, get no
		// accessory. accessoryRoot starts hidden, and Update shows it again.
		switch (_sts.animeType)
		{
			case 1 :
				switch (_sts.catID)
				{
					//	コミュケアイコン
					case 30 :
						setAccessory(_sts.accessoryID, new Vector3(0.08f, 0.8f));
						break;
					default :
						setAccessory(_sts.accessoryID, new Vector3(0.02f, 0.65f));
						break;
				}
				break;
			case 2 :
				setAccessory(_sts.accessoryID, new Vector3(0.1f, 0.3f));
				break;
			case 3 :
				switch (_sts.catID)
				{
					case 24 :
						setAccessory(_sts.accessoryID, new Vector3(0.05f, 0.48f));
						break;
					case 30 :
						setAccessory(_sts.accessoryID, new Vector3(0.12f, 0.62f));
						break;
					default :
						setAccessory(_sts.accessoryID, new Vector3(0.02f, 0.58f));
						break;
				}
				break;
			case 4 :
				setAccessory(_sts.accessoryID, new Vector3(0.02f, 1.05f));
				break;
			case 5 :
				break;
			case 6 :
				setAccessory(_sts.accessoryID, new Vector3(-0.2f, 0.82f));
				break;
			case 7 :
				break;
			case 8 :
				setAccessory(_sts.accessoryID, new Vector3(0.28f, 0.17f));
				break;
			case 9 :
				break;
			case 10 :
				break;
			case 11 :

				break;
			case 12 :
				break;
			case 13 :
				// On type 13, accessory 108 sits higher, at y 0.24 instead of 0.16.
				if (_sts.accessoryID == 108)
					setAccessory(_sts.accessoryID, new Vector3(0.05f, 0.24f));
				else
					setAccessory(_sts.accessoryID, new Vector3(0.05f, 0.16f));
				break;
			case 14 :
				break;
			case 15 :
				break;
			case 16 :
				setAccessory(_sts.accessoryID, new Vector3(0.02f, 0.92f));
				break;
		}
	}
	
	void Update()
	{
		if (checkShot()) {
		}
		// Runs every frame, whether or not the cat is touched, because the idle branch counts
		// toward the reset.
		checkNade();

		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		
		// Idle behaviour runs only when no stroke has been counted since the last reset and the
		// animator is in its base home state.
		if (goroCnt == 0 && stateInfo.IsName("Base Layer.catHome")) {
			// Empty case labels fall through: types 1 and 2 set no bool, and type 9 shares type
			// 10's sleep.
			switch (_sts.animeType)
			{
				case 1 :

				case 2 :
					break;
				case 3 :
				case 4 :
				case 5 :
					animator.SetBool("want", true);
					break;
				case 6 :
					animator.SetBool("tere", true);
					break;
				case 7 :
					animator.SetBool("accGoro1", true);
					break;
				case 8 :
					animator.SetBool("accGoro2", true);
					break;
				case 9 :

				case 10 :
					animator.SetBool("sleep", true);
					break;
				case 11 :
					animator.SetBool("attack", true);
					break;
				case 12 :
					animator.SetBool("kirakira", true);
					break;
				case 13 :
					animator.SetBool("hamuhamu", true);
					break;
				case 14 :
					animator.SetBool("pesipsi", true);
					break;
				case 15 :
					animator.SetBool("surisuri", true);
					break;
				case 16 :
					animator.SetBool("tere", true);
					break;
			}
			
			// Range(0, 201) yields 0 to 200, so a hop happens on about one idle frame in 201.
			// rightFlg makes the hops alternate right, then left.
			int rand = UnityEngine.Random.Range(0, 201);
			if (rand == 1) {
				if (!rightFlg) {
					rightFlg = true;
					animator.SetBool("right", true);
					// After 0.4 s, waitJump clears both direction bools so the transition does not
					// repeat.
					StartCoroutine ("waitJump", 0.4f);
					
					// Plays a legacy Animation clip on this object alongside the Animator on pic.
					animation.Play("catRight");
				} else {
					rightFlg = false;
					animator.SetBool("left", true);
					StartCoroutine ("waitJump", 0.4f);
					
					animation.Play("catLeft");
				}
			}
		}
		
		// Both checks run every frame. In goro3 the accessory is hidden again despite the
		// SetActive(true) above, and in any state other than goro2 its offset is restored to zero.
		if (stateInfo.IsName("Base Layer.catSleep")) {
			accessoryRoot.SetActive(false);
		} else {
			accessoryRoot.SetActive(true);
		}
		if (stateInfo.IsName("Base Layer.catGoro2")) {
			accessoryRoot.transform.localPosition = new Vector3(0, -0.2f);
		} else if (stateInfo.IsName("Base Layer.catGoro3")) {
			accessoryRoot.SetActive(false);
		} else {
			accessoryRoot.transform.localPosition = new Vector3(0, 0);
		}
	}
	
	private IEnumerator waitJump(float time) {
		yield return new WaitForSeconds(time);
		animator.SetBool("right", false);
		animator.SetBool("left", false);
	}
	
	private bool checkShot() {
		bool hitFlg = Util.shotTest(_camera, gameObject.collider, 0);
		if (hitFlg) {
			return true;
		}
		return false;
	}
	
	private bool checkNade() {
		bool hitFlg = Util.swipeTest(_camera, gameObject.collider, 0);
		if (hitFlg) {
			nadeInitCnt = 0;
			
			int voiceID = 0;
			if (!animator.GetBool("sleep")) {
				goroCnt++;
				// The stages are tested with else-if, so at most one voice plays per frame. glad
				// triggers past 10 stroking frames, goro2 past 120 and goro3 past 240, each only
				// once until reset. For example, at goroCnt 121 with glad already set, the first
				// test fails and goro2 is set.
				if (goroCnt > NADE_VOICE_START_CNT && !animator.GetBool("glad")) {
					animator.SetBool("glad", true);
					voiceID = UtilSound.playVolumeVoice(VoiceConst.VOICE_HOME, _sts.charaID);
				} else if (goroCnt > GORO2_CNT && !animator.GetBool("goro2")) {
					animator.SetBool("goro2", true);
					voiceID = UtilSound.playVolumeVoice(VoiceConst.VOICE_HOME, _sts.charaID);
				} else if (goroCnt > GORO3_CNT && !animator.GetBool("goro3")) {
					animator.SetBool("goro3", true);
					voiceID = UtilSound.playVolumeVoice(VoiceConst.VOICE_HOME, _sts.charaID);
				}
			} else { 
				// While asleep, the voice plays only when voiceCnt equals 10, which is once per
				// 151-frame cycle of voiceCnt (0 to 150).
				if (voiceCnt == NADE_VOICE_START_CNT) {
					voiceID = UtilSound.playVolumeVoice(VoiceConst.VOICE_SLEEP, _sts.charaID);
				}
			}
			
			voiceCnt++;
			if (voiceCnt > NADE_VOICE_CNT) {
				voiceCnt = 0;
			}
			
			// A non-zero voiceID means a voice played this frame. It is reported unless any cat's
			// report is still pending.
			if (voiceID != 0 && !dbFlg)
			{
				dbFlg = true;
				Hashtable reqMap = new Hashtable();
				reqMap.Add("uniqueID", SceneBase.UUID);
				reqMap.Add("placeID", _sts.placeID);
				reqMap.Add("catID", _sts.catID);
				reqMap.Add("voiceID", voiceID);
				SceneBase.dbAccessor.loadStart("nadeVoice", "Home", reqMap, voiceResult, false, false);
			}
			
			effectCnt++;

			// A sleeping cat shakes. After the increment, effectCnt runs from 1 to 16, so x is
			// +0.015 for values 1 to 14 and -0.015 for 15 and 16.
			if (animator.GetBool("sleep")) {
				if (effectCnt < NADE_EFFECT_CNT) {
					transform.localPosition = new Vector3(0.015f, 0);
				} else {
					transform.localPosition = new Vector3(-0.015f, 0);
				}
			}
			// A heart appears once every 16 stroking frames, when effectCnt reaches 16 and resets.
			if (effectCnt > NADE_EFFECT_CNT) {
				//	エフェクト再生間隔リセット
				effectCnt = 0;
				
				Vector2 pos;
				if (Input.touchCount > 0) {
					Touch touch = Input.GetTouch(0);
					pos = touch.position;
				} else {
					pos = Input.mousePosition;
				}
				
				//	エフェクト再生
				var worldPos = _camera.ScreenToWorldPoint (pos);
				// Only x and y of the touch's world point are used, so the heart has z 0.
				GameObject heart = UnityEngine.Object.Instantiate(heartPrefab, new Vector3(worldPos.x, worldPos.y),
				                          Quaternion.identity) as GameObject;
				
				//if during tutorial. change size.
				if(LoadDataBase<UserData>.Instance.status.nadePoint == 0) {
					// When nadePoint is 0, the heart is shrunk to 0.2 scale.
					heart.transform.localScale = new Vector3(0.2f, 0.2f);
				}

				//	SE
				UtilSound.playVolumeSE(SEConst.SE_NADENADE);
			}
			
			return true;
		} else {
			nadeInitCnt++;
			// After 301 frames without a hit, everything resets, including goroCnt, which lets
			// Update's idle branch run again.
			if (nadeInitCnt > NADE_INIT_CNT) {
				nadeInitCnt = 0;
				voiceCnt = 0;
				seCnt = 0;
				if (animator.GetBool("sleep")) {
					transform.localPosition = new Vector3(0, 0);
				}
				goroCnt = 0;
				if (animator.GetBool("glad")) {
					animator.SetBool("glad", false);
				}
				if (animator.GetBool("goro2")) {
					animator.SetBool("goro2", false);
				}
				if (animator.GetBool("goro3")) {
					animator.SetBool("goro3", false);
				}
			}
		}
		return false;
	}

	public void setActiveFlg(bool active) {
		activeFlg = active;
	}

	/// <summary>
	/// Clears the shared dbFlg and stores the returned nade point and remaining time in UserData.
	/// Values missing from the response fall back to 0. The gain is shown only when it is positive.
	/// </summary>
	public void nadeResult(DBResult res) {
		dbFlg = false;

		DBResult resultValue = res.getNestResult("result").getNestResult("nadeStatus");
		int addValue = resultValue.getValue<int>("up_value", 0);
		int nadePoint = resultValue.getValue<int>("nade_point", 0);
		LoadDataBase<UserData>.Instance.status.nadePoint = nadePoint;
		LoadDataBase<UserData>.Instance.status.npLeftTime = resultValue.getValue<int>("np_left_time", 0);

		if (addValue > 0) {
			loveUp(addValue);
		}
	}
	
	public void loveUp(int upLove) {
		// The text appears at this cat's screen position.
		LoveUp.Instantiate(loveUpText, _camera.WorldToScreenPoint(transform.position), upLove.ToString());
		homeMain.updateNadePoint();
	}

	public void setAccessory(int accessoryID, Vector3 accessoryPos) {
		Transform pic = transform.FindChild ("pic");
		Transform parent = transform.FindChild ("pic/accessoryRoot");
		// Accessories are drawn at 0.8 scale under pic/accessoryRoot.
		attachAccessory(accessoryID, accessoryPos, parent, pic, 0.8f);
	}
	
	private void attachAccessory(int accessoryID, Vector3 pos, Transform parent, Transform pic, float scale) {
		// The sprite arrives through a callback, so the accessory object is created only when the
		// load finishes.
		Util.getAccessorySprite(accessoryID, (obj) => {
			var accObj = new GameObject("accessory_" + accessoryID);
			var aRenderer = accObj.AddComponent<SpriteRenderer>();
			aRenderer.sprite = obj;
			
			accObj.transform.parent = parent.transform;
			accObj.AddComponent<AccessorySortOrder>();
			accObj.transform.localPosition = pos;
			accObj.transform.localScale = new Vector3(scale, scale);
			accObj.layer = pic.gameObject.layer;
			accObj.transform.renderer.sortingLayerName = pic.transform.renderer.sortingLayerName;
			// Sort order follows the cat root's height. A root at y 1.2 gives -12 + 1 = -11, and
			// one at y -1 gives 11, so lower cats draw in front and the accessory sits one above
			// that base.
			aRenderer.sortingOrder = (int)(transform.parent.position.y * -10) + 1;
		}, "m");
	}

	/// <summary>
	/// Only releases the shared dbFlg and logs the returned IDs; no game state changes.
	/// </summary>
	public void voiceResult(DBResult res)
	{
		dbFlg = false;
		
		DBResult resultValue = res.getNestResult("result");
		int voiceID = resultValue.getValue<int>("voice_id", 0);
		int charaID = resultValue.getValue<int>("chara_id", 0);
		Debug.Log("voiceID:" + voiceID + " charaID:" + charaID);
	}
}
