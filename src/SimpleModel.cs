/*
 * Shows a cat as a Live2D model and reacts to taps and strokes on its body. Instantiate pushes
 * status, dress, texture count and size into the component. Start then queues asynchronous loads
 * of the textures, the moc and seven motions, and each callback bumps loadCnt. Update waits until
 * loadCnt reaches texNum + 8, builds the model and starts the looping first motion. Each later
 * frame drives breathing, blinking, drag look, tail sway, lip sync and collider hit tests. Hits
 * start motions, voices and text windows, and enough stroking sends a server request whose reply
 * nadeResult applies.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using live2d;
using live2d.framework;

/// <summary>
/// MOCファイルを直接使って表示するサンプル
/// Sample of displaying directly using MOC file
/// </summary>
public class SimpleModel : MonoBehaviour {
	//Const変数
	private const int TAIL_MODE_CNT = 180;				//しっぽモード切替カウンタ
	private const int DRAG_BUF_CNT = 120;				//ドラッグ操作の溜めカウンタ
	private const float ANIME_TAIL_DEFAULT = 0.5f;

	/// <summary>
	/// Each list must hold seven colliders in the order head, face, neck, breast, ear1, ear2, tail,
	/// because initCollider reads indexes 0 to 6.
	/// </summary>
	public Collider[] colliderList1;				//猫種別コライダーリスト(小)
	public Collider[] colliderList2;				//猫種別コライダーリスト(中)
	public Collider[] colliderList3;				//猫種別コライダーリスト(大)
	private Collider head;
	private Collider face;
	private Collider neck;
	private Collider breast;
	private Collider ear1;
	private Collider ear2;
	private Collider tail;
		
	public GameObject heartPrefab;					//ナデハートプレハブ
	public GameObject loveUpText;					//LoveUpText
	public GameObject textWindow;					//盛り上げるためのテキストウィンドウ
	public GameObject lvUpEffect;					//LvUpエフェクト
	public GameObject voiceReleaseEffect;			//ボイス解禁エフェクト
	public GameObject nadePointPrefab;				//ナデ用NadePointプレハブ
	public GameObject loveStatusPrefab;				//ラブステータスプレハブ
	public GameObject tutorialPrefab;				//チュートリアルプレハブ
	private NadePoint nadePoint;					//NadePoint本体
	private LoveStatus loveStatus;					//LoveStatus本体

	/// <summary>
	/// Start replaces any list assigned here. load hands slot j to the model as texture number j.
	/// </summary>
	public List<Texture2D> tex 		= null;
	/// <summary>
	/// startMotion indexes this list by casting L2DMotionConst to int, so the enum values must line
	/// up with the positions in mtnNameList.
	/// </summary>
	public List<TextAsset> mtn 		= null;
	public TextAsset	   moc 		= null;
	private int 		   dressID 	= 0;			//DressID
	/// <summary>
	/// True while a one-shot reaction motion plays. It blocks new tap reactions, drag look and tail
	/// sway until motionManager reports the motion finished.
	/// </summary>
	private bool		   motioning= false;		//モーション中フラグ
	private CatStatus	   _sts;
	private Camera		   _camera;					//メインカメラ
	private int			   nadeCnt;					//ナデナデカウント
	private int			   effectCnt;				//タップエフェクトカウント
	private int			   nadeInitCnt;				//ナデカウント初期化カウント
	private Collider	   hitCollider = null;		//HitCollider
	private TextWindow	   textWindowScript = null; //TextWindowスクリプト
	private bool		   nadeEnable = false;		//ナデているか否かのフラグ

	/// <summary>
	/// Static, so it is shared by every instance. It stays true while a superNadenade request is
	/// outstanding, which keeps requests to one at a time, and nadeResult clears it.
	/// </summary>
	private static bool dbFlg = false;
	/// <summary>
	/// checkNade counts calls, not frames. Every 16th hit spawns a heart, every 81st hit sends a
	/// request, and the 1201st miss in a row resets the stroke count.
	/// </summary>
	public static int NADE_EFFECT_CNT 	= 15;
	public static int NADE_LOVEUP_CNT 	= 80;
	public static int NADE_INIT_CNT 	= 1200;
	/// <summary>
	/// The order of this list fixes the mtn indexes.
	/// </summary>
	public static string[] mtnNameList = {"wait", "neck", "head", "face", "breast", "ear", "tail"};
	private VoidCallback   startCallback = null;	//ロード終了後に呼ばれるコールバック
	/// <summary>
	/// Incremented once by each completed texture, moc or motion callback.
	/// </summary>
	private int			 loadCnt = 0;
	private bool		 ready = false;
	private bool		 init = false;
	private int			 texNum = 0;
	/// <summary>
	/// initCollider uses this to pick the collider list and to activate the child
	/// hit_&lt;sizeType&gt;. Values other than 1 to 3 fall back to list 2.
	/// </summary>
	private int			 sizeType = 0;				//猫タイプ1:大、2:中、3:小
	/// <summary>
	/// Lets lotteryVoice prefer a voice flagged new only once, until nadeResult resets it.
	/// </summary>
	private bool		 releaseUpdateFlg = false;

	//しっぽアニメーション用の変数
	private int     tailModeCnt = 0;
	/// <summary>
	/// While tail mode is on, animeTail ramps up to 0.5. A tail touch only counts when it sits
	/// exactly at that cap.
	/// </summary>
	private bool    tailMode = false;
	private float   animeTail = 0.0f;

	//リップシンク
	private bool	paku_start 	= false;
	/// <summary>
	/// paku_start requests lip sync, is_paku marks it running, and paku_open tells whether the
	/// mouth is closing.
	/// </summary>
	private bool	is_paku 	= false;
	private bool	paku_open 	= false;
	private float	face_a 		= 0.0f;
	private float	volume		= 0.0f;
	/// <summary>
	/// Measured in whole seconds. It sets the delay before voiceFinish starts polling the voice.
	/// </summary>
	private int     motionTime	= 0;
    /// <summary>
    /// This 1024-sample buffer is reused every frame. When no voice source exists it keeps its
    /// previous contents.
    /// </summary>
    private float[] waveData_ 	= new float[1024];

    private Live2DModelUnity live2DModel;
    private EyeBlinkMotion eyeBlink = new EyeBlinkMotion();
    private L2DTargetPoint dragMgr = new L2DTargetPoint();
    private L2DPhysics physics;
    private Matrix4x4 live2DCanvasPos;
	
	private Live2DMotion motion;
    private MotionQueueManager motionManager;
    private MotionQueueManager motionManager2;
	
	public event System.Action OnCloseTextWindow;	//TextWindowを閉じるコール
	
	//コンストラクタ
	public void setSts(CatStatus sts){
		_sts = sts;
	}
	public void setDressID(int _dressID){
		dressID = _dressID;
	}
	public void setTexNum(int _texNum){
		texNum = _texNum;
	}
	public void setSizeType(int _sizeType){
		sizeType = _sizeType;
	}
	public void setNadeEnable(bool _nadeEnable){
		nadeEnable = _nadeEnable;
	}
	public void setStartCallback(VoidCallback _startCallback){
		startCallback = _startCallback;
	}
	/// <summary>
	/// The setter does nothing before Awake has created the NadePoint.
	/// </summary>
	public bool nadePointEnable{
		set{
			if(nadePoint != null){
                nadePoint.gameObject.SetActive(value);
			}
		}
	}
	public bool loveStatusEnable{
		set{
			if(loveStatus != null){
				loveStatus.gameObject.SetActive(value);
			}
		}
	}
	
	
	/// <summary>
	/// The SimpleModel component sits on the child named "Live2DModel". The setters run before that
	/// component's Start, so initCollider and the load loops see these values.
	/// </summary>
	public static GameObject Instantiate(GameObject prefab, CatStatus sts, int dressID, int texNum, int sizeType, bool nadeEnable=false){
		GameObject liveGameObject = UnityEngine.Object.Instantiate (prefab, sts.pos, Quaternion.identity) as GameObject;
		SimpleModel script = liveGameObject.transform.FindChild("Live2DModel").GetComponent<SimpleModel>();
		script.setSts(sts);
		script.setDressID(dressID);
		script.setTexNum(texNum);
		script.setSizeType(sizeType);
		script.setNadeEnable(nadeEnable);
		return liveGameObject;
	}

    /// <summary>
    /// Created in Awake so that updateNadePoint in Start, and setLoveStatus later, already have
    /// targets.
    /// </summary>
    void Awake() {
		//最初に作っておくNadePoint
		GameObject gameObject = UnityEngine.Object.Instantiate (nadePointPrefab) as GameObject;
		nadePoint = gameObject.GetComponent<NadePoint>();
		//最初に作っておくLoveStatus
		GameObject statusObj = UnityEngine.Object.Instantiate (loveStatusPrefab) as GameObject;
		loveStatus = statusObj.GetComponent<LoveStatus>();
	}
	
    // Use this for initialization
    void Start () {
		_camera 			= Camera.main;
		//初期化してやらないとダメ
		tex 				= new List<Texture2D>();
		initCollider();

		//task
		TaskAsset task = new TaskAsset();

		//テクスチャー
		tex = new List<Texture2D>();
		// cnt copies i so each closure writes its own slot. The null placeholder lets callbacks
		// finish in any order.
		for(int i=0; i<texNum; i++){
			int cnt = i;
			tex.Add(null);
			task.add(()=>{
				Util.getLive2DTexture(_sts.catID, dressID, cnt, (Texture2D obj)=>{
					tex[cnt] = obj;
					loadCnt++;
					task.delete();
				});
			});
		}

		//モック
		task.add(()=>{
			Util.getLive2DMoc(_sts.catID, dressID, (TextAsset obj)=>{
				moc = obj;
				loadCnt++;
				task.delete();
			});
		});
		//mtn
		mtn = new List<TextAsset>();
		// Each motion is fetched by its name in mtnNameList and stored at the matching index.
		for(int i=0, max=mtnNameList.Length; i<max; i++){
			int    cnt  = i;
			string name = mtnNameList[cnt];
			mtn.Add(null);
			task.add(()=>{
				Util.getLive2DMtn(_sts.catID, dressID, name, (TextAsset obj)=>{
					mtn[cnt] = obj;
					loadCnt++;
					task.delete();
				});
			});
		}
		//exec
		task.exec();

		//とりあえずここ
		updateNadePoint();
    }

	private void load(){
		// Model data. モデルデータ
		live2DModel = Live2DModelUnity.loadModel(moc.bytes);
		live2DModel.setRenderMode(1);
		// Texture loading dirty テクスチャを無理矢理読み込む
		for (int j = 0; j < tex.Count; j++) {
			live2DModel.setTexture(j, tex[j]);
		}
		// Position adjustment. 位置調整
		float modelWidth  = live2DModel.getCanvasWidth ();
		float modelHeight = live2DModel.getCanvasHeight ();
		//Matrix.orthoで作ったがサイズ指定して変換してもいいかも。
		live2DCanvasPos = Matrix4x4.Ortho(0f, modelWidth, modelWidth, 0f, -50.0f, 50.0f);
	}
	
    // Update is called once per frame
    void Update() {
		//NowLoading
		if(!ready){
			// The loading indicator is switched on every frame until all assets have arrived.
			NowLoading.setVisible(true);
		}
		//Live2DModelの読み込み完了待ち
		//モック+テクスチャー+モーション
		if(loadCnt == (texNum + mtnNameList.Length + 1) && !ready){
			ready = true;
		}
		
		// The init flag makes this setup block run only once.
		if(ready && !init){
			init = true;
			// initialize Live2D 初期化
			live2d.Live2D.init();
			
			load();
		
			//モーションマネージャー
			motionManager  = new MotionQueueManager ();
			motionManager2 = new MotionQueueManager ();
			
			//ローディング終了
			NowLoading.setVisible(false);
			
			//コールバック
			if(startCallback != null){
				// The callback is cleared so it can never run twice.
				startCallback();
				startCallback = null;
			}
			
			//最初のモーション
			if(motion == null){
				motion = Live2DMotion.loadMotion(mtn[0].bytes);
				motion.setLoop(true);
				motionManager.startMotion(motion, false);
			}
		}else if(!ready){
			// Nothing else runs until loading completes.
			return;
		}
		
		//Live2DModelUnityの初期化がされないとダメですよ
		if(!Application.isPlaying){
			if(live2DModel != null){
				live2DModel.update();
				live2DModel.draw();
			}
			return;
		}
		
        //読み込めない場合１回だけ行ってみる。行けないなら行う
        if (live2DModel == null) {
	        load();
	        return;
        }

        // Breath. 呼吸モーション
        double t = (UtSystem.getUserTimeMSec() / 1000.0) * 2 * System.Math.PI;
        live2DModel.setParamFloat("PARAM_BREATH",
          (float)(0.5F + 0.5F * System.Math.Sin(t / 3.0)));
        // Blink 瞬きを繰り返す処理
        eyeBlink.setParam(live2DModel);
		
		//ヒットチェック
		bool hit = false;
        // A hit is a single touch ending, or a left mouse release, in this frame.
        if (Input.touchCount == 1) {
			Touch t1 = Input.touches[0];
			if (t1.phase == TouchPhase.Ended){
				hit = true;
			}
		}
        else if (Input.GetMouseButtonUp(0)){
				hit = true;
		}
		
		//コライダーチェック(触るともれなく照れる)
		bool hitCheek = false;
		// Colliders are tested in priority order, and the else-if chain skips later checkNade
		// calls once one hits, so their miss counters do not advance. An ear2 hit is recorded as
		// ear1 so the ear reaction still fires. hitCollider persists until voiceFinish clears it.
		if(checkNade(ear1) || checkNade(ear2)){
			hitCollider = ear1;
			hitCheek    = true;
		}else if(checkNade(neck)){
			hitCollider = neck;
			hitCheek    = true;
		}else if(checkNade(head)){
			hitCollider = head;
			hitCheek    = true;
		}else if(checkNade(face)){
			hitCollider = face;
			hitCheek    = true;
		}else if(checkNade(breast)){
			hitCollider = breast;
			hitCheek    = true;
		}else if(tailMode && animeTail == 0.5f && checkNade(tail)){
			hitCollider = tail;
			hitCheek    = true;
		}
		//モーションすでにセットされてあるならスルー
		if(!motioning && hit && hitCollider == neck){
			startMotion(L2DMotionConst.NECK);
			startVoice(8);	//うぅ
		}else if(!motioning && hit && hitCollider == head){
			startMotion(L2DMotionConst.HEAD);
			startVoice(7);	//なに
		}else if(!motioning && hit && hitCollider == face){
			startMotion(L2DMotionConst.FACE);
			startVoice(10);	//だめ
		}else if(!motioning && hit && hitCollider == breast){
			startMotion(L2DMotionConst.BREAST);
			startVoice(11);	//いや
		}else if(!motioning && hit && hitCollider == ear1){
			startMotion(L2DMotionConst.EAR);
			startVoice(9);	//またぁ
		}else if(!motioning && hit && hitCollider == tail){
			// Tapping the tail stops the sway and resets its ramp before the reaction plays.
			tailModeCnt = 0;
			tailMode = false;
			animeTail = 0.0f;
			startMotion(L2DMotionConst.TAIL);
			startVoice(12);	//えー
		}

		//mtn		
		if (motionManager != null && motionManager.isFinished()){
			// Clearing motioning reopens taps, drag look and tail sway.
			motioning = false;
			//待機中モーション
			startMotion(L2DMotionConst.WAIT);
		}
		
		// Parameter update of model by motion モーションによって、モデルのパラメーターを更新
		motionManager.updateParam(live2DModel);
		
		dragMgr.update (); // To use Drag feature in model, it is necessary to call L2DTargetPoint.update() method with every call of Update function.  モデル内でドラッグ機能を利用する場合、Update関数呼び出しのたびに、L2DTargetPoint.update関数を呼ぶ必要があります。
		
		// Multiply projection matrix and model-view matrix, then set the result in model (To fit the model's layout). パースペクティブ行列とモデル・ビュー行列を乗算して、モデルに結果をセットして下さい。 （モデルを画面にフィットさせる）
		
		live2DModel.setMatrix(transform.localToWorldMatrix * live2DCanvasPos);

        // drag change --- completed 設定からのドラッグ変更 --- 完了
        if (!motioning)
        {
            Vector3 v = Input.mousePosition;
            if (Input.GetMouseButton(0))
            {
                // The mouse position is mapped to -1..1. For example, x at three quarters of the
                // screen width gives 0.5.
                dragMgr.Set(v.x / Screen.width * 2 - 1, v.y / Screen.height * 2 - 1);
            }
            // reset position values マウスを離したら、位置リセット
            else if (Input.GetMouseButtonUp(0))
            {
                dragMgr.Set(0, 0);
            }

            // A drag x of 0.5 gives a head angle of 15, a body angle of 5 and an eye offset of
            // 0.5.
            live2DModel.setParamFloat("PARAM_ANGLE_X",
                dragMgr.getX() * 30); // parameters to change from drag  ドラッグから変更するパラメーター
            live2DModel.setParamFloat("PARAM_ANGLE_Y",
                dragMgr.getY() * 30);
            live2DModel.setParamFloat("PARAM_BODY_ANGLE_X",
                dragMgr.getX() * 10);
            live2DModel.setParamFloat("PARAM_EYE_BALL_X",
                dragMgr.getX());
            live2DModel.setParamFloat("PARAM_EYE_BALL_Y",
                dragMgr.getY());
        }

		//照れる
		if(hitCheek){
			// The cheek is raised on any frame in which a collider is being stroked.
			live2DModel.setParamFloat("PARAM_CHEEK", 1.0f);
		}
		
		//尻尾ランダム動作
		if(!motioning){
			// A value below 20 out of 10000 gives tail mode a 0.2% chance to start each frame.
			int random = UnityEngine.Random.Range(0, 10000);
			if(random < 20){	//0.2%の確立で動き出します
				tailMode = true;
			}
			if(tailMode){
				tailModeCnt++;
				// Tail mode switches off after 181 counted frames.
				if(tailModeCnt > TAIL_MODE_CNT){
					tailModeCnt = 0;
					tailMode = false;
				}
				// At 0.01 per frame, animeTail reaches its 0.5 cap in about 50 frames, so
				// PARAM_TALE_1 moves between 0.5 and 1.0.
				animeTail   += 0.01f;
				if(animeTail > 0.5f){
					animeTail = 0.5f;
				}
				float tailNum = 0.5f + animeTail;
				live2DModel.setParamFloat("PARAM_TALE_1", tailNum);
			}else{
				animeTail -= 0.01f;
				if(animeTail <= 0.0f){
					animeTail = 0.0f;
				}
				float tailNum = 0.5f + animeTail;
				live2DModel.setParamFloat("PARAM_TALE_1", tailNum);
			}
		}

		//リップシンク
		AudioSource source = UtilSound.getVoiceAudioSource(_sts.charaID);
		if(source != null){
			source.GetOutputData(waveData_, 0);
		}
		// Volume is the mean square of the 1024 samples.
		volume = waveData_.Select(x => x*x).Sum() / waveData_.Length;
		
		if(paku_start && !is_paku){
			paku_start = false;
			face_a     = 0.0f;
			is_paku    = true;
		}
		if(is_paku){
			// While sound plays, the mouth opening moves by 0.1 per frame, rising until it reaches
			// 1 and then falling back to 0. During silence it holds at 0.5.
			if(volume > 0){
				if(!paku_open){
					face_a = face_a + 0.1f;
					live2DModel.setParamFloat("PARAM_MOUTH_FORM", 0.0f);
					live2DModel.setParamFloat("PARAM_MOUTH_OPEN_Y_1", face_a);
					if(face_a >= 1.0f){
						paku_open = true;
					}
				}else{
					face_a = face_a - 0.1f;
					live2DModel.setParamFloat("PARAM_MOUTH_FORM", 0.0f);
					live2DModel.setParamFloat("PARAM_MOUTH_OPEN_Y_1", face_a);
					if(face_a <= 0.0f){
						paku_open = false;
					}
				}
			}else{
				//口開放
				live2DModel.setParamFloat("PARAM_MOUTH_FORM", 0.0f);
				live2DModel.setParamFloat("PARAM_MOUTH_OPEN_Y_1", 0.5f);
			}
		}

		// update Live2D model Live2Dモデルの更新
		live2DModel.update();
		live2DModel.draw();
    }
	
	//releaseType
	public void startVoice(int releaseType){
		VoicePack voicePack = lotteryVoice(releaseType);
		UtilSound.playVoiceByID(voicePack.voiceID, _sts.charaID, false);
		startTextPaku(voicePack.serif);
	}
	
	/// <summary>
	/// An empty serif skips the window, but lip sync still starts. Any previous window is closed
	/// before its reference is replaced. Each new window forwards its close to OnCloseTextWindow.
	/// </summary>
	private void startTextPaku(string serif){
		//TEXT
		if(serif != string.Empty){
			GameObject gameObject = TextWindow.Instantiate(textWindow, Vector3.zero, serif, motionTime);
		
			//2重起動を抑制するため
			if(textWindowScript != null){
				textWindowScript.windowClose();
			}
			textWindowScript = gameObject.GetComponent<TextWindow>();
		
			textWindowScript.OnClose += ()=>{
				if(OnCloseTextWindow != null){
					OnCloseTextWindow();
				}
			};
		}
		
		paku_start = true;
		StartCoroutine("voiceFinish", motionTime);
	}
	
	//ボイスの終了を待つコルーチンはモーションのExectorの終了に伴う挙動を落としてしまうので、
	//モーション終了後以降は余剰分のコルーチンになる。
	private IEnumerator voiceFinish(float time){
		yield return new WaitForSeconds(time);
		while(UtilSound.isPlayVoice(_sts.charaID)){
			yield return new WaitForSeconds(0.015f);
		}
		if(textWindowScript != null){
			textWindowScript.windowClose();
		}
		is_paku    = false;
		face_a     = 0.0f;
		hitCollider = null;
	}
	
	//タップでナデナデハンドラー
	private bool checkNade(Collider collider){
		if(!nadeEnable){
			return false;
		}
		bool isHit = Util.swipeTest(_camera, collider, 0);				//タップ判定
		if(isHit){
			nadeInitCnt = 0;
			//ハートエフェクトのインスタンス
			effectCnt++;
			if(effectCnt > NADE_EFFECT_CNT){
				effectCnt = 0;
				//ナデハートの位置を生成(スワイプしている一番最後の位置に)
				Vector2 pos;
				//スワイプじゃ心地よくない＞＜
				if(Input.touchCount > 0){
					Touch t = Input.GetTouch (0);
					pos = t.position;
				}else{
					pos = Input.mousePosition;
				}
				Vector3 instPos  = _camera.ScreenToWorldPoint(pos);
				GameObject heart = UnityEngine.Object.Instantiate (heartPrefab, new Vector3(instPos.x, instPos.y), Quaternion.identity)as GameObject;
				// The heart is shown smaller while the user's nadePoint is 0.
				if(LoadDataBase<UserData>.Instance.status.nadePoint == 0){
					heart.transform.localScale = new Vector3(0.2f, 0.2f);
				}
				UtilSound.playVolumeSE(SEConst.SE_NADENADE);
			}
			
			nadeCnt++;
			//ハート増減値
			if(nadeCnt > NADE_LOVEUP_CNT){
				nadeCnt = 0;
				// A request is sent only while no other is in flight.
				if(!dbFlg && nadeEnable){
					dbFlg = true;
					//APIとおして
					Hashtable argv = new Hashtable() {
						{"uniqueID",  SceneBase.UUID      },
						{"placeID",   _sts.placeID		  },
						{"catID",     _sts.catID          }
					};
					SceneBase.dbAccessor.loadStart("superNadenade", "Home", argv, nadeResult, false);
				}
			}
			return true;
		}else{
			nadeInitCnt++;
			if(nadeInitCnt > NADE_INIT_CNT){
				nadeInitCnt = 0;
				nadeCnt = 0;
			}
		}
		return false;
	}
	
	//なでなで後の処理
	public void nadeResult(DBResult res){
		dbFlg = false;
		DBResult result     = res.getNestResult("result");
		DBResult nadeStatus = result.getNestResult("nadeStatus");
		//UpValue
		int upValue = nadeStatus.getValue<int>("up_value", 0);
		int nadePoint = nadeStatus.getValue<int>("nade_point", 0);
		LoadDataBase<UserData>.Instance.status.nadePoint = nadePoint;
		LoadDataBase<UserData>.Instance.status.npLeftTime = nadeStatus.getValue<int>("np_left_time", 0);
		//usersVoiceListを取る
		LoadDataBase<Live2dCatData>.Instance.catVoiceData = (List<object>)nadeStatus["UserVoiceData"];
		
		releaseUpdateFlg = false;
		//こういうパターンがあると思われます
		//1.音声開放のみ
		//2.レベルアップのみ
		//3.併発
		//4.UPのみ＋音声開放ナシ
		//という４パターン。
		if(upValue > 0){
			// The voice release effect can only appear together with a level-up.
			if(nadeStatus.getValue<bool>("lv_up", false) == true){
				//Lvアップエフェクト
				UtilSound.playVolumeSE(SEConst.SE_CAT_GROW);
				Instantiate (lvUpEffect, new Vector3(400, -130), Quaternion.identity);
				if(nadeStatus.getValue<bool>("voice_release", false) == true){
					//開放エフェクト
					Instantiate (voiceReleaseEffect, new Vector3(390, -250), Quaternion.identity);
				}
			}
			//エフェクトを出して、実パラメータ更新
			UtilSound.playVolumeSE(SEConst.SE_HEAL);
			loveUp(upValue);
		}
		
		// The love status is refreshed even when upValue is 0.
		int lv   = nadeStatus.getValue<int>("cat_love_lv", 0);
		int next = nadeStatus.getValue<int>("cat_love_exp_now", 0);
		int max  = nadeStatus.getValue<int>("cat_love_exp_max", 0);
		//やれることはやっとく
		setLoveStatus(lv, next, max);
	}
	
	//loveUp
	public void loveUp(int upLove){
		//LoveUpエフェクト
		LoveUp.Instantiate(loveUpText, _camera.WorldToScreenPoint(transform.position), upLove.ToString());
		updateNadePoint();
	}
	
	//ボイスの抱合せ
	public VoicePack lotteryVoice(int releaseType){
		IList<object> data = LoadDataBase<Live2dCatData>.Instance.catVoiceData;
		if(data != null){
			List<int> voiceIDList 		 = new List<int>();
			List<string> serifStringList = new List<string>();
			for(int i=0; i<data.Count; i++){
				DBResult db = new DBResult((IDictionary<string, object>)data[i]);
				int type = db.getValue<int>("release_type", 0);
				if(type == releaseType){
					//NEWを優先する
					if(db.getValue<bool>("new", false) && !releaseUpdateFlg){
						releaseUpdateFlg = true;
						voiceIDList  = new List<int>();
						serifStringList = new List<string>();
						voiceIDList.Add (db.getValue<int>("voice_id", 0));
						serifStringList.Add(db.getValue<string>("serif"));
						break;
					}
					voiceIDList.Add (db.getValue<int>("voice_id", 0));
					serifStringList.Add(db.getValue<string>("serif"));
				}
			}
			
			//ランダムで呼び出すボイスを決定する
			int  rand = UnityEngine.Random.Range(0, voiceIDList.Count);
			int randValue = 1;
			string serif = "リーリヤのおともだち";
			if(voiceIDList.Count > 0){
				randValue = voiceIDList[rand];
				serif = serifStringList[rand];
			}
			
			VoicePack voicePack = new VoicePack(randValue, serif);
			return voicePack;
		}else{
			VoicePack voicePack = new VoicePack(1, "リーリヤのおともだち");
			return voicePack;
		}
	}
	
	//四角形の重心
	Vector3 getCenterPoint(List<Vector2> pointList){
		//重心G(x,y)={Σ(xi+xi+1)*(xi*yi+1-xi+1*yi)}/(6S)
		//S={Σ(xi*yi+1-xi+1yi)}/2
		float s1 	   = (pointList[0].x*pointList[1].y - pointList[1].x*pointList[0].y) / 2;
		float s2 	   = (pointList[1].x*pointList[2].y - pointList[2].x*pointList[1].y) / 2;
		float s3 	   = (pointList[2].x*pointList[3].y - pointList[3].x*pointList[2].y) / 2;
		float s4 	   = (pointList[3].x*pointList[0].y - pointList[0].x*pointList[3].y) / 2;
		float S 	   = s1 + s2 + s3 + s4;
		float xG 	   = ((pointList[0].x+pointList[1].x) / 3 * s1
						+ (pointList[1].x+pointList[2].x) / 3 * s2
						+ (pointList[2].x+pointList[3].x) / 3 * s3
						+ (pointList[3].x+pointList[0].x) / 3 * s4) / S;
		float yG	   = ((pointList[0].y+pointList[1].y) / 3 * s1
						+ (pointList[1].y+pointList[2].y) / 3 * s2
						+ (pointList[2].y+pointList[3].y) / 3 * s3
						+ (pointList[3].y+pointList[0].y) / 3 * s4) / S;
		return new Vector3(xG, yG);
	}

	//NadePointpackageからPush通知と残り時間を更新
	public void updateNadePoint(){
		nadePoint.updatePushNotification();
		nadePoint.updateLeftTime();
	}
	
	//LoveStatus values set
	public void setLoveStatus(int lv, int nowVal, int maxVal){
		loveStatus.setLvNum(lv);
		loveStatus.setGauge(nowVal, maxVal);
	}
	
	//時間で決定可能なやつ(ボイスと直)
	public void playVoice(int voiceID, L2DMotionConst motionID, string serif=""){
		if(!paku_start){
			UtilSound.playVoiceByID(voiceID, _sts.charaID, false);
			if(motionID == L2DMotionConst.WAIT){
				motionTime = 3;
			}
			startMotion(motionID);
			
			startTextPaku(serif);
		}
	}
	
	/// <summary>
	/// Resets the drag target first. A missing motion asset leaves the current motion running.
	/// One-shot motions set motioning and a whole-second motionTime, so 2500 ms becomes 2.
	/// </summary>
	private void startMotion(L2DMotionConst motionID){
		dragMgr.Set(0, 0);
		if(mtn[(int)motionID] != null){
			//セリフモーションならセリフ終わるまでスタートさせない
			switch(motionID){
			case L2DMotionConst.WAIT:
				//最初のモーション
				motion = Live2DMotion.loadMotion(mtn[(int)motionID].bytes);
				motion.setLoop(true);
				motionManager.startMotion(motion, false);
				break;
			default:
				motioning = true;
				motion = Live2DMotion.loadMotion(mtn[(int)motionID].bytes);
				motionTime = motion.getDurationMSec() / 1000;
				motion.setLoop(false);
				motionManager.startMotion(motion, false);
				break;
			}
		}
	}
	
	//サイズ別でコライダーを分岐する
	private void initCollider(){
		switch(sizeType){
		case 1://LARGE
			head   = colliderList1[0];
			face   = colliderList1[1];
			neck   = colliderList1[2];
			breast = colliderList1[3];
			ear1   = colliderList1[4];
			ear2   = colliderList1[5];
			tail   = colliderList1[6];
			break;
		case 2://MIDDLE
			head   = colliderList2[0];
			face   = colliderList2[1];
			neck   = colliderList2[2];
			breast = colliderList2[3];
			ear1   = colliderList2[4];
			ear2   = colliderList2[5];
			tail   = colliderList2[6];
			break;
		case 3://SMALL
			head   = colliderList3[0];
			face   = colliderList3[1];
			neck   = colliderList3[2];
			breast = colliderList3[3];
			ear1   = colliderList3[4];
			ear2   = colliderList3[5];
			tail   = colliderList3[6];
			break;
		default: //CORGI
			head   = colliderList2[0];
			face   = colliderList2[1];
			neck   = colliderList2[2];
			breast = colliderList2[3];
			ear1   = colliderList2[4];
			ear2   = colliderList2[5];
			tail   = colliderList2[6];
			break;
		}
		transform.FindChild("hit_" + sizeType.ToString()).gameObject.SetActive(true);
	}
}
