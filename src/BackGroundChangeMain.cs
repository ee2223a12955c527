/*
 * Creates a scroll list from a prefab in Awake. In Start it adds one entry per background part
 * record and calls Reload once, after every entry has been added.
 */
using UnityEngine;

public class BackGroundChangeMain : SceneBase {
    public GameObject scrollListViewPrefab;

    private ScrollListView scrollListView;

    public GameObject scrollItemPrefab;

    protected override void Awake()
    {
        base.Awake();
        GameObject instance = Instantiate(scrollListViewPrefab) as GameObject;
        scrollListView = instance.GetComponent<ScrollListView>();
    }

    protected virtual void Start()
    {
        Debug.Log("user record cat count : " + LoadDataBase<BackGroundChangeData>.Instance.BackGroundPartData);
        foreach (BackGroundPartData backGroundPartData in LoadDataBase<BackGroundChangeData>.Instance.BackGroundPartData)
        {
            GameObject item = BackGroundChangeScrollItem.CreateBackGroundChangeScrollItem(scrollItemPrefab, backGroundPartData);
            scrollListView.AddScrollItem(item);
        }

        scrollListView.Reload();
    }
}
