/*
 * On start, clears the UI sprite, routes CatHomeAnimation sprite changes into its nextSprite, sets
 * the cat id to 3 and turns on the animator bool accGoro1.
 */
using UnityEngine;

public class UIGoroGoroNon : MonoBehaviour
{

    public UIGoroGoroNon()
    {
    }

    //スタート
    public void Start()
    {
        
        //デフォルト画像読み込みとアクセサリ付加
        CatHomeAnimation ca = GetComponent<CatHomeAnimation>();
        UI2DSprite uiSprite = GetComponent<UI2DSprite>();
        uiSprite.sprite2D = null;
        ca.OnChangeSprite += delegate(Sprite nextSprite)
        {
            uiSprite.nextSprite = nextSprite;
        };
        ca.CatId = 3;

        Animator thisAnimator = GetComponent<Animator>();

        thisAnimator.SetBool("accGoro1", true);

    }
}
