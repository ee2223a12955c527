/*
 * Decides whether to offer a rewarded advert and claims its reward. AdsData holds one advert's
 * per-user reward count, cap and chance table, and Lot draws against that table. AdvertisementData
 * keeps the list of AdsData. RequestReward asks the server for a reward, then ReceiveRewardResult
 * refreshes that list and the shared user data before calling back.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsData : DATABASE
{
    public int adsId;
    public int[] perTable = new int[0];
    public int userRewardCount;
    public int maxCount;
    public int rewardId;
    public int rewardType;

    public AdsData(object obj) : base()
    {
        Dictionary<string, object> dic = (Dictionary<string, object>)obj;
        this.adsId = toInt(dic["ads_id"]);
        this.userRewardCount = toInt(dic["reward_count"]);
        this.maxCount = toInt(dic["max_count"]);
        this.perTable = ((List<object>)dic["show_per_table"]).Select(i => int.Parse(i.ToString())).ToArray();
        this.rewardId = toInt(dic["reward_id"]);
        this.rewardType = toInt(dic["reward_type"]);
    }

    /// <summary>
    /// Returns false when adverts are unsupported or the user already has maxCount rewards.
    /// Otherwise it succeeds when a random value from 0 to 9999 falls below the chosen table entry,
    /// so an entry of 2500 gives a one-in-four chance.
    /// </summary>
    public bool Lot()
    {
        if (!Advertisement.isSupported)
        { 
            Debug.Log("********ads. not supprted." + SystemInfo.operatingSystem + ":" + SystemInfo.deviceModel + ":" + SystemInfo.deviceName + " ********");
            return false;
        }

        if (this.userRewardCount >= this.maxCount)
        {
            Debug.Log("********ads. receive max.********");
            return false;
        }

        // 今回で受け取ったらのindex数
        int nextRewardIndex = Mathf.Min(this.userRewardCount + 1, this.maxCount);

        // もしshow_per_tableに案件の数より少ない場合は末尾にpadding
        int next = Mathf.Min(this.perTable.Length, nextRewardIndex) - 1;
        int ads = this.perTable[next];
        int val = UnityEngine.Random.Range(0, 10000);

        Debug.Log("********ads lot." + val + " / " + ads + "********");
        return val < ads;
    }
}

public class AdvertisementData : LoadDataBase<AdvertisementData>
{
    public List<AdsData> userAdvertisementDataList { get; private set; }

    public void UpdateAdvertisementData(object resultDataArray)
    {
        this.userAdvertisementDataList = ((List<object>)resultDataArray).Select(i => new AdsData(i)).ToList();
    }

    public void RequestReward(int adsId, System.Action<bool, string> resultCallBack)
    {
        NowLoading.setVisible(true);

        Hashtable option = new Hashtable();
        option.Add("uniqueID", SceneBase.UUID);
        option.Add("ads_id", adsId);

        SceneBase.dbAccessor.loadStart("receiveReward", "Advertisement", option, (DBResult result) => {
            NowLoading.setVisible(false);
            this.ReceiveRewardResult(result, resultCallBack);
        }, true);
    }

    private void ReceiveRewardResult(DBResult res, System.Action<bool, string> resultCallBack)
    {
        DBResult result = res.getNestResult("result");

        // サーバー的には失敗だった（リワードを受け取れない）
        bool isFailure = 0 == int.Parse(result["success"].ToString());
		string message = result["message"].ToString().Replace("\\n", "\n");

        // ユーザーの広告情報更新
        this.UpdateAdvertisementData((List<object>)result["UserAdvertisementData"]);

        // ユーザーデータ更新
        LoadDataBase<UserData>.Instance.userData = result.getNestResult("UserData");

        if (resultCallBack != null)
        {
            // The first argument is true on success. By the time it runs, the
            // advert list and user data have already been replaced from the response.
            resultCallBack.Invoke(!isFailure, message);
        }
    }
}
