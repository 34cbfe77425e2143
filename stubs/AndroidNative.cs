// Stand-in for the Android Native plug-in and the Android services behind it: AdMob ads, Google
// Analytics, the licence server (it always refuses), push notifications and sharing. Nothing is
// sent anywhere: each service logs what it was asked, so the player sees it in the console.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine
{
    internal static class Services
    {
        internal static readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();
        internal static void Reset()
        {
            singletons.Clear();
            AN_LicenseManager.OnLicenseRequestResult = null;
            GoogleCloudMessageService.ActionGameThriveNotificationReceived = null;
            UnityEngine.Advertisements.Advertisement.initialized = false;
        }
    }
}

public class SA_Singleton<T> where T : class, new()
{
    public static T Instance
    {
        get
        {
            if (!Services.singletons.TryGetValue(typeof(T), out var o)) Services.singletons[typeof(T)] = o = new T();
            return (T)o;
        }
    }
    public static T instance => Instance;
}

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id;
    public void Show() { Debug.Log("[ads] banner " + id + " shown"); }
    public void Hide() { Debug.Log("[ads] banner " + id + " hidden"); }
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController>
{
    int nextBanner;
    bool interstitialLoaded;
    public event Action OnInterstitialClosed;
    public void Init(string bannerUnit) { Debug.Log("[ads] AdMob started for " + bannerUnit); }
    public void SetInterstisialsUnitID(string unit) { Debug.Log("[ads] interstitial unit " + unit); }
    public void LoadInterstitialAd() { interstitialLoaded = true; Debug.Log("[ads] interstitial loaded"); }
    public void ShowInterstitialAd()
    {
        if (!interstitialLoaded) { Debug.Log("[ads] no interstitial loaded"); return; }
        interstitialLoaded = false;
        Debug.Log("[ads] interstitial shown and closed");
        // OnInterstitialClosed fires inside this call, before it returns, whereas the real ad
        // raises it only after the player dismisses the ad.
        OnInterstitialClosed?.Invoke();
    }
    public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        var banner = new GoogleMobileAdBanner { id = ++nextBanner };
        Debug.Log("[ads] banner " + banner.id + " shown at " + anchor);
        return banner;
    }
    public void DestroyBanner(int id) { Debug.Log("[ads] banner " + id + " gone"); }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking() { Debug.Log("[analytics] tracking started"); }
    public void SendEvent(string category, string action, string label) { Debug.Log("[analytics] " + category + " | " + action + " | " + label); }
}

public enum AN_LicenseRequestResult { LICENSED, NOT_LICENSED, RETRY }

public class AndroidNativeSettings : SA_Singleton<AndroidNativeSettings>
{
    public string base64EncodedPublicKey = "";
}

/// <summary>The licence server stand-in: every request is answered NOT_LICENSED.</summary>
public class AN_LicenseManager : SA_Singleton<AN_LicenseManager>
{
    public static Action<AN_LicenseRequestResult> OnLicenseRequestResult;
    public void StartLicenseRequest(string publicKey)
    {
        Debug.Log("[licence] request made");
        OnLicenseRequestResult?.Invoke(AN_LicenseRequestResult.NOT_LICENSED);
    }
}

public class GoogleCloudMessageService : SA_Singleton<GoogleCloudMessageService>
{
    public static Action<string, Dictionary<string, object>, bool> ActionGameThriveNotificationReceived;
    public void InitOneSignalNotifications() { Debug.Log("[push] notifications on"); }
    /// <summary>Host-facing: a notification reaches the game; isActive tells whether the game was open.</summary>
    public static void Deliver(string message, Dictionary<string, object> data, bool isActive)
    {
        Debug.Log("[push] " + message);
        ActionGameThriveNotificationReceived?.Invoke(message, data, isActive);
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string title, string text, string image) { Debug.Log("[share] " + title + " | " + text); }
}

public class AndroidTwitterManager : SA_Singleton<AndroidTwitterManager>
{
    public bool IsAuthed { get; private set; }
    public void AuthenticateUser() { IsAuthed = true; Debug.Log("[twitter] signed in"); }
    public void Post(string text) { Debug.Log("[twitter] posted: " + text); }
}

public static class AndroidMessage
{
    public static void Create(string title, string text) { Debug.Log("[message] " + title + ": " + text); }
}
