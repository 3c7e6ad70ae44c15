/*
 * Wraps one rewarded video, one bottom banner and one interstitial behind static methods. Each ad
 * object is created lazily and kept in a static field for the life of the app. initAD must run
 * before vADLoad, vADLoadOk or playAd, because those use videoAd directly. playAd stores a
 * callback; the video's completion event sets isPlayOver, and its close event passes that flag to
 * the callback, clears both and loads the next video. The interstitial is shown at once when
 * ready, otherwise from its receive handler after a fresh load.
 */
using UnityEngine;
using System;
using Shell;



public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Set only by the video's completion event and read on close. playAd and the close handler
	/// both reset it to false, so one play's result cannot carry into the next.
	/// </summary>
	private static bool isPlayOver;
	/// <summary>
	/// Callback for the play in progress. A later playAd replaces it, so only the latest caller is
	/// told about the close.
	/// </summary>
	private static Action<bool> backHand;
	/// <summary>
	/// 横幅
	/// </summary>
	public const int SID_BANNER = 167606;
	/// <summary>
	/// 插屏
	/// </summary>
	public const int SID_INTERSTITIAL = 167608;
	/// <summary>
	/// 视频
	/// </summary>
	public const int SID_VIDEO = 167609;
	/// <summary>
	/// 推送通知
	/// </summary>
	public const int SID_NOTIFY = 167610;
	/// <summary>
	/// Each ad object is created once by initAD, initBanner or initInterAD. destroyInterAD is the
	/// only place that replaces an existing one.
	/// </summary>
	private static VideoAd videoAd;
	private static BannerAd banner;
	private static InterstitialAd interstitial;

	/// <summary>
	/// 初始化广告
	/// </summary>
	public static void initAD()
	{
        // The guard keeps repeated initAD calls from making a second video object and wiring its
        // handlers twice.
        if (videoAd == null)
        {
            videoAd = new VideoAd(SID_VIDEO);
            Debug.Log("videoAd videoAd11:" + videoAd);
			videoAd.VideoAdError = VADError;
			videoAd.VideoAdPlayable = VADPlayable;
            videoAd.VideoAdStart = () => {
                Debug.Log("videoAd VideoAdStart");
            };
            // The callback gets true only if VideoCompleted fired during this play; closing early
            // yields false. It is called once and then cleared.
            videoAd.VideoAdClose = () => {
                if (backHand != null)
                {
                    backHand(isPlayOver);
                    isPlayOver = false;
                    backHand = null;
                }
                // Starts loading the next video straight away, so vADLoadOk can become true again
                // before the next playAd.
                vADLoad();
            };
            videoAd.VideoAdClick = () => {
                Debug.Log("videoAd VideoAdClick");
            };
            videoAd.VideoCompleted = () => {
                isPlayOver = true;
            };
        }
	}

	private static void VADPlayable()
    {
        Debug.Log("videoAd VideoAdPlayable");
    }
    private static void VADError(int errorCode)
    {
        Debug.Log("videoAd errorCode : " + errorCode);
    }


    public static void vADLoad()
    {
        Debug.Log("videoAd  vADLoad22:" + videoAd);
        videoAd.LoadAd();
	}

	public static bool vADLoadOk()
	{
		return videoAd.isAdPlayable;
	}

	/// <summary>
	/// 播放一个视频
	/// </summary>
	/// <param name="_backFun">回调方法 true播放完毕，false播放中退出</param>
	public static void playAd(Action<bool> _backFun = null)
	{
		// Reset before PlayAdVideo so the flag reflects only this play.
		backHand = _backFun;
		isPlayOver = false;
        Debug.Log("videoAd playAD: " + vADLoadOk());
		videoAd.PlayAdVideo();
	}

	/// <summary>
	/// 初始化横幅广告
	/// </summary>
	public static void initBanner()
	{
		// The banner is created and wired once, but LoadAd runs on every call. Each successful
		// load shows the banner.
		if (banner == null) {
			banner = new BannerAd(SID_BANNER, AdPosition.Bottom);
			banner.BannerAdLoaded = () => {
                Debug.Log("BannerAdLoaded");
                banner.Show();
			};
			banner.BannerAdError = (errorMessage) => {
                Debug.Log("BannerAdError : " + errorMessage);
            };
			banner.BannerAdClicked = () => {
                Debug.Log("BannerAdClicked");
            };
		}
		Debug.Log("BannerAd:" + banner);
		banner.LoadAd();
	}


	/// <summary>
	/// 插屏开始加载广告
	/// </summary>
	public static void initInterAD()
	{
		if (interstitial == null) {
			interstitial = new InterstitialAd (SID_INTERSTITIAL);
		}
		interstitial.LoadAd();
	}

	public static void showInterAD()
	{
        Debug.Log("showInterAD ");
        if (interstitial.IsReadyToShow())
		{
            Debug.Log("showInterAD ShowAd");
            interstitial.ShowAd();
        }
		else
		{
			// When the ad is not ready, the receive handler is set to show it, then a load is
			// started. destroyInterAD clears this handler.
			interstitial.InterstitialAdReceive = ()=>{
				interstitial.ShowAd();
			};
			interstitial.LoadAd();
		}
	}

	public static void destroyInterAD()
	{
		if (interstitial == null)
			return;
		interstitial.InterstitialAdReceive = null;
        Debug.Log("showInterAD destroyInterAD");
        // A disposed instance is released, so a fresh one is made and loaded for the next
        // showInterAD.
        interstitial.Dispose();
		interstitial = null;
		initInterAD();
	}

	/// <summary>
	/// 显示五星好评提示框
	/// </summary>
	public static void showRaterAD()
	{
        Debug.Log("showRaterAD");
        Shell.AppRater.ShowRatingDialog();
	}

	/// <summary>
	/// 设置五星好评显示为第一次
	/// </summary>
	public static void setFirstShowTime()
	{
		Shell.AppRater.SetFirstShowTime (0);
	}
}
