/*
 * Loads the home background editor. initBackGroundChange requests the user's background data and
 * the list of background parts. gotoBackGroundChange stores both, queues sprite preloads for every
 * part and for the current home background on one TaskAsset, and queues the move to the
 * backGroundChange scene last. UpdateBgLayout sends the three chosen part ids and reuses the same
 * handler, so the screen reloads after each save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackGroundPartData : DATABASE
{
    public int bgId;
    public int partType;
    public string name;
    public string detail;
    public string categoryTitle;

    public BackGroundPartData(object obj) : base()
    {
        Dictionary<string, object> dic = (Dictionary<string, object>)obj;
        this.bgId = toInt(dic["bg_id"]);
        this.partType = toInt(dic["part_type"]);
        this.name = toString(dic["bg_name"]);
        this.detail = toString(dic["bg_info"]).Replace("\\n", "\n");
        this.categoryTitle = toString(dic["category_name"]);
    }
}

public class BackGroundChangeData : LoadDataBase<BackGroundChangeData>
{
    /// <summary>
    /// Null until the first load; each load replaces the whole array.
    /// </summary>
    public BackGroundPartData[] BackGroundPartData { get; private set; }
    public UserHomeBgData UserHomeBgData { get; private set; }

    public void initBackGroundChange ()
    {
        NowLoading.setVisible(true);

        Hashtable option = new Hashtable();
        option.Add("uniqueID", SceneBase.UUID);
        SceneBase.dbAccessor.loadStart("init", "HomeBg", option, this.gotoBackGroundChange, true);
    }

    private void gotoBackGroundChange(DBResult res)
    {
        DBResult result = res.getNestResult("result");

        // ユーザー背景データ
        this.UserHomeBgData = new UserHomeBgData(result["UserBackGroundData"]);

        // 背景リソースデータ
        this.BackGroundPartData = ((List<object>)result["BackGroundData"]).Select(i => new BackGroundPartData(i)).ToArray();

        TaskAsset task = new TaskAsset();
        // Preload BackGround parts
        foreach (var partData in this.BackGroundPartData)
        {
            // Copies the loop variable so each queued closure keeps its own part rather than
            // sharing the loop's last value.
            var data = partData;
            task.add(() => {
                Util.getRewardSprite((Sprite preloadSprite) => {
                    task.delete();
                }, (int)GiftData.GiftType.BG, data.bgId, "s");
            });
        }

        // Preload Home BackGroundBase
        task.add(() => {
            Util.getHomeBgSprite(this.UserHomeBgData.BgSpriteId, (Sprite preloadSprite) => {
                task.delete();
            });
        });

        task.add(() => { 
            SceneBase.moveScene("backGroundChange");
            task.delete();
        });

        task.exec();
    }

    public void UpdateBgLayout(UserHomeBgData setUserData)
    {
        NowLoading.setVisible(true);

		Hashtable option = new Hashtable();
		option.Add ("uniqueID", SceneBase.UUID);
        // partsIds must hold at least three entries; only the first three are sent, as part_bg_1
        // to part_bg_3.
        option.Add("part_bg_1", setUserData.partsIds[0]);
        option.Add("part_bg_2", setUserData.partsIds[1]);
        option.Add("part_bg_3", setUserData.partsIds[2]);

        SceneBase.dbAccessor.loadStart("updateHomeLayout", "HomeBg", option, (DBResult result) => {
            this.gotoBackGroundChange(result);
        }, true);
    }
}
