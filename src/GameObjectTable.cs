/*
 * Moves itself under the object named "Panel" on Start. It then lays out a 2D array of objects at
 * fixed offsets from a start point, showing the empty-room label only when none of them is active.
 * It can also run a single TweenPosition on itself with a finish callback, replacing any earlier
 * one.
 */
using UnityEngine;

public class GameObjectTable : MonoBehaviour
{
    public UILabel uiLabelEmptyRoom;

    private void Start()
    {
        //すしテーブルの親をPanelに設定
        GameObject panelObject = GameObject.Find("Panel");
        // Assigning transform.parent keeps the world position, so position and scale are reset
        // afterwards to put the table at the world origin with unit scale.
        transform.parent = panelObject.transform;
        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public delegate void callbackFunc();

    /// <summary>
    /// The first index is y and the second is x, and element [y, x] goes to pos + (ofset.x * x,
    /// ofset.y * y). With ofset (100, -80), element [1, 2] lands at pos.x + 200, pos.y - 80. Null
    /// cells are skipped.
    /// </summary>
    public void InitTable(Vector3 pos, Vector2 ofset, GameObject[,] arrayGameObject)
    {
        int col = arrayGameObject.GetLength(0);
        int row = arrayGameObject.GetLength(1);

        bool hasItem = false;
        for (int y = 0; y < col; y++)
        {
            for (int x = 0; x < row; x++)
            {
                if (arrayGameObject[y, x] != null)
                {
                    if (arrayGameObject[y, x].activeSelf)
                    {
                        // The flag turns true as soon as one placed object is active, so the label
                        // below shows only when every cell is null or inactive.
                        hasItem = true;
                    }

                    //すしテーブルの配置Objを子状態に
                    arrayGameObject[y, x].transform.parent = this.transform;
                    // The world position is set after parenting and z is forced to 0, so the child
                    // sits exactly at its grid point.
                    arrayGameObject[y, x].transform.position = new Vector3(pos.x + ofset.x * x, pos.y + ofset.y * y, 0);
                }
            }
        }
        uiLabelEmptyRoom.enabled = !hasItem;
    }

    /// <summary>
    /// ゲームオブジェクトに対してTweenPositionを適用させます。
    /// 使い回しのことを考えて、新しいTweenPositionアニメを設定する時に、
    /// 元々設定されていたコンポーネントがあれば削除しています。
    /// </summary>
    /// <param name="startPos">開始ポジション.</param>
    /// <param name="goalPos">終了ポジション.</param>
    /// <param name="sec">アニメの秒.</param>
    /// <param name="delay">ディレイタイム.</param>
    /// <param name="func">finish時に呼び出すコールバック関数.</param>
    public void SetTweenAnim(Vector3 startPos, Vector3 goalPos, float sec, float delay = 0.0f, callbackFunc func = null)
    {
        //既にオブジェクトに貼られているコンポーネントの削除
        TweenPosition script = gameObject.GetComponent<TweenPosition>();
        // Destroy takes effect at the end of the frame, so for the rest of this frame the old and
        // new TweenPosition both exist on the object.
        if (script != null)
        {
            Destroy(script);
        }

        //再度設定
        script = gameObject.AddComponent<TweenPosition>();
        script.from = startPos;
        script.to = goalPos;
        script.duration = sec;
        script.delay = delay;

        // EventDelegate.Set replaces any earlier onFinished entries, and a null func makes the
        // finish a no-op.
        EventDelegate.Set(script.onFinished, () =>
        {
            if (func != null)
            {
                func();
            }
        });
    }
}
