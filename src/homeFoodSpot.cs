/*
 * Creates a clickable spot for placing food. On tap, it sends a "put" request to "PutFood" with
 * the user ID, the item chosen in HomeData.requestItemId and this spot's place. When the reply
 * arrives, the home mode returns to Default and the home screen is rebuilt.
 */
using UnityEngine;
using System.Collections;

public class homeFoodSpot : SimpleButton {

    public static GameObject CreateHomeSpot(GameObject prefab, int placeId)
    {

        // オブジェクトを生成
        GameObject spotObject = Instantiate(prefab) as GameObject;

        // 自分を返す
        homeFoodSpot spot = spotObject.GetComponent<homeFoodSpot>();

        // リクエストを送る
        spot.onClickEvent.AddListener(() =>
        {
            // placeId is captured per spot; the item ID is read from HomeData when clicked.
            spot.RequestPut(placeId);
        });

        return spotObject;
    }

    /// <summary>
    /// Virtual, so a subclass can replace the request. The parameter keys here are "itemID" and
    /// "placeID".
    /// </summary>
    protected virtual void RequestPut(int placeId)
    {
        // DBに指令を出す
        Hashtable loadParam = new Hashtable() {      
            { "uniqueID" , SceneBase.UUID},
            { "itemID", LoadDataBase<HomeData>.Instance.requestItemId },
            { "placeID" , placeId }
        };

        Debug.LogWarning(string.Format("click accessory spot. :{0}, accessoryID : {1}", placeId, LoadDataBase<HomeData>.Instance.requestItemId));

        // DBにLoadする
        SceneBase.dbAccessor.loadStart("put", "PutFood", loadParam, result =>
        {
            LoadDataBase<HomeData>.Instance.HomeMode = HomeData.Mode.Default;   // モードを指定
            LoadDataBase<HomeData>.Instance.homeInit();
        }, true, false);

    }
}
