/*
 * On press, plays the window-open sound and creates an instance of the assigned cat selection
 * prefab.
 */
using UnityEngine;

public class ButtonCat : ButtonBase
{
    [SerializeField]
    public GameObject catSelectPrefab;

    [SerializeField]
    public GameObject tutorialPrefab;


    protected override void exec()
    {
        UtilSound.playVolumeSE(SEConst.SE_OPEN_WINDOW);
        Instantiate(catSelectPrefab);
    }
}
