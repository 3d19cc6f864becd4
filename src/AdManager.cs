/*
 * Drives AdMob banner and interstitial ads from the game's UI state. Start subscribes
 * ShowAdByState to UIManager.onStateChange, attaches the AdMob event handlers, initialises AdMob
 * with the two ad unit IDs and preloads an interstitial, so state changes before Start reach no ad
 * code. Each state shows a bottom-centre banner, removes banners, tries to show an interstitial or
 * does nothing. A static miss counter throttles reloads when no interstitial is ready, and closing
 * an interstitial loads the next one.
 */
using UnityEngine;
using System.Collections;

using admob;
using Facebook.MiniJSON;

public class AdManager
{
    /// <summary>
    /// Shared instance; ShowAdByState and Start route their ad calls through it rather than through
    /// this.
    /// </summary>
    public static AdManager Instance = new AdManager();
    /// <summary>
    /// Counts failed interstitial show attempts since the last throttled reload.
    /// </summary>
    public static int adNotLoaded = 0;
    public static Hashtable ads_banner_ht;
    string adUnitForBannerView = "ca-app-pub-0000000000000000/0000000000";
    string adUnitForInterstitial = "ca-app-pub-0000000000000000/0000000001";
    public void Start()
    {
        UIManager.onStateChange += ShowAdByState;
        // Handlers are attached before initialisation and the first load, so events from that load
        // are already handled.
        OnEnable();
        Admob.Instance().initAdmob(adUnitForBannerView, adUnitForInterstitial);

        // Preloads an interstitial so the first SelectLevel or Pause can show one at once.
        Instance.requestNewInterstitial();
    }

    public void Update()
    {

    }

    public void ShowAdByState(UIManager.GameState state)
    {
        Debug.Log("ShowAdByState:" + state.ToString());
        switch (state)
        {
            case UIManager.GameState.Init: break;
            case UIManager.GameState.GameMenu:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            case UIManager.GameState.SelectLevel:
                Instance.CreateAndRequestInterstitial();
                break;
            case UIManager.GameState.GameSetting:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            case UIManager.GameState.Guide:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            case UIManager.GameState.Shop:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            case UIManager.GameState.Loading:
                Instance.HideBannerViewAll();
                break;
            case UIManager.GameState.run:
                Instance.HideBannerViewAll();
                break;
            case UIManager.GameState.Pause:
                Instance.CreateAndRequestInterstitial();
                break;
            case UIManager.GameState.GameWin:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            case UIManager.GameState.GameOver:
                Instance.CreatAndShowBannerView(AdSize.Banner, AdPosition.BOTTOM_CENTER);
                break;
            default:
                break;
        }
    }
    public void CreatAndShowBannerView(AdSize adSize, int adPosition)
    {
        // The final 0 is the offset passed to showBannerRelative; adPosition takes an AdPosition
        // constant such as BOTTOM_CENTER.
        Admob.Instance().showBannerRelative(adSize, adPosition, 0);
    }
    public void requestNewInterstitial()
    {
        Admob ad = Admob.Instance();
        // Skips loading when an interstitial is already cached.
        if (!ad.isInterstitialReady())
            ad.loadInterstitial();
    }
    public void CreateAndRequestInterstitial()
    {
        Admob ad = Admob.Instance();
        if (ad.isInterstitialReady())
        {
            ad.showInterstitial();
            Debug.Log("ad.showInterstitial");
        }
        else {
            // Example: three not-ready calls in a row move the counter 1, 2, 3, and the third
            // loads and resets it to 0. A successful show leaves the counter unchanged, so misses
            // add up across shows.
            adNotLoaded++;
            if (adNotLoaded >= 3)
            {
                ad.loadInterstitial();
                adNotLoaded = 0;
                Debug.Log("ad.loadInterstitial");
            }
        }
    }

    public void HideBannerViewAll()
    {
        Admob.Instance().removeBanner();
    }

    public int getTagFromPositionAndSubTag(int adPosition, int subTag = 0)
    {
        // Packs position and sub tag into one int, e.g. position 3 with subTag 2 gives 32; tags
        // stay distinct only while subTag is 0 to 9.
        return adPosition * 10 + subTag;
    }
    //admob broadcast general
    private void OnEnable()
    {
        Admob.Instance().bannerEventHandler += onBannerEvent;
        Admob.Instance().interstitialEventHandler += onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler += onRewardedVideoEvent;
    }
    private void OnDisable()
    {
        Admob.Instance().bannerEventHandler -= onBannerEvent;
        Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler -= onRewardedVideoEvent;
    }
    void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        //如果是广告关闭事件，那么开始预知加载下次广告
        if (eventName == AdmobEvent.onAdClosed)
        {
            // Loads the next interstitial on close, apart from the miss-counter reloads.
            Admob.Instance().loadInterstitial();
        }
    }

    void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
    }

}
