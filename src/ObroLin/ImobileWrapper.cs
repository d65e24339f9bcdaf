/*
 * Static i-mobile bridge holding one account per format, assigned before the matching init. Each
 * init registers the partner, media and spot IDs with the SDK and starts that spot; each show
 * displays by spot ID. Every method does nothing while its account is null, so a show made before
 * the account is set is skipped without error. Banners are registered as inline ads, while
 * interstitial, fullscreen and popup are all registered as full-screen spots.
 */
using UnityEngine;

namespace ObroLin
{
    public class ImobileWrapper : MonoBehaviour
    {
        public static ImobileSetting.BannerAccount bannerAccount;
        public static ImobileSetting.InterstitialAccount interstitialAccount;
        public static ImobileSetting.FullscreenInterstitialAccount fullscreenAccount;
        public static ImobileSetting.PopupAccount popupAccount;

        public static void setTestMode()
        {
            IMobileSdkAdsUnityPlugin.setTestMode(true);
        }

        public static void initBanner()
        {
            if (bannerAccount != null)
            {
                string partnerId = bannerAccount.PARTNER_ID;
                string mediaId = bannerAccount.MEDIA_ID;
                string spotId = bannerAccount.SPOT_ID;
                //インライン広告を表示
                IMobileSdkAdsUnityPlugin.registerInline(partnerId,mediaId,spotId);
                // start takes only the spot ID, so the spot has to be registered first.
                IMobileSdkAdsUnityPlugin.start(spotId);
            }
        }
        public static void initInterstitial()
        {
            if (interstitialAccount!= null)
            {
                string partnerId = interstitialAccount.PARTNER_ID;
                string mediaId = interstitialAccount.MEDIA_ID;
                string spotId = interstitialAccount.SPOT_ID;
                //dis面広告を登録
                IMobileSdkAdsUnityPlugin.registerFullScreen(partnerId,mediaId,spotId);
                // Interstitial, fullscreen and popup use this same register-then-start sequence;
                // only the account slot differs.
                IMobileSdkAdsUnityPlugin.start(spotId);
            }
        }
        public static void initFullscreen()
        {
            if (fullscreenAccount!= null)
            {
                string partnerId = fullscreenAccount.PARTNER_ID;
                string mediaId = fullscreenAccount.MEDIA_ID;
                string spotId = fullscreenAccount.SPOT_ID;
                //dis面広告を登録
                IMobileSdkAdsUnityPlugin.registerFullScreen(partnerId,mediaId,spotId);
                IMobileSdkAdsUnityPlugin.start(spotId);
            }
        }
        public static void initPopup()
        {
            if (popupAccount!= null)
            {
                string partnerId = popupAccount.PARTNER_ID;
                string mediaId = popupAccount.MEDIA_ID;
                string spotId = popupAccount.SPOT_ID;
                //dis面広告を登録
                IMobileSdkAdsUnityPlugin.registerFullScreen(partnerId,mediaId,spotId);
                IMobileSdkAdsUnityPlugin.start(spotId);
            }
        }

        public static void showBanner()
        {
            if (bannerAccount!= null)
            {
                string spotId = bannerAccount.SPOT_ID;
                // Inline banners are shown with an explicit type and alignment: centered
                // horizontally, at the top.
                IMobileSdkAdsUnityPlugin.show(spotId, IMobileSdkAdsUnityPlugin.AdType.INLINE,IMobileSdkAdsUnityPlugin.AdAlignPosition.CENTER,IMobileSdkAdsUnityPlugin.AdValignPosition.TOP,true);
            }
        }
        public static void showInterstitial()
        {
            if (interstitialAccount!= null)
            {
                string spotId = interstitialAccount.SPOT_ID;
                // Full-screen spots are shown by spot ID alone, with the SDK's default placement.
                IMobileSdkAdsUnityPlugin.show(spotId);
            }
        }
        public static void showFullscreen()
        {
            if (fullscreenAccount!= null)
            {
                string spotId = fullscreenAccount.SPOT_ID;
                IMobileSdkAdsUnityPlugin.show(spotId);
            }
        }
        public static void showPopup()
        {
            if (popupAccount!= null)
            {
                string spotId = popupAccount.SPOT_ID;
                IMobileSdkAdsUnityPlugin.show(spotId);
            }
        }
    }
}
