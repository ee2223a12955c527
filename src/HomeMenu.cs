/*
 * Parents the menu under the scene object named "Panel". On wake, it starts the first tutorial
 * step that is still enabled, checked in a fixed order from putting food to returning home, so at
 * most one step is shown. The two public methods set the home mode and then call homeInit to
 * rebuild the home screen.
 */
using UnityEngine;

public class HomeMenu : MonoBehaviour {
    public GameObject tutorialPrefab;

    void Awake () {
        //メニューを親子付けしてずれないようにする
        transform.SetParent(GameObject.Find("Panel").transform, false);

        // チュートリアル
        if(Tutorial.getEnable(TutorialState.MENU_TO_PUT_FOOD)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_PUT_FOOD, () => {
            });
        } else if(Tutorial.getEnable(TutorialState.MENU_TO_BUY_ACCESSORY)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_BUY_ACCESSORY, () => {
            });
        } else if(Tutorial.getEnable(TutorialState.MENU_TO_PUT_ACCESSORY)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_PUT_ACCESSORY, () => {
            });
        } else if(Tutorial.getEnable(TutorialState.MENU_TO_BUY_DRESS)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_BUY_DRESS, () => {
            });
        } else if(Tutorial.getEnable(TutorialState.MENU_TO_DRESSUP)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_DRESSUP, () => {
            });
        } else if(Tutorial.getEnable(TutorialState.MENU_TO_HOME)) {
            Tutorial.Instantiate(tutorialPrefab, TutorialState.MENU_TO_HOME, () => {
            });
        }
    }

    /// <summary>
    /// きせかえ
    /// </summary>
    public void MoveDressSelectScene() {
        // The mode is set before homeInit, so the rebuild sees the new mode.
        LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.PresentDress;
        LoadDataBase<HomeData>.Instance.homeInit();
    }

    /// <summary>
    /// ホームに戻る
    /// </summary>
    public void MoveHomeScene() {
        LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.Default;
        LoadDataBase<HomeData>.Instance.homeInit();
    }
}
