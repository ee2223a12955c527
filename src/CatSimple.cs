/*
 * Builds a cat GameObject from a prefab, wires its picture child to a CatSimpleAnimation so sprite
 * changes land on that child's SpriteRenderer, and manages accessory sprites layered on top of the
 * picture. Accessories arrive as dictionaries of ids and positions. Each one becomes a child
 * object whose layer and sorting follow the picture, and a CatSimpleAccessoryData record is kept
 * so later calls can hide, show or destroy it by user accessory id. Instantiate has to run first,
 * since it fills the parent, picture, scale and order settings that every accessory placement
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;

//アクセサリ制御用データ
public class CatSimpleAccessoryData
{
    /// <summary>
    /// Lookups, hiding and deletion all match on this id, and only the first record with a given
    /// value is acted on.
    /// </summary>
    public int userAccessoryId;
    public int accessoryId;
    public GameObject gameObj;
    public CatSimpleAccessoryData(int userAccId, int accId, GameObject go)
    {
        userAccessoryId = userAccId;
        accessoryId = accId;
        gameObj = go;
    }
}

//猫の制御をまとめたクラス
public class CatSimple : MonoBehaviour
{
    private Transform _settingTransParent;//アクセサリをアタッチする親（_settingTransPictureを想定）
    private Transform _settingTransPicture;//デフォルトの表示画像（猫の下の部分を想定）
    private List<CatSimpleAccessoryData> _accessoryDataList = new List<CatSimpleAccessoryData>();
    private float _settingScale = 1.0f;//外から読んでこなければ 1.0f デフォルト
    private int _settingOffsetOrder = 1;//外から読んでこなければ 1 デフォルト

    //デフォルト画像のパス指定で生成する
    public static GameObject Instantiate(GameObject prefab, Vector3 pos, int catID)
    {
        //インスタンス作成
        GameObject obj = Instantiate(prefab,  pos , Quaternion.identity) as GameObject;

        //猫のデフォルト部品
        CatSimple c = obj.GetComponent<CatSimple>();
        // The prefab must have a direct child named pic that carries both CatSimpleAnimation and
        // SpriteRenderer; that child is both the accessory parent and the source of layer and
        // sorting settings.
        Transform pic = obj.transform.FindChild("pic");
        CatSimpleAnimation ca = pic.GetComponent<CatSimpleAnimation>();
        // This is subscribed before CatId is set, so the sprite delivered for the new id reaches
        // the renderer.
        ca.OnChangeSprite += delegate(Sprite nextSprite) {
            pic.GetComponent<SpriteRenderer>().sprite = nextSprite;
        };
        ca.CatId = catID;

        c._settingTransParent = pic;//アクセサリ: pic以外に置けない
        c._settingTransPicture = pic;//デフォルト画像: 自由
        c._settingScale = 0.5f;//スケール: 自由
        c._settingOffsetOrder = 1;//オーダー: 自由

        return obj;
    }

    public void setAccessory(List<object> accessoryData)
    {
        // Entries get descending order offsets: with three entries the first gets 3, the next 2
        // and the last 1, so earlier entries draw above later ones.
        int makeAccessoryIndex = accessoryData.Count;

        foreach (Dictionary<string, object> accInfo in accessoryData)
        {
            // Each element must be a Dictionary<string, object> holding these four keys with
            // integer text; otherwise the cast, the key lookup or int.Parse throws, and the
            // remaining entries are not placed.
            int userAccessoryId = int.Parse(accInfo["user_accessory_id"].ToString());
            int itemId = int.Parse(accInfo["accessory_id"].ToString());
            int intPosX = int.Parse(accInfo["pos_x"].ToString());
            int intPosY = int.Parse(accInfo["pos_y"].ToString());

            makeAccessoryObject(userAccessoryId, itemId, intPosX, intPosY, makeAccessoryIndex);
            makeAccessoryIndex--;
        }
    }

    private void Awake()
    {
    }

    void Update()
    {
    }

    //アクセサリオブジェクト作成
    private void makeAccessoryObject(int userAccessoryID, int accessoryID, int intPosX, int intPosY, int orderOffset = 0)
    {
        // Positions arrive in hundredths of a local unit, so a pos_x of 150 becomes 1.5.
        float posX = intPosX/100f;
        float posY = intPosY/100f;

        // The object is created and recorded only inside this callback, so an accessory is not in
        // the list, and cannot be hidden or deleted, until the sprite has been delivered.
        Util.getAccessorySprite(accessoryID, delegate(Sprite obj)
        {
            //SpriteRenderer
            GameObject accObj = new GameObject("accessory");
            SpriteRenderer preRenderer = accObj.AddComponent<SpriteRenderer>();
            preRenderer.sprite = obj;
            accObj.transform.parent = _settingTransParent.transform;
            accObj.transform.localPosition = new Vector3(posX, posY);
            accObj.transform.localScale = new Vector3(_settingScale, _settingScale);
            accObj.layer = _settingTransPicture.gameObject.layer;
            accObj.transform.renderer.sortingLayerName = _settingTransPicture.transform.renderer.sortingLayerName;
            // Sorting order is the picture's order plus _settingOffsetOrder plus orderOffset; with
            // a picture order of 0, an offset setting of 1 and an orderOffset of 3, the accessory
            // gets 4.
            accObj.transform.renderer.sortingOrder = _settingTransPicture.transform.renderer.sortingOrder + _settingOffsetOrder + orderOffset;
            accObj.SetActive(true);
            
            //アクセサリデータ保存
            _accessoryDataList.Add(new CatSimpleAccessoryData(userAccessoryID, accessoryID, accObj));   
        }, "m");
    }

    //アクセサリ全削除
    public void deleteAllAccessory()
    {
        foreach (CatSimpleAccessoryData accInfo in _accessoryDataList)
        {
            DestroyObject(accInfo.gameObj);
        }
        _accessoryDataList = new List<CatSimpleAccessoryData>();
    }

    //指定したユーザーアクセサリIDのアクセサリを削除
    public void deleteAccessory(int userAccId)
    {
        foreach (CatSimpleAccessoryData accInfo in _accessoryDataList)
        {
            if (accInfo.userAccessoryId == userAccId)
            {
                DestroyObject(accInfo.gameObj);
                // The removal is followed straight away by break, so the enumerator is never
                // advanced after the list changes.
                _accessoryDataList.Remove(accInfo);
                break;
            }
        }
    }

    //指定したユーザーアクセサリIDのアクセサリを非表示する
    public void offAccessory(int userAccId)
    {
        foreach (CatSimpleAccessoryData accInfo in _accessoryDataList)
        {
            if (accInfo.userAccessoryId == userAccId)
            {
                accInfo.gameObj.SetActive(false);
                break;
            }
        }
    }

    //非表示していたアクセサリを表示する
    public void onAccessoryAll()
    {
        // This reactivates every recorded accessory, not only those hidden through offAccessory.
        foreach (CatSimpleAccessoryData accInfo in _accessoryDataList)
        {
            accInfo.gameObj.SetActive(true);
        }
    }

    //アクセサリの付け替え
    public void changeAccessory(int deleteUserAccId, int newUserAccId, int newAccId, int newPosX, int newPosY)
    {

        deleteAccessory(deleteUserAccId);
        // This uses the default orderOffset of 0, so the replacement sits below any accessory
        // placed by setAccessory, whose offsets start at 1.
        makeAccessoryObject(newUserAccId, newAccId, newPosX, newPosY);
    }
}
