/*
 * Runs the accessory list scene: shows an empty-list notice when the user has neither accessories
 * nor foods, then plays the home music.
 */
using UnityEngine;

public class accessoryListMain : SceneBase {

  public GameObject emptyAnnouceLabel;

  protected void Start()
  {
    // The notice appears only when both lists are empty; either list alone keeps it hidden.
    if(LoadDataBase<AccessoryData>.Instance.getRecordAccessoryList().Count <= 0
    && LoadDataBase<AccessoryData>.Instance.itemDataList.Length <= 0)
    {
      Instantiate(emptyAnnouceLabel);
    }

    UtilSound.playVolumeBGM(BGM.BGMConst.BGM_HOME);
  }
}
