/*
 * Tracks nadePoint up to a cap of three and regenerates one point every HP_INTERVAL (300 seconds)
 * while below the cap. Update draws the hearts and the countdown and runs the timer.
 * OnApplicationPause credits the time spent in the background on resume. updatePushNotification
 * schedules or cancels a local notification for the refill. buttonHeal offers to spend a can
 * through a dialog, and canResult applies the server's values. All counts live in the shared
 * UserData status.
 */
using UnityEngine;
using System.Collections;
using System;

public class NadePoint : MonoBehaviour {

    private readonly int NADE_POINT_MAX = 3;
    public GameObject[] nadeHeart;
    public UILabel timeLabel;
    public GameObject itemDialogPrefab;
    public GameObject canShortageDialogPrefab;
    public const float HP_INTERVAL = 60 * 5f;
    /// <summary>
    /// Set to the wall-clock time at each pause so the resume can measure time away; the
    /// initializer covers a resume with no recorded pause.
    /// </summary>
    private DateTime lastTime = DateTime.UtcNow;
    private float startTime;
    public float timer = HP_INTERVAL;    //次のなでポイント獲得までのカウント

    private static bool dbFlg = false;

    void Awake() {
    }

	// Use this for initialization
	void Start () {
        // なでポイント非表示
        for (int i = 0; i < NADE_POINT_MAX; i++) {
            nadeHeart[i].SetActive(false);
        }

        startTime = Time.time;
        // Example: npLeftTime 100 starts the countdown at 300 - 100 = 200 seconds.
        timer = HP_INTERVAL - LoadDataBase<UserData>.Instance.status.npLeftTime;
        Debug.Log("++++++++++++++++++++++++++++++++++++++++++timer:npLeftTime: " + timer + ":" + LoadDataBase<UserData>.Instance.status.npLeftTime);
        updatePushNotification();
	}
	
	// Update is called once per frame
	void Update () {
        // なでポイント表示
        for (int i = 0; i < NADE_POINT_MAX; i++) {
            if (LoadDataBase<UserData>.Instance.status.nadePoint > i) {
                nadeHeart[i].SetActive(true);
            }
            else {
                nadeHeart[i].SetActive(false);
            }
        }

        // HP回復
        if (LoadDataBase<UserData>.Instance.status.nadePoint < NADE_POINT_MAX) {
            // The countdown stops at the cap, so timer keeps the value it had when the cap was
            // reached.
            timer -= Time.deltaTime;
        }

        if (timer <= 0) {
            // At most one point is added per frame, and any negative overshoot is dropped because
            // timer resets to the full interval.
            ++LoadDataBase<UserData>.Instance.status.nadePoint;
            if (LoadDataBase<UserData>.Instance.status.nadePoint > NADE_POINT_MAX) {
                LoadDataBase<UserData>.Instance.status.nadePoint = NADE_POINT_MAX;
            }
            timer = HP_INTERVAL;
        }

        if (LoadDataBase<UserData>.Instance.status.nadePoint != NADE_POINT_MAX) {
            timeLabel.text = makeTimeStr(timer);
        }
        else {
            timeLabel.text = "なでポイント";
        }

	}

    string makeTimeStr(float time)
    {
        // Example: time 125.7 gives minute 2, and Util.fillZero receives 5 (125.7 % 60 truncated)
        // with width 2.
        int minute = (int)(time / 60);
        string second = Util.fillZero((int)(time % 60), 2);
        string timeStr = "あと" + minute.ToString() + ":" + second;
        return timeStr;
    }

