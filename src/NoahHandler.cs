/*
 * Receives the Noah SDK's callbacks and keeps its session in step with the app. It connects on
 * Start, registers itself with NoahManager, suspends the SDK and closes the banner on pause, and
 * on resume reconnects and commits the action. Each callback decodes its JSON argument and
 * switches on the converted result. Only the connect, commit and banner results change state: they
 * set the NoahManager flags its coroutines wait on and drive the bounded commit retry. The object
 * survives scene loads so callbacks keep arriving.
 */
using UnityEngine;
using System.Collections;
using NoahUnity;


public class NoahHandler : MonoBehaviour, NoahHandlerInterface
{

    public static string app_name = string.Empty;

    /// <summary>
    /// These values are passed to every Connect call here and in NoahManager, and action_id is also
    /// what gets committed on resume.
    /// </summary>
    public static string consumer_key = "YOUR_CONSUMER_KEY";
    public static string secret_key = "YOUR_SECRET_KEY";
    public static string action_id = "YOUR_ACTION_ID";

    public static bool noahDebug = false;

    /// <summary>
    /// A commit is sent only while retryCnt, raised just before it, stays below this value. That
    /// allows at most four commits after each reset.
    /// </summary>
    public const int RETRY_TIMES = 5;

	/// <summary>
	/// Shared by all instances. It is reset to 0 on pause and on a SUCCESS or DUPLICATE commit
	/// result.
	/// </summary>
	public static int retryCnt = 0; 

	public void Awake()
	{
        DontDestroyOnLoad(gameObject);
	}

	public void Start()
	{
        Noah.Instance.SetDebugMode(noahDebug);

        // The connect result comes back later through OnConnect, which is what NoahManager's
        // coroutines wait on.
        Noah.Instance.Connect(consumer_key, secret_key, action_id);

        // 初期化処理
        NoahManager.Instance.Initialize(this);
	}

    /// <summary>
    /// flag true means the app is leaving the foreground: the banner is closed, the SDK suspended
    /// and the retry count reset. On return the SDK resumes, reconnects, commits the action if the
    /// count allows, and sets IsOfferClose.
    /// </summary>
    public void OnApplicationPause(bool flag)
    {
        if (flag)
        {
            Noah.Instance.CloseBanner();
            Noah.Instance.Suspend();
			retryCnt = 0;
        }
        else
        {
            Noah.Instance.Resume();
            Noah.Instance.Connect(consumer_key, secret_key, action_id);
			// This commit counts as an attempt, so a PUBLISHER_ERROR in OnCommit continues
			// counting from here.
			retryCnt++;
			if( retryCnt < RETRY_TIMES )
	            Noah.Instance.Commit(action_id);

            NoahManager.Instance.IsOfferClose = true;
        }
    }
	
	public void OnDestroy()
	{
		// Suspends and closes the SDK session when this persistent object is destroyed.
		Noah.Instance.Suspend();
		Noah.Instance.Close();
	}
	
	public void On15minutes()
	{
	}

