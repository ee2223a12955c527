/*
 * A button that runs its action only when the current touch lies inside the gift list's scroll
 * view. Update finds that scroll view once, four parents up, and records its starting local
 * position. exec then passes the touch to IsInsideWindow, so Update must have run at least once
 * before a press is handled.
 */
using UnityEngine;


/// <summary>
/// Button gift.
/// </summary>
public class ButtonGift : NGUIButtonBase {
    
    UIScrollView scrollView;                                //プレゼント一覧のスクロールビュー
    Vector3 defaultPosition = Vector3.zero;        //プレゼントのスクロールビューのデフォルトスクロールビューポジション
    
    override protected void exec() {
        // The hit position is scaled by 360 before the bounds test.
        Vector3 pos = Util.hitPos * 360;
        if(IsInsideWindow(pos)) {
            base.exec();
        }
    }

    protected override void Update(){
        
        if(scrollView == null){
            // BGからScollViewを取得
            GameObject go =  transform.parent.parent.parent.parent.gameObject;
			scrollView = go.GetComponent<UIScrollView>();
			// The bounds are offset by this stored start position, not the live one, so scrolling
			// the list does not move the test area.
			defaultPosition = scrollView.gameObject.transform.localPosition;
        }
        
        base.Update ();
    }
    
    /// <summary>
    /// 渡されたタッチポジションが、プレゼント一覧のスクロールビュー上ならtrue
    /// </summary>
    /// <returns><c>true</c>, if inside window was ised, <c>false</c> otherwise.</returns>
    /// <param name="pos">Position.</param>
    public bool IsInsideWindow(Vector3 pos) {
        
        // baseClipRegion holds the centre in x,y and the size in z,w. With a region of
        // (0,0,400,300) and a start position at the origin, x must lie in -200..200 and y in
        // -150..150, edges included.
        Vector4 cregion = scrollView.panel.baseClipRegion;

        float halfW = cregion.z / 2;
        if(pos.x < defaultPosition.x + cregion.x - halfW) {
            return false;
        }
        if(pos.x > defaultPosition.x + cregion.x + halfW) {
            return false;
        }

        float halfH = cregion.w / 2;
        if(pos.y > defaultPosition.y + cregion.y + halfH) {
            return false;
        }
        if(pos.y < defaultPosition.y + cregion.y - halfH) {
            return false;
        }
        
        return true;
    }
}
