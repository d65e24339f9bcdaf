using UnityEngine;

namespace ObroLin
{
    /// <summary>
    /// Holds the nend banner prefab and the interstitial keys. iOS builds get the iOS account;
    /// every other platform gets the Android one.
    /// </summary>
    public class NendSetting : MonoBehaviour
    {
        public GameObject BANNER_PREFAB;
        public InterstitialAccount IOS_INTERSTITIAL;
        public InterstitialAccount AN_INTERSTITIAL;

        public GameObject getBannerPrefab()
        {
            return BANNER_PREFAB;
        }

        public InterstitialAccount getInterstitialAccount()
        {
            if (GameUtil.isIOS())
            {
                return IOS_INTERSTITIAL;
            }
            return AN_INTERSTITIAL;
        }

        [System.Serializable]
        public class InterstitialAccount
        {
            public string API_KEY;
            public string SPOT_ID;
        }

    }
}
