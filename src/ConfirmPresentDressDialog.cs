/*
 * Shows a confirmation popup before dressing a cat in an outfit. The static factory fills in the
 * outfit's name and icon and the cat's name and icon. It wires Yes to MoveDressUpScene and No to
 * closing the popup. The cat and dress IDs are kept in static fields, so they are shared by every
 * instance, and Yes always uses the values from the most recently created dialog. Both icons load
 * through callbacks, so they can appear after the factory has returned.
 */
using UnityEngine;
using System.Linq;

public class ConfirmPresentDressDialog : MonoBehaviour {

    private static int _catID;
    private static int _dressID;
    public GameObject tutorialPrefab;

    public static ConfirmPresentDressDialog InstantiateConfirmDialog(GameObject prefab, int dressID, int catID, string catName)
    {
        // 猫とコーディネートIDを保持し、ポップアップするダイアログを作る
        _catID = catID;
        _dressID = dressID;

        GameObject newObject = Instantiate(prefab) as GameObject;
        ConfirmPresentDressDialog confirmPresentDressDialog = newObject.GetComponent<ConfirmPresentDressDialog>();

        // 受け取るコーデの名前
        GameObject dressNameObject = confirmPresentDressDialog.transform.FindDeepChild("dressNameLabel").gameObject;
        UILabel dressNameLabel = dressNameObject.GetComponent<UILabel>();
        // データベースのIDから、どのコーディネートか参照する
        DRESS_DATA myDress = LoadDataBase<DressData>.Instance.userDressList.Where(i => i.dressId == dressID).First();
        dressNameLabel.text = myDress.name;

        // 受け取るコーデのスプライトを、データベースのIDからリソース①
        GameObject dressIconObject = confirmPresentDressDialog.transform.FindDeepChild("dressIcon").gameObject;
        UI2DSprite dressIcon = dressIconObject.GetComponent<UI2DSprite>();
        Util.getDressSprite(dressID, (loadSprite) =>
        {
            dressIcon.nextSprite = loadSprite;
            dressIcon.MakePixelPerfect();
        }, "s");

        // 使う猫の名前を表示
        GameObject catNameObject = confirmPresentDressDialog.transform.FindDeepChild("catNameLabel").gameObject;
        UILabel catNameLabel = catNameObject.GetComponent<UILabel>();
        catNameLabel.text = catName;

        // 使う猫のスプライトを、データベースのIDからリソース②
        GameObject catIconObject = confirmPresentDressDialog.transform.FindDeepChild("catIcon").gameObject;
        UI2DSprite catIcon = catIconObject.GetComponent<UI2DSprite>();
        Util.getRewardSprite((loadSprite) =>
        {
            catIcon.nextSprite = loadSprite;
        }, (int)GiftData.GiftType.CAT, catID, "s");

        // Yes, No のコールバック
        GameObject btnYesObject = confirmPresentDressDialog.transform.FindChild("buttonYes").gameObject;
        var btnYes = btnYesObject.GetComponent<SimpleButton>();
        btnYes.onClickEvent.AddListener(confirmPresentDressDialog.MoveDressUpScene);

        GameObject btnNoObject = confirmPresentDressDialog.transform.FindChild("buttonNo").gameObject;
        var btnNo = btnNoObject.GetComponent<SimpleButton>();
        btnNo.onClickEvent.AddListener(() => {
            // No closes the popup here; Yes closes it inside MoveDressUpScene.
            Destroy(newObject);
        });

        // チュートリアル
        if(Tutorial.getEnable(TutorialState.USE_DRESS_CONFIRM)) {
            // The tutorial runs only while its state is enabled, and the empty callback means
            // nothing happens when it closes.
            Tutorial.Instantiate(confirmPresentDressDialog.tutorialPrefab, TutorialState.USE_DRESS_CONFIRM, () => {
            });
        }

        return confirmPresentDressDialog;

    }

    // 着せ替えシーンに移行する
    private void MoveDressUpScene()
    {
        // Unity defers Destroy to the end of the frame, so the mode change and dress-up start
        // below still run.
        Destroy(gameObject);

        // 今いるシーンをきせかえに設定して
        LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.Default;
        LoadDataBase<DressUpData>.Instance.dressUpInit(_catID, _dressID);

    }
}
