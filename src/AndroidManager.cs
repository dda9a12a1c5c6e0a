/*
 * Bridges game code to the current Android activity through AndroidJavaObject calls for
 * interstitial ads, video ads and payments. Create instantiates the prefab, and its Awake sets the
 * static instance that every static method relies on. The activity handle is fetched lazily on
 * first use. Results come back as string arguments to the public instance methods, which forward
 * them to the single stored static Action<bool> for that kind of request.
 */
using UnityEngine;
using System;
using Tools;

public class AndroidManager : MonoBehaviour 
{
    private AndroidJavaObject mJavaObject;

    /// <summary>
    /// Set by Awake and read by every static method, so an instance must have woken before any
    /// static call.
    /// </summary>
    private static AndroidManager mInstance = null;
    /// <summary>
    /// Holds the item of the pending purchase. Payment sets it even when the activity is
    /// unavailable, and either payment reply resets it to empty.
    /// </summary>
    private static string buyItemID = "";
    /// <summary>
    /// There is one slot per reply kind. A new request replaces the stored callback, and the
    /// callback is not cleared after it fires, so a repeated reply invokes it again.
    /// </summary>
    private static Action<bool> VideoAdsCallBack;
    private static Action<bool> VideoAdsReadyCallBack;
    private static Action<bool> PaymentCallBack;

    public static void Create() 
    {
        GameObject intentObj = Instantiate(Resources.Load("prefabs/AndroidManager")) as GameObject;
        // Drops the "(Clone)" suffix that Instantiate appends.
        intentObj.name = "AndroidManager";
    }

    private void Awake()
    {
        mInstance = this;
        // Keeps the bridge and its cached activity across scene loads.
        DontDestroyOnLoad(this);
    }

    void InitData()
    {
        // Reads the UnityPlayer currentActivity static field; once it is found, later calls go
        // straight to the activity.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
            mJavaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    #region 插屏广告+更多游戏广告+首次插屏
    /// <summary>
    /// 检查参数
    /// </summary>
    static bool CheckIsNotReady()
    {
        if (mInstance.mJavaObject == null)
        {
            mInstance.InitData();
        }

        // The lookup is retried on each call while the handle is still null. The method reports
        // true in that case so callers skip the Java call.
        return mInstance.mJavaObject == null;
    }

    public static void ShowIntersAds()
    {
        Debug.Log("ShowIntersAds");
        if (CheckIsNotReady())
        {
            return;
        }
        // Unlike the video calls, the first argument names no reply method here; only the second
        // argument differs between the three ad kinds.
        mInstance.mJavaObject.Call("ShowAds", "", "2");
    }

    public static void ShowMoreGamesAds()
    {
        Debug.Log("ShowMoreGamesAds");
        if (CheckIsNotReady())
        {
            return;
        }
        mInstance.mJavaObject.Call("ShowAds", "", "5");
    }

    public static void ShowFirstScreenIntersAds()
    {
        Debug.Log("ShowFirstScreenIntersAds");
        if (CheckIsNotReady())
        {
            return;
        }
        mInstance.mJavaObject.Call("ShowAds", "", "6");
    }
    #endregion

    #region video
    public static void VideoAdsIsReady(Action<bool> callback)
    {
        Debug.Log("VideoAdsIsReady");
        if (CheckIsNotReady())
        {
            return;
        }
        VideoAdsReadyCallBack = callback;
        // The first argument matches the public method VideoAdsIsReadyCallback below, which turns
        // the string reply into a bool.
        mInstance.mJavaObject.Call("ShowAds", "VideoAdsIsReadyCallback", "8");
    }

    public void VideoAdsIsReadyCallback(string finish)
    {
        if (VideoAdsReadyCallBack != null)
        {
            // Only the exact string "true" counts; any other value, including null, yields false.
            VideoAdsReadyCallBack(finish == "true");
        }
    }

    public static void ShowVideoAds(Action<bool> callback)
    {
        Debug.Log("ShowVideoAds");
        // If the activity is missing, VideoAdsIsReady returns before storing this lambda, so
        // callback is never invoked.
        VideoAdsIsReady(ready =>
        {
            if (ready)
            {
                if (CheckIsNotReady())
                {
                    return;
                }
                VideoAdsCallBack = callback;
                // callback is stored only after readiness is confirmed, and the reply is routed to
                // WatchVideoCallback.
                mInstance.mJavaObject.Call("ShowAds", "WatchVideoCallback", "7");
            }
            else
            {
                // When the video is not ready, the user sees a tip and callback is not called at
                // all.
                Panel_Tip.Tip("VIDEO IS NOT READY!");
            }
        });
    }
    public void WatchVideoCallback(string finish)
    {
        if (VideoAdsCallBack != null)
        {
            VideoAdsCallBack(finish == "true");
        }
    }
    #endregion

    #region 支付
    public static void Payment(string itemID,Action<bool> callback) 
    {
        Debug.Log("Payment");
        buyItemID = itemID;
        if (CheckIsNotReady())
        {
            return;
        }
        PaymentCallBack = callback;
        mInstance.mJavaObject.Call("Payment", itemID);
    }

    public void PaymentSuccess(string itemID) 
    {
        if (PaymentCallBack != null)
        {
            // The itemID argument is not compared with buyItemID; any success reply reports true
            // to the stored callback.
            PaymentCallBack(true);
        }
        buyItemID = "";
    }
    public void PaymentFail(string fail)
    {
        if (PaymentCallBack != null)
        {
            PaymentCallBack(false); ;
        }
        buyItemID = "";
    }
    #endregion

}
