// Stand-in for the AnyThink ad SDK: initSDK answers initSuccess; loadVideoAd readies a
// placement; showAd on a ready placement plays at once (start, reward, end, closed), on one not
// ready it fails. No ads are fetched or shown.
using System.Collections.Generic;

namespace AnyThinkAds.Api
{
    public class ATCallbackInfo { }

    public interface ATSDKInitListener
    {
        void initSuccess();
        void initFail(string message);
    }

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
        public static void initSDK(string appId, string appKey) { }
        public static void initSDK(string appId, string appKey, ATSDKInitListener listener) => listener?.initSuccess();
    }

    public class ATRewardedVideo
    {
        public static ATRewardedVideo Instance { get; } = new ATRewardedVideo();
        HashSet<string> ready = new HashSet<string>();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener l) => listener = l;
        /// <summary>
        /// Marks the placement ready at once and calls neither onRewardedVideoAdLoaded nor
        /// onRewardedVideoAdLoadFail. The AnyThink SDK instead fetches an ad over the network and
        /// reports one of those callbacks later.
        /// </summary>
        public void loadVideoAd(string placementId, Dictionary<string, string> extra) => ready.Add(placementId);
        public bool hasAdReady(string placementId) => ready.Contains(placementId);

        public void showAd(string placementId)
        {
            ATCallbackInfo info = new ATCallbackInfo();
            if (!ready.Remove(placementId))
            {
                listener?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad ready");
                return;
            }
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            listener?.onReward(placementId, info);
            listener?.onRewardedVideoAdPlayEnd(placementId, info);
            listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
        }

        // A test starts from no ready placement.
        public void Clear() => ready.Clear();
    }
}
