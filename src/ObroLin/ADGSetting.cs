using UnityEngine;

namespace ObroLin
{
    /// <summary>
    /// Holds the ADG location IDs for the banner and the interstitial, one per platform.
    /// </summary>
    public class ADGSetting : MonoBehaviour
    {
        public BannerAccount BANNER;
        public InterstitialAccount INTERSTITIAL;

        public BannerAccount getBannerAccount()
        {
            return BANNER;
        }

        public InterstitialAccount getInterstitialAccount()
        {
            return INTERSTITIAL;
        }

        [System.Serializable]
        public class BannerAccount
        {
            public string IOS_ID;
            public string AN_ID;
        }

        [System.Serializable]
        public class InterstitialAccount
        {
            public string IOS_ID;
            public string AN_ID;
        }
    }
}
