/*
 * Sets up ads for the scene. Debug builds only initialize Unity Ads in test mode, while other
 * builds also set up AdMob banner and interstitial units and listen for interstitial closes. Start
 * preloads an interstitial and runs a coroutine that keeps showing and removing a bottom banner.
 * ShowAd plays a Unity Ads placement and pays out gems only when the view finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine;

public class csAdManager : MonoBehaviour {

    private const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    private const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private static csAdManager inst = null;
    /// <summary>
    /// Finds the component lazily on first access and caches it; returns null without logging if
    /// the scene has none.
    /// </summary>
    public static csAdManager Inst {
        get {

            if (inst == null) {
                inst = FindObjectOfType<csAdManager>();
            }

            return inst;
        }
    }

    /// <summary>
    /// Set true in OnInterstisialsClosed; this class never sets it back to false.
    /// </summary>
    [HideInInspector]
    public bool isCloseReady = false;

    /// <summary>
    /// Null means no banner exists; CreateBannerBottomCenter and BannerDestroy both check it, so at
    /// most one banner is alive at a time.
    /// </summary>
    private GoogleMobileAdBanner banner = null;

    void Awake () {
	// The second Initialize argument is test mode, so debug builds get test ads and return before
	// any AdMob setup.
	if (Debug.isDebugBuild) {

            if(Advertisement.isSupported)
	    Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", true);

	    return;
	}

	SA_Singleton<AndroidAdMobController>.Instance.Init(MY_BANNERS_AD_UNIT_ID);
	SA_Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
	SA_Singleton<AndroidAdMobController>.Instance.OnInterstitialClosed += OnInterstisialsClosed;

	if (Advertisement.isSupported)
	    Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

    }

	void Start () {        
        // Debug builds set up no AdMob in Awake, so they load and show no AdMob ads either.
        if (Debug.isDebugBuild) {return;}
        LoadInterstitialAd();
        StartCoroutine("Showing");        
	}

    IEnumerator Showing() {

        // Each 120 second cycle shows the banner for the first 60 seconds and leaves it destroyed
        // for the next 60; the loop runs until the coroutine is stopped or the object goes away.
        while (true) {
            CreateBannerBottomCenter();
            yield return new WaitForSeconds(60.0f);
            BannerDestroy();
            yield return new WaitForSeconds(60.0f);
        }

    }
	
    public void HideBanner() {
        if (banner != null)
            banner.Hide();
    }

    public void ShowBanner() {
        if (banner != null)
            banner.Show();
    }

    public void BannerDestroy() {

        if (banner != null) {
            SA_Singleton<AndroidAdMobController>.Instance.DestroyBanner (banner.id);
            banner = null;
        }

    }

    public void CreateBannerBottomCenter() {        
        if (banner != null) return;

        banner = SA_Singleton<AndroidAdMobController>.Instance.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.BANNER);
    }

    public void LoadInterstitialAd() {
        SA_Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
    }

    public void ShowInterstitialAd() {
        SA_Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
    }

    /// <summary>
    /// Runs through the AdMob close event subscribed in Awake.
    /// </summary>
    private void OnInterstisialsClosed() {
        //쇼 인터스티셜 끝남... 다음광고 로드
        LoadInterstitialAd();

        isCloseReady = true;
    }

    public bool GetReadyToPopAd() {
        return ( Advertisement.IsReady("defaultZone"));
    }

    public bool GetReadyToReward() {
        return ( Advertisement.IsReady("rewardedVideoZone"));
    }

    public void ShowAd(string codeName) {

        ShowOptions op = new ShowOptions();

        // Only a Finished result pays out; skipped or failed views give nothing.
        op.resultCallback = result =>
        {
            if (result == ShowResult.Finished) {

                int getGem = 25;

                // Updates the in-memory gem count, saves it under the GEM key, then shows the
                // award and refreshes the gem display.
                csData.Inst.gem = csData.Inst.gem + getGem;
                csData.Inst.Set(csWords.GEM, csData.Inst.gem);
                csGameController.Inst.DisplayAward("redgem", getGem);
                csGameController.Inst.GemUpdate();
            }
        };

        Advertisement.Show(codeName, op);
    }

}