	public void OnCommit(string arg)
	{
		
		// A string that does not decode to a JSON object is ignored. The result and action_id keys
		// must be present and result must be numeric, or ToString or int.Parse throws.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		// This local hides the static action_id, so a retry commits the action named in the
		// response.
		string action_id = json["action_id"].ToString();
		
		Debug.Log("nyanko_noah : OnCommit result = " + Noah.ConvertResultState(int.Parse(result)));
		Debug.Log("nyanko_noah : OnCommit action_id = " + action_id);
		
		// Only PUBLISHER_ERROR retries, raising the shared count; NETWORK_ERROR sends nothing and
		// leaves the count alone. For example, after the resume commit the count is 1, so three
		// publisher errors bring commits at 2, 3 and 4, and a fourth error stops at 5.
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
            retryCnt++;
            if (retryCnt < RETRY_TIMES)
                Noah.Instance.Commit(action_id);
			break;

		case Noah.ResultState.SUCCESS:
			retryCnt = 0;
			break;

        case Noah.ResultState.DUPLICATE:
			retryCnt = 0;
			break;
			
		default:
			break;
		}
	}

	public void OnConnect(string arg)
	{
		
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		// Completion is marked before the result is checked, so waiting coroutines resume on any
		// decoded result, and only SUCCESS also sets ConnectSuccess. A string that fails to decode
		// returns before this point and leaves them waiting.
		NoahManager.Instance.ConnectComplete = true;
		
		Debug.Log("nyanko_noah : OnConnect result = " + Noah.ConvertResultState(int.Parse(result)));
		
		//Callback to the Connect method
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			NoahManager.Instance.ConnectSuccess = true;
            // SceneBase.UUID is registered with the SDK only after a successful connect.
            Noah.Instance.SetGUID(SceneBase.UUID);
			break;
		}
	}

	
	public void OnDelete(string arg)
	{
		// Decodes and logs the delete result; no case changes any state.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		Debug.Log("nyanko_noah : OnDelete result = " + Noah.ConvertResultState(int.Parse(result)));
		
		//Callback to the Delete method.
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			break;
			
		default:
			break;
		}
	}
	
	
	public void OnGetPoint(string arg)
	{
		// The result and point keys must both be present, since both are read before logging. The
		// result is only logged.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		string point = json["point"].ToString();
		
		Debug.Log("nyanko_noah : OnGetPoint result = " + Noah.ConvertResultState(int.Parse(result)));
		
		//Callback to the GetPoint method.
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			break;
			
		default:
			break;
		}
	}
	
	
	public void OnGUID(string arg)
	{
		
		// Logs the outcome of registering the identifier; a failure is not retried.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;

		string result = json["result"].ToString();

        Debug.Log("nyanko_noah : OnGUID result = " + Noah.ConvertResultState(int.Parse(result)));

        //Callback to the SetGUID method.
        switch (Noah.ConvertResultState(int.Parse(result)))
        {
            case Noah.ResultState.NETWORK_ERROR:
                break;

            case Noah.ResultState.PUBLISHER_ERROR:
                break;

            case Noah.ResultState.SUCCESS:
                break;

            default:
                break;
        }
	}
	

    public void OnPurchased(string arg)
    {
        // The result and goods_count keys must both be present. The result is only logged.
        Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;

        if (json == null)
            return;

        string result = json["result"].ToString();
        string goods_count = json["goods_count"].ToString();

        Debug.Log("nyanko_noah : OnPurchased result = " + Noah.ConvertResultState(int.Parse(result)));

        switch (Noah.ConvertResultState(int.Parse(result)))
        {
            case Noah.ResultState.NETWORK_ERROR:
                break;

            case Noah.ResultState.PUBLISHER_ERROR:
                break;

            case Noah.ResultState.SUCCESS:
                break;

            default:
                break;
        }
    }


	public void OnUsedPoint(string arg)
	{
		// The result and point keys must both be present. Every case, including POINT_LACK and
		// PARAM_ERROR, only logs.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		string point = json["point"].ToString();
		
		Debug.Log("nyanko_noah : OnUsedPoint result = " + Noah.ConvertResultState(int.Parse(result)));
		
		//Callback to the UsePoint method.
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			break;
			
		case Noah.ResultState.POINT_LACK:
			break;
			
		case Noah.ResultState.PARAM_ERROR:
			break;
			
		default:
			break;
		}
	}
	
	public void OnBannerView(string arg)
	{
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
        string result = json["result"].ToString();

        Debug.Log("nyanko_noah : OnBannerView result = " + Noah.ConvertResultState(int.Parse(result)));

        // BannerComplete is set for every decoded result, not only SUCCESS, so NoahManager's close
        // coroutine can finish even when no banner appeared.
        NoahManager.Instance.BannerComplete = true;

		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;

		case Noah.ResultState.PUBLISHER_ERROR:
			break;

		case Noah.ResultState.SUCCESS:
			break;

		case Noah.ResultState.OVERLAP:
			break;

		case Noah.ResultState.NO_AD:
			break;

		case Noah.ResultState.OTHER_ERROR:
			break;

		default:
			break;
		}
	}
	
	//Callback to the BannerWallViewController method.
	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
		//Close the banner wall and callback
	}
	
	public void OnReview(string arg)
	{		
		// Decodes and logs the review result; no case changes any state.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		Debug.Log("nyanko_noah : OnReview result = " + Noah.ConvertResultState(int.Parse(result)));
		
		switch ( Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			break;
			
		case Noah.ResultState.OVERLAP:
			break;
			
		case Noah.ResultState.NO_AD:
			break;
			
		default:
			break;
		}

	}

	public void OnRewardView(string arg)
	{		
		// Decodes and logs the reward view result; no case changes any state.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		Debug.Log("nyanko_noah : OnRewardView result = " + Noah.ConvertResultState(int.Parse(result)));
		
		switch ( Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.NETWORK_ERROR:
			break;
			
		case Noah.ResultState.PUBLISHER_ERROR:
			break;
			
		case Noah.ResultState.SUCCESS:
			break;
			
		default:
			break;
		}

	}

	public void OnOffer(string arg)
	{		
		// Only logs. IsOfferClose is set on resume in OnApplicationPause, not by this callback.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		Debug.Log("nyanko_noah : OnOffer result = " + Noah.ConvertResultState(int.Parse(result)));
		
		switch ( Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.SUCCESS:
			break;

		case Noah.ResultState.NO_AD:
			break;

		default:
			break;
		}

	}

	public void OnShop(string arg)
	{		
		// Decodes and logs the shop result; no case changes any state.
		Hashtable json = NewJSON.JsonDecode(arg) as Hashtable;
		
		if (json == null)
			return;
		
		string result = json["result"].ToString();
		
		Debug.Log("nyanko_noah : OnShop result = " + Noah.ConvertResultState(int.Parse(result)));
		
		switch ( Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.SUCCESS:
			break;

		case Noah.ResultState.NO_AD:
			break;

		default:
			break;
		}

	}

	//Callback to the Offer method.
	public void NoahOfferViewControllerDidDisappear(string arg)
	{
		//Close the offerwall and callback.
	}
}
