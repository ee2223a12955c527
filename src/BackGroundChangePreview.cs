/*
 * Shows the current home background in the preview, setting its sprite when the asynchronous load
 * calls back. It also shows lock marks for rooms above the user's room limit: with roomMaxNum 2,
 * lock01 is hidden and lock02 is shown.
 */
using UnityEngine;

public class BackGroundChangePreview : MonoBehaviour {
    protected void Start()
    {
        UI2DSprite sprite = transform.FindChild("previewSprite").GetComponent<UI2DSprite>();
        sprite.nextSprite = null;

        Util.getHomeBgSprite(LoadDataBase<BackGroundChangeData>.Instance.UserHomeBgData.BgSpriteId, loadSprite =>
        {
            sprite.nextSprite = loadSprite;
        });

        transform.FindChild("lock01").gameObject.SetActive(LoadDataBase<UserData>.Instance.status.roomMaxNum < 2);
        transform.FindChild("lock02").gameObject.SetActive(LoadDataBase<UserData>.Instance.status.roomMaxNum < 3);
    }
}