    void OnApplicationPause(bool isPause)
    {

        if(!isPause) {
            // Example: with timer 100 and 500 seconds away, hpTimeSum is 500 + 200 = 700, hpCount
            // is 2 and timer becomes 300 - (700 - 600) = 200.
            float backgroundSecTime = (float)(DateTime.UtcNow - lastTime).TotalSeconds;
            float hpTimeSum = backgroundSecTime + (HP_INTERVAL - timer);

            int hpCount = (int)(hpTimeSum / HP_INTERVAL);
            LoadDataBase<UserData>.Instance.status.nadePoint += hpCount;
            if (LoadDataBase<UserData>.Instance.status.nadePoint > NADE_POINT_MAX) {
                LoadDataBase<UserData>.Instance.status.nadePoint = NADE_POINT_MAX;
            }

            timer = HP_INTERVAL - (hpTimeSum - hpCount * HP_INTERVAL);

            // Moving startTime back adds the background seconds to the elapsed time that
            // updatePushNotification subtracts from npLeftTime.
            startTime -= backgroundSecTime;

            updatePushNotification();
        } else {
            lastTime = DateTime.UtcNow;
        }
    }

    public void updatePushNotification() {
        // Time to refill every missing point; for example, one point held gives 2 × 300 = 600
        // seconds.
        int secTime = (int)((NADE_POINT_MAX - LoadDataBase<UserData>.Instance.status.nadePoint) * HP_INTERVAL);
        float leftTime = LoadDataBase<UserData>.Instance.status.npLeftTime - (Time.time - startTime);

        // A notification is scheduled only when points are missing and npLeftTime has run out. Its
        // delay drops one interval and adds the live timer, for example 600 - 300 + 200 = 500
        // seconds. In every other case the user's notification is cancelled.
        if (secTime > 0 && leftTime <= 0) {
            secTime -= (int)HP_INTERVAL;

            hpHealPushNotification(SceneBase.userID, (int)(secTime + timer));
        } else {
            cancelLocalNotification(SceneBase.userID);
        }
    }

    public void updateLeftTime() {
        // Resyncs the countdown after npLeftTime changes, using the same formula as Start.
        timer = HP_INTERVAL - LoadDataBase<UserData>.Instance.status.npLeftTime;
    }

    private void hpHealPushNotification(int userID, int secondTime) {
        FelloPushMain push = FelloPushMain.Instance();

        DateTime pushTime = System.DateTime.UtcNow;
        pushTime = pushTime.AddSeconds(secondTime);

        push.ScheduleLocalNotification("なでポイントが回復したにゃ！", pushTime, userID.ToString());

    }
    private void cancelLocalNotification(int userID) {
        FelloPushMain push = FelloPushMain.Instance();

        if (push != null) {
            push.CancelLocalNotification(userID.ToString());
        }
    }
    // その他ボタンを押した時
    public void buttonHeal() {
        if (LoadDataBase<UserData>.Instance.status.nadePoint < NADE_POINT_MAX) {

            if(LoadDataBase<UserData>.Instance.status.can > 0) {
                ItemConfirmDialog dialog = ItemConfirmDialog.Popup(itemDialogPrefab, (int)GiftData.GiftType.CAN, 0, "なでポイントがないにゃ", "猫缶でなでポイントを回復するにゃ？", "× " + LoadDataBase<UserData>.Instance.status.can);
                dialog.OnYesClickEvent += () => {
                    dbFlg = true;
                    SceneBase.dbAccessor.loadStart("canHeal", "Home", new Hashtable() { { "uniqueID", SceneBase.UUID } }, canResult);
                };                
            }
            else {
                Instantiate(canShortageDialogPrefab);
            }
        }
    }

    public void canResult(DBResult res) {
        dbFlg = false;
        DBResult healStatus = res.getNestResult("result").getNestResult("healStatus");
        // The server's point, timer and can values replace the local ones rather than adding to
        // them.
        int nadePoint = healStatus.getValue<int>("nade_point");
        LoadDataBase<UserData>.Instance.status.nadePoint = nadePoint;
        LoadDataBase<UserData>.Instance.status.npLeftTime = healStatus.getValue<int>("np_left_time");
        LoadDataBase<UserData>.Instance.status.can = healStatus.getValue<int>("can");
        UtilSound.playVolumeSE(SEConst.SE_ATK_GAUGE);
    }
}
