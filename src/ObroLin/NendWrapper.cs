using UnityEngine;

namespace ObroLin
{
    public class NendWrapper : MonoBehaviour
    {
        public static string API_KEY;

        public static string SPOT_ID;

        /// <summary>
        /// Set as soon as a load is requested, not when it finishes, so Show can be called before
        /// the ad has loaded.
        /// </summary>
        static bool is_ready = false;

        public static void initInterstitial()
        {
            string apiKey = API_KEY;
            string spotId = SPOT_ID;
            NendUnityPlugin.AD.NendAdInterstitial.Instance.Load(apiKey, spotId);
            is_ready = true;
        }

        public static void showInterstitial()
        {
            if(is_ready)
                NendUnityPlugin.AD.NendAdInterstitial.Instance.Show();
        }

        public static void hide()
        {
        }
    }
}
