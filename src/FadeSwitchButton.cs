/*
 * Extends SimpleButton so a click plays a fade. It spawns the fade prefab, fades out, fires
 * OnSwitchEvent while the screen is covered, fades back in, and then clears the busy flag and
 * destroys the fade object. The busy flag set on click stays up for the whole sequence.
 */
using UnityEngine;
using UnityEngine.Events;

public class FadeSwitchButton : SimpleButton
{
    public const float FADE_TIME = 0.2f; // フェードに使う時間
    public GameObject fadePrefab;

    public UnityEvent OnSwitchEvent;


    protected override void Start()
    {
        base.Start();

        onClickEvent.AddListener(() =>
        {
            // 2重タップを防止するため実行中フラグを立てる
            _execFlg = true;

            // フェードエフェクト作成
            GameObject fadeObject = Instantiate(fadePrefab) as GameObject;
            // fadePrefab must carry a Fade component, since the result is used without a null
            // check.
            Fade fade = fadeObject.GetComponent<Fade>();

            // フェードアウト開始
            fade.FadeOut(FADE_TIME, () =>
            {
                // 画面遷移する時の処理
                OnSwitchEvent.Invoke();

                // フェードイン開始
                fade.FadeIn(FADE_TIME, () =>
                {
                    // 実行中フラグを落とす
                    _execFlg = false;
                    // フェード用オブジェクトの破棄
                    Destroy(fadeObject);
                });
            });
        });

    }

}
