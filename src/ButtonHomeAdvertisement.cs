/*
 * A home-screen button that offers a reward for watching a video ad, tied to the advertisement
 * entry whose adsId is 1. At start, that entry's Lot() decides whether the button is shown at all.
 * A click opens a confirmation dialog naming the reward, and agreeing plays the ad. A finished
 * view asks the server for the reward and hides the button, while a failed view shows an error
 * whose OK reopens the confirmation. The server's answer is then shown in a result dialog.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class ButtonHomeAdvertisement : SimpleButton
{
    [SerializeField]
    public GameObject rewardItemDialog;

    [SerializeField]
    public GameObject confirmDialog;

    [SerializeField]
    public GameObject errorDialogPrefab;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        var adsData = LoadDataBase<AdvertisementData>.Instance.userAdvertisementDataList.Find(i => i.adsId == 1);
        var isActive = adsData.Lot();

        // 1/x の確率でトリガーボタン表示
        gameObject.SetActive(isActive);

        onClickEvent.AddListener(PopupConfirmDialog);
    }

    /// <summary>
    /// 確認ダイアログ表示
    /// </summary>
    private void PopupConfirmDialog()
    {
        var adsData = LoadDataBase<AdvertisementData>.Instance.userAdvertisementDataList.Find(i => i.adsId == 1);
        var rewardName = Util.getItemName(adsData.rewardType, adsData.rewardId);
        var describe = "CM動画を最後まで見ると\n" + rewardName + "が貰えるにゃ！";
        var dialog = LiliyaImaginedDialog.Popup(confirmDialog, adsData.rewardType, adsData.rewardId, "動画を見るにゃ", describe, DialogPopup.Type.IIE_HAI);
        dialog.OnAgreeEvent += ViewAdvertisement;
    }

    private void ViewAdvertisement()
    {
        var view = AdvertisementHandler.NewInstance();
        // An error raised by the handler shows its message and destroys the handler object, apart
        // from the Show callback below.
        view.onError += errorMessage =>
        {
            DialogPopup.popup(errorDialogPrefab, errorMessage, "エラー");
            Destroy(view.gameObject);
        };

        view.Show(result =>
        {
            Debug.Log("received advertise callback. status => " + result);
            switch (result)
            {
                case ShowResult.Finished:
                    LoadDataBase<AdvertisementData>.Instance.RequestReward(1, PopupResultDialog);
                    // Hiding the button stops the finished ad from being offered again from this
                    // instance.
                    gameObject.SetActive(false);
                    break;
                case ShowResult.Failed:
                    // OK on this error calls PopupConfirmDialog again, so the user can retry
                    // watching.
                    DialogPopup.popup(errorDialogPrefab, "通信に失敗したのにゃ", "エラー",
                        new VoidCallback(PopupConfirmDialog), null, DialogPopup.Type.OK);
                    break;
            }
            // Runs for every result, including Skipped, which has no case and so gives neither a
            // reward nor an error.
            Destroy(view.gameObject);
        });
    }

    private void PopupResultDialog(bool success, string message)
    {
        var adsData = LoadDataBase<AdvertisementData>.Instance.userAdvertisementDataList.Find(i => i.adsId == 1);
        var rewardName = Util.getItemName(adsData.rewardType, adsData.rewardId);
        var pose = success ? LiliyaAnnounceDialog.LiliyaPose.Right : LiliyaAnnounceDialog.LiliyaPose.Goro;
        // Turns literal backslash-n sequences in the server message into real line breaks; the
        // pose chosen above shows success or failure.
        LiliyaAnnounceDialog.Popup(rewardItemDialog, rewardName + "プレゼントにゃ",
            message.Replace("\\n", "\n"), DialogPopup.Type.OK, pose);
    }
}
