/*
 * A number picker. Awake instantiates a scroll-list panel under this object and keeps it hidden
 * together with a mask. toggleList shows or hides both, building one button per value in Selectors
 * on open and destroying them on close. Choosing a button sets Value, which updates the listNum
 * label, closes the list, and raises OnUpdateSelectValue with the new number.
 */
using UnityEngine;
using System;

/// <summary>
/// ルートフォルダにプレハブがあり、これを種にして増殖することでウィンドウの複数生成を可能にする。
/// プレハブであるが故にちゃんとできてるかどうかを確認しづらが、ナンバーリストといっても
/// 表示されるのは数字ではなく、中に入れるものを調整すれば図鑑ガチャをはじめいろんな用途に使える
/// はず。
/// </summary>
public class NumberList : MonoBehaviour
{
    public GameObject numberPanel;

    public GameObject numberBoard;

    private ScrollListView scrollView;

    private GameObject panel;

    private UILabel selectNum;

    private GameObject mask;

    /// <summary>
    /// Always set through Value so the label stays in step.
    /// </summary>
    private int selectValue;

    /// <summary>
    /// リストの中身。
    /// </summary>
    private int[] _selectors = new int[0];
    
    // 選択値が更新されたら呼ばれるイベント
    public event Action<int> OnUpdateSelectValue;

    public int Value
    {
        get { return selectValue; }
        set {
            selectValue = value;
            // selectNum is found in Awake, so setting Value before Awake runs throws.
            selectNum.text = value.ToString();
        }
    }

    public bool isOpen
    {
        // The open state is read from the panel's active flag rather than kept in a separate
        // field.
        get { return scrollView.gameObject.activeSelf; }
    }

    //現在の選択対象を表したリスト
    public int[] Selectors
    {
        // The array is returned and stored as is. It starts empty, so opening before it is set
        // shows no items, and changes to a passed array appear on the next open.
        get { return this._selectors; }
        set { this._selectors = value; }
    }

    protected virtual void Awake()
    {
        //プレハブの生成　開いた時にスクロールビューをアクティブにする
        panel = Instantiate(numberPanel) as GameObject;
        // SetParent with false keeps the prefab's local position and scale under this object.
        panel.transform.SetParent(transform, false);
        scrollView = panel.GetComponent<ScrollListView>();
        panel.SetActive(false);

        selectNum = transform.FindChild("listNum").GetComponent<UILabel>();
        mask = transform.FindChild("mask").gameObject;
        mask.SetActive(false);

        // Set through Value so the label shows 1 from the start; the event is not raised here.
        Value = 1;
    }

    /// <summary>
    /// リストウィンドウを開く、閉じる処理
    /// </summary>
    public void toggleList()
    {
        //表示の切り替え
        bool fragToggle = !isOpen;

        scrollView.gameObject.SetActive(fragToggle);

        mask.SetActive(fragToggle);

        // Opening raises depth by 10 and moves z by -50, and closing reverses both. The pair stays
        // balanced only while every open is matched by a close through this method.
        if (fragToggle)
        {
            //depthをパネルの最前面に持ってくる。
            NGUITools.AdjustDepth(this.gameObject, 10);

            Vector3 localPos = this.gameObject.transform.localPosition;
            localPos.z += -50.0f;

            this.gameObject.transform.localPosition = localPos;

            //アイテムを作成、順番の登録とスクロールリスト登録 再登録
            SetupScrollItemList(Selectors);
        }
        else
        {
            // Closing undoes the open's depth and z shift, then destroys the items and reloads the
            // empty list.
            NGUITools.AdjustDepth(this.gameObject, -10);
            Vector3 localPos = this.gameObject.transform.localPosition;
            localPos.z += 50.0f;

            this.gameObject.transform.localPosition = localPos;

            //表示部分の更新負荷を減らすためにリストを空にする。
            scrollView.DestroyScrollItems();
            //and reload the list
            scrollView.Reload();
        }
    }

    /// <summary>
    /// 選択処理
    /// </summary>
    /// <param name="selectNumber"></param>
    private void UpdateSelect( int selectNumber )
    {
        // The value and label update first. The list is closed only if it is open, so calling this
        // while closed just sets the value and raises the event.
        Value = selectNumber;
        
        if (isOpen)
        {
            toggleList();
        }

        if ( OnUpdateSelectValue != null )
        {
            // Subscribers receive the stored value after the list has closed.
            OnUpdateSelectValue( selectValue );
        }
    }

    /// <summary>
    /// リストの内容を動的に更新
    /// プリファブをインスタンス化して
    /// ノード名、ナンバー表示、Select(Touch)に反応するスクリプトのアタッチ
    /// 後スクロールリストビューに登録
    /// </summary>
    /// <param name="numberList">number list.</param>
    protected virtual void SetupScrollItemList( int[] numberList )
    {
        // Old items are cleared first, so each build starts from an empty list.
        scrollView.DestroyScrollItems();
        
        foreach( int number in numberList )
        {
            // Copied into a loop-local variable so each listener captures its own number.
            int viewValue = number;
            GameObject g = Instantiate(numberBoard ) as GameObject;
		    scrollView.AddScrollItem(g);
		    // The numberBoard prefab needs a child "numbg" with a "Label" child carrying a
		    // UILabel, and a SimpleButton on "numbg".
		    g.transform.FindChild("numbg").FindChild("Label").GetComponent<UILabel>().text = viewValue.ToString();
            //onClick
            SimpleButton script = g.transform.FindChild("numbg").GetComponent<SimpleButton>();

            // The listener goes away with its button when the items are destroyed on close.
            script.onClickEvent.AddListener(delegate { UpdateSelect(viewValue); });
		}
        scrollView.Reload();
    }

}
