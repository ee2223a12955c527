/*
 * A lazily created singleton that holds the flags set by NoahHandler's callbacks and runs the
 * banner and offer-wall flows as coroutines on that handler. Each open flow clears its flags,
 * sends Connect, waits frame by frame for OnConnect to mark completion, and acts only on success.
 * Closing the banner waits for the banner result. Initialize must have been called with a live
 * handler before any open or close call, because the coroutines are started on it.
 */
using UnityEngine;
using System.Collections;
using NoahUnity;

public class NoahManager
{
    private static NoahManager _instance;

    private NoahHandler _noahHandler;

    private bool _connectComplete;

    private bool _connectSuccess;

    private bool _bannerComplete;

    private bool _isOfferClose;

    private NoahManager()
    {
    }

    /// <summary>
    /// These flags are write-only from outside. NoahHandler's callbacks write them, and only this
    /// class's coroutines read them.
    /// </summary>
    public bool ConnectComplete
    {
        set { _connectComplete = value; }
    }

    public bool ConnectSuccess
    {
        set { _connectSuccess = value; }
    }

    public bool BannerComplete
    {
        set { _bannerComplete = value; }
    }

    public bool IsOfferClose
    {
        get { return _isOfferClose; }
        set { _isOfferClose = value; }
    }

    public static NoahManager Instance
    {
        get
        {
            // Created on first access and never replaced afterwards.
            if (_instance == null) _instance = new NoahManager();

            return _instance;
        }
    }

    /// <summary>
    /// 初期化　１度のみ実行。　
    /// </summary>
    /// <param name="noahHandler"></param>
    public void Initialize(NoahHandler noahHandler)
    {
        // Replaces any earlier handler; coroutines already started keep running on the old one.
        _noahHandler = noahHandler;
    }

    /// <summary>
    /// Noah　バナーの表示　コネクト成功するまで待機
    /// </summary>
    public void OpenBanner()
    {
        _noahHandler.StartCoroutine(ExecuteOpenBanner());
    }

    /// <summary>
    /// Noah　バナーを閉じる　バナーの表示が終了するまで待機する。
    /// </summary>
    public void CloseBanner()
    {
        _noahHandler.StartCoroutine(ExecuteCloseBanner());
    }

    /// <summary>
    /// Noahオファーウォール表示
    /// </summary>
    public void OpenOffer()
    {
        _noahHandler.StartCoroutine(ExecuteOpenOffer());
    }

    /// <summary>
    /// オファーウォールの表示判断
    /// </summary>
    /// <returns></returns>
    public bool GetOfferFlag()
    {
        return Noah.Instance.GetOfferFlag();
    }

    /// <summary>
    /// internalなので触らないでください。
    /// バナー表示確認バナー表示　コネクトを行えなければバナー表示しない
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExecuteOpenBanner()
    {
        // The flags are cleared before Connect so that a result from an earlier connection cannot
        // end the wait below.
        _connectComplete = false;
        _connectSuccess = false;
        _bannerComplete = false;

        Debug.Log("nyanko_noah : NoahUnity.Noah.Instance.Connect");
        Debug.Log("nyanko_noah : NoahHandler.consumer_key = " + NoahHandler.consumer_key);
        Debug.Log("nyanko_noah : NoahHandler.action_id = " + NoahHandler.action_id);

        //シーンが代わった時にコネクトを実行
        Noah.Instance.Connect(NoahHandler.consumer_key, NoahHandler.secret_key, NoahHandler.action_id);

        //　Connectの成功を待機
        while (!_connectComplete)
        {
            // Keeps waiting one frame at a time until OnConnect fires. A failed connection ends
            // the wait without showing a banner.
            yield return 0;
        }

        if (_connectSuccess)
        {
            Debug.Log("nyanko_noah : NoahUnity.Noah.Instance.ShowBannerView");
            //　バナー表示
            Vector2 bannerSize = Noah.Instance.GetBannerSize(Noah.BannerSize.BANNER);
            Noah.Instance.SetBannerEffect(Noah.BannerEffect.FADE);
            // The banner is placed at x 0 and y equal to screen height minus banner height. For
            // example, a 1920-pixel screen with a 100-high banner gives y 1820.
            Noah.Instance.ShowBannerView(Noah.BannerSize.BANNER, 0, Screen.height - bannerSize.y);
        }
    }

    /// <summary>
    /// internalなので触らないでください。
    /// バナーのクローズ処理
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExecuteCloseBanner()
    {
        //　バナーの起動ページが完了するまで待機
        while (!_bannerComplete)
        {
            yield return 0;
        }

        //　バナーを閉じる
        Noah.Instance.CloseBanner();
    }

    /// <summary>
    /// オファーウォールの表示実行　コネクト成功を待機
    /// </summary>
    /// <returns></returns>
    private IEnumerator ExecuteOpenOffer()
    {
        _connectComplete = false;
        _connectSuccess = false;
        // Clearing IsOfferClose lets callers poll it. NoahHandler sets it to true again when the
        // app resumes.
        _isOfferClose = false;

        Noah.Instance.Connect(NoahHandler.consumer_key, NoahHandler.secret_key, NoahHandler.action_id);

        //　コネクト成功を待機
        while (!_connectComplete)
        {
            yield return 0;
        }

        if (_connectSuccess)
        {
            // The offer wall opens for SceneBase.UUID in portrait, and only after a successful
            // connect.
            Noah.Instance.Offer(SceneBase.UUID, Noah.Orientation.PORTRAIT);
        }
    }
}
