// Stand-in for the Shell ad SDK: no ad is fetched or shown; each call is written to the log.
// Videos always play to their end, unless a test sets VideoAd.closeNextEarly.
using System;
using UnityEngine;

namespace Shell
{
    public enum AdPosition { Bottom }

    public class VideoAd
    {
        public static bool closeNextEarly;
        public Action<int> VideoAdError;
        public Action VideoAdPlayable;
        public Action VideoAdStart;
        public Action VideoAdClose;
        public Action VideoAdClick;
        public Action VideoCompleted;
        public bool isAdPlayable;

        public VideoAd(int sid)
        {
        }

        public void LoadAd()
        {
            isAdPlayable = true;
            VideoAdPlayable?.Invoke();
        }

        public void PlayAdVideo()
        {
            if (!isAdPlayable)
            {
                VideoAdError?.Invoke(-1);
                return;
            }
            isAdPlayable = false;
            Debug.Log("ad: video plays");
            VideoAdStart?.Invoke();
            if (closeNextEarly)
            {
                closeNextEarly = false;
            }
            else
            {
                VideoCompleted?.Invoke();
            }
            Debug.Log("ad: video closed");
            VideoAdClose?.Invoke();
        }
    }

    public class BannerAd
    {
        public Action BannerAdLoaded;
        public Action<string> BannerAdError;
        public Action BannerAdClicked;

        public BannerAd(int sid, AdPosition position)
        {
        }

        public void LoadAd()
        {
            BannerAdLoaded?.Invoke();
        }

        public void Show()
        {
            Debug.Log("ad: banner shown");
        }
    }

    public class InterstitialAd
    {
        public Action InterstitialAdReceive;
        private bool ready;
        private bool disposed;

        public InterstitialAd(int sid)
        {
        }

        // A disposed interstitial is released and loads nothing.
        public void LoadAd()
        {
            if (disposed)
            {
                return;
            }
            ready = true;
            InterstitialAdReceive?.Invoke();
        }

        public bool IsReadyToShow()
        {
            return ready;
        }

        public void ShowAd()
        {
            ready = false;
            Debug.Log("ad: interstitial shown");
        }

        public void Dispose()
        {
            ready = false;
            disposed = true;
            Debug.Log("ad: interstitial disposed");
        }
    }

    public static class AppRater
    {
        public static void ShowRatingDialog()
        {
            Debug.Log("ad: rating dialog");
        }

        public static void SetFirstShowTime(int time)
        {
        }
    }
}
