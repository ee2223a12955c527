/*
 * Spawns a one-shot effect. The static Instantiate stores the value before Start runs. Start then
 * clones a label reading "なつき+" plus that value at the effect's position, parents it to the NGUI
 * panel and destroys the effect.
 */
using UnityEngine;

public class LoveUp : MonoBehaviour {

    public GameObject labelPrefab;
    private string _val;

    public void setVal(string val) {
        _val = val;
    }

    //クリエイト処理
    public static GameObject Instantiate(GameObject prefab, Vector3 pos, string val) {
        GameObject nadeEffect;
        nadeEffect = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        LoveUp loveUp = nadeEffect.GetComponent<LoveUp>();
        loveUp.setVal(val);
        return nadeEffect;
    }

    void Start() {
        // The text is written into the prefab's label before cloning, so the clone starts with it.
        UILabel label = labelPrefab.transform.FindChild("Label").GetComponent<UILabel>();

        Vector3 worldPos = SceneBase.NGUICamera.ScreenToWorldPoint(transform.position);
        label.text = "なつき+" + _val;
        GameObject labelObj = (GameObject)Instantiate(labelPrefab, new Vector3(worldPos.x, worldPos.y), Quaternion.identity);
        labelObj.transform.SetParent(SceneBase.NGUIPanel.transform);
        labelObj.transform.localScale = new Vector3(1f, 1f);
        Destroy(gameObject);
    }

    void Update() {
    }
}
