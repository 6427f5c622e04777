// Stand-in for the AnyThink ad SDK (no ad network here): ads load and play at once.
using System.Collections.Generic;
using AnyThinkAds.Api;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATDownloadAdListener { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public static class ATSDKAPI
    {
        internal static bool ready;
        public static void initSDK(string appId, string appKey) => ready = true;

        public static void Reset()
        {
            ready = false;
            ATRewardedVideo.Instance.loaded.Clear();
            ATRewardedVideo.Instance.setListener(null);
        }
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();
        internal readonly HashSet<string> loaded = new HashSet<string>();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener listener) => this.listener = listener;

        public void loadVideoAd(string placementId, Dictionary<string, string> localInfo)
        {
            if (!ATSDKAPI.ready)
            {
                listener?.onRewardedVideoAdLoadFail(placementId, "2001", "SDK not initialised");
                return;
            }
            loaded.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }

        /// <summary>
        /// Here the whole play runs inside this call: start, end, reward and close with isReward
        /// true, in that order. The real SDK reports these later, as the video plays.
        /// </summary>
        public void showAd(string placementId)
        {
            if (!loaded.Remove(placementId))
            {
                listener?.onRewardedVideoAdPlayFail(placementId, "2002", "No ad loaded for this placement");
                return;
            }
            var info = new ATCallbackInfo();
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            listener?.onRewardedVideoAdPlayEnd(placementId, info);
            listener?.onReward(placementId, info);
            listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}

namespace AnyThinkAds.Common
{
    public interface IATDownloadClient
    {
        void setListener(ATDownloadAdListener listener);
    }
}
