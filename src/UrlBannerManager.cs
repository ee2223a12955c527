/*
 * Rotates a list of banners so one is visible at a time. Update keeps the current banner shown
 * and, with two or more, advances every five seconds and hides the rest. NextPage, PreviousPage
 * and ShowBanner jump directly and restart the timer. AddBanner parents each banner here and hooks
 * its callbacks, which scale this whole strip rather than the banner.
 */
using System.Collections.Generic;
using UnityEngine;

public class UrlBannerManager : MonoBehaviour {

    private const float BANNER_CHANGE_TIME = 5f;

    private int currentBannerIndex;
    private float currentTime;

    private List<UrlBanner> bannerList = new List<UrlBanner>();

	// Update is called once per frame
	private void Update () {

        if (bannerList.Count == 0) { return; }

        bannerList[currentBannerIndex].IsShow = true;

        if (bannerList.Count > 1) {
            currentTime += Time.deltaTime;
            // Example: with three banners at index 2, the next tick moves to 3, which wraps to 0.
            if (currentTime >= BANNER_CHANGE_TIME) {
                currentBannerIndex ++;
                currentTime = 0;
                if (currentBannerIndex >= bannerList.Count) currentBannerIndex = 0;

                for (int i = 0; i < bannerList.Count; i ++) {
                    if( i == currentBannerIndex ) { bannerList[i].IsShow = true; }
                    else                          { bannerList[i].IsShow = false; }
                }
            }
        }
	}

    //バナーを切り替える
    public void ShowBanner(int bannerIndex) {
        currentTime = 0;
        // An index outside the list hides every banner, but Update shows the current one again on
        // the next frame.
        if (currentBannerIndex >= bannerList.Count) { currentBannerIndex = 0; }

        for(int i=0; i<bannerList.Count; i++) {
            if(i == bannerIndex) {
                currentBannerIndex = bannerIndex;
                bannerList[i].IsShow = true;
            }
            else {
                bannerList[i].IsShow = false;
            }
        }
    }

    //次のバナーに移動する
    public void NextPage() {
        if(bannerList.Count > 1) {
            currentBannerIndex ++;
            currentTime = 0;

            if (currentBannerIndex >= bannerList.Count) { currentBannerIndex = 0; }

            ShowBanner(currentBannerIndex);
        }
    }

    //前のバナーに戻る
    public void PreviousPage() {
        if(bannerList.Count > 1) {
            currentBannerIndex --;
            currentTime = 0;

            // Going back from 0 wraps to the last banner.
            if (currentBannerIndex < 0) { currentBannerIndex = bannerList.Count - 1; }

            ShowBanner(currentBannerIndex);
        }
    }

    public void AddBanner(UrlBanner banner) {
        banner.transform.parent         = gameObject.transform;
        banner.transform.localPosition  = new Vector3(0f, 10f, 0);
        banner.transform.localScale     = Vector3.one;

        banner.changeOnCallback = (GameObject obj) => {
            iTween.ScaleTo(gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
        };

        banner.changeOffCallback = (GameObject obj) => {
            iTween.ScaleTo(gameObject, Vector3.one, 0.2f);
        };

        bannerList.Add(banner);
    }

    public void RemoveBanner(int bannerIndex) {
        // After removal, NextPage moves on and wraps. With one banner left it does nothing, and
        // the check below pulls a stale index back to 0, as when removing the last of two.
        Destroy(bannerList[bannerIndex].gameObject);
        bannerList.RemoveAt(bannerIndex);
        NextPage();
        if (currentBannerIndex >= bannerList.Count) { currentBannerIndex = 0; }
    }
}
