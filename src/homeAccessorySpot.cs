/*
 * Creates a clickable spot for placing an accessory. On tap, it sends a "putAccessory" request
 * with the user ID, the accessory chosen in HomeData.requestItemId and this spot's place. When the
 * reply arrives, the home mode is set back to Default and the home screen is rebuilt.
 */
using UnityEngine;
using System.Collections;

public class homeAccessorySpot : SimpleButton {

    public static GameObject CreateHomeSpot (GameObject prefab, int placeId) {

        // オブジェクトを生成
        GameObject spotObject = Instantiate(prefab) as GameObject;

        // 自分を返す
        homeAccessorySpot spot = spotObject.GetComponent<homeAccessorySpot>();

        // リクエストを送る
        spot.onClickEvent.AddListener(() => {
            // placeId is captured by the closure, so each spot keeps its own place, while the
            // accessory ID is read at click time.
            spot.RequestPut(placeId);
        });

        return spotObject;
    }

    /// <summary>
    /// The reply's contents are not inspected; any callback returns home to Default mode.
    /// </summary>
    private void RequestPut(int placeId ) {

        // DBに指令を出す
        Hashtable loadParam = new Hashtable() {      
            { "uniqueID" , SceneBase.UUID},
            { "accessory_id", LoadDataBase<HomeData>.Instance.requestItemId },
            { "place_id" , placeId }
        };

        Debug.LogWarning(string.Format("click accessory spot. :{0}, accessoryID : {1}", placeId, LoadDataBase<HomeData>.Instance.requestItemId));

        // DBにLoadする
        SceneBase.dbAccessor.loadStart("putAccessory", "Accessory", loadParam, result =>
        {
            LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.Default;   // モードを指定
            LoadDataBase<HomeData>.Instance.homeInit();
        }, true, false);

    }
}
