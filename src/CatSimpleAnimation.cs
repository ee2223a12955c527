/*
 * Holds a cat's frame array, fetched by cat id, and hands out individual frames through the
 * OnChangeSprite event, leaving the caller to decide where the sprite is drawn. Setting CatId
 * requests the frames, and each anime method then raises the event with one fixed index of that
 * array.
 */
using System;
using UnityEngine;

//猫のデフォルト表示部品を別々作れるようにした暫定部品
public class CatSimpleAnimation : MonoBehaviour
{
    public event Action<Sprite> OnChangeSprite;

    private Sprite[] spriteAnime;

    /// <summary>
    /// This starts at -1 so that the first assignment of any other id triggers a fetch.
    /// </summary>
    private int catId = -1;
    public int CatId
    {
        get { return catId; }
        set
        {
            int oldId = catId;
            catId = value;
            // Only a changed id refetches; the callback replaces the frame array and immediately
            // shows frame 0.
            if (catId != oldId) Util.getBaseCatSprite(catId, delegate(Sprite[] spriteList) {
                spriteAnime = spriteList;
                setSprite(spriteAnime[0]);
            });
        }
    }

    private void animeIdle() {
        // Each anime method does nothing until the frames have arrived; the highest index used is
        // 15, so the array needs at least 16 entries.
        if (spriteAnime != null)
            setSprite(spriteAnime[0]);
    }

    private void animeEarDown() {
        if (spriteAnime != null)
            setSprite(spriteAnime[1]);
    }

    private void animeEyeHalf() {
        if (spriteAnime != null)
            setSprite(spriteAnime[2]);
    }

    private void animeEyeClose() {
        if (spriteAnime != null)
            setSprite(spriteAnime[3]);
    }

    private void animeNade() {
        if (spriteAnime != null)
            setSprite(spriteAnime[4]);
    }

    private void animeGoro2_1() {
        if (spriteAnime != null)
            setSprite(spriteAnime[8]);
    }

    private void animeGoro2_2() {
        if (spriteAnime != null)
            setSprite(spriteAnime[9]);
    }

    private void animeGoro2_3() {
        if (spriteAnime != null)
            setSprite(spriteAnime[10]);
    }

    private void animeGoro2_4() {
        if (spriteAnime != null)
            setSprite(spriteAnime[11]);
    }

    private void animeGoro3_1() {
        if (spriteAnime != null)
            setSprite(spriteAnime[12]);
    }

    private void animeGoro3_2() {
        if (spriteAnime != null)
            setSprite(spriteAnime[13]);
    }

    private void animeGoro3_3() {
        if (spriteAnime != null)
            setSprite(spriteAnime[14]);
    }

    private void animeGoro3_4() {
        if (spriteAnime != null)
            setSprite(spriteAnime[15]);
    }

    private void animeWant() {
        if (spriteAnime != null)
            setSprite(spriteAnime[7]);
    }

    private void setSprite(Sprite sprite) {
        // With no subscriber, the frame is dropped.
        if (OnChangeSprite != null) OnChangeSprite(sprite);
    }

}
