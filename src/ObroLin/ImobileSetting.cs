/*
 * Inspector data for i-mobile, with one iOS and one Android account per ad format (banner,
 * interstitial, popup, fullscreen); each account is a partner, media and spot ID. Each getter
 * returns the iOS account when GameUtil.isIOS() is true and the Android account on every other
 * platform. So, unlike the maio and AppLovin settings, these getters never return null by
 * platform.
 */
using UnityEngine;
/*
 * i-mobileの媒体情報を入力してください。
 */
namespace ObroLin
{
    public class ImobileSetting : MonoBehaviour
    {
        public BannerAccount IOS_BANNER;
        public BannerAccount AN_BANNER;

        public InterstitialAccount IOS_INTERSTITIAL;
        public InterstitialAccount AN_INTERSTITIAL;

        public PopupAccount IOS_POPUP;
        public PopupAccount AN_POPUP;

        public FullscreenInterstitialAccount IOS_FULLSCREEN;
        public FullscreenInterstitialAccount AN_FULLSCREEN;

        public BannerAccount getBannerAccount()
        {
            if (GameUtil.isIOS())
            {
                return IOS_BANNER;
            }
            // Android is the fallback, so any platform that is not iOS also gets AN_BANNER.
            return AN_BANNER;
        }

        public FullscreenInterstitialAccount getFullscreenAccount()
        {
            if (GameUtil.isIOS())
            {
                return IOS_FULLSCREEN;
            }
            return AN_FULLSCREEN;
        }

        public InterstitialAccount getInterstitialAccount()
        {
            if (GameUtil.isIOS())
            {
                return IOS_INTERSTITIAL;
            }
            return AN_INTERSTITIAL;
        }

        public PopupAccount getPopupAccount()
        {
            if (GameUtil.isIOS())
            {
                return IOS_POPUP;
            }
            return AN_POPUP;
        }

        /// <summary>
        /// The four account classes have identical fields but are separate types, so each static
        /// slot in ImobileWrapper accepts only its own format.
        /// </summary>
        [System.Serializable]
        public class BannerAccount
        {
            public string PARTNER_ID;
            public string MEDIA_ID;
            public string SPOT_ID;
        }

        [System.Serializable]
        public class FullscreenInterstitialAccount
        {
            public string PARTNER_ID;
            public string MEDIA_ID;
            public string SPOT_ID;
        }

        [System.Serializable]
        public class InterstitialAccount
        {
            public string PARTNER_ID;
            public string MEDIA_ID;
            public string SPOT_ID;
        }

        [System.Serializable]
        public class PopupAccount
        {
            public string PARTNER_ID;
            public string MEDIA_ID;
            public string SPOT_ID;
        }

    }
}
