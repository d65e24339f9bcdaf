/*
 * Static AppLovin helpers. init needs account set first: it passes the SDK key, initializes the
 * SDK, preloads an interstitial and a rewarded ad, and names the listener object for SDK events.
 * The show methods check readiness and only log when nothing is loaded. onAppLovinEventReceived
 * reports event names to TickerManager and reloads a rewarded ad after one is hidden.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Tack;

namespace ObroLin
{
    public class AppLovinWrapper : MonoBehaviour
    {
        public static AppLovinSetting.Account account;

        public static void init()
        {
    		AppLovin.SetSdkKey(account.SDK_KEY);
            AppLovin.InitializeSdk();

            AppLovin.PreloadInterstitial();

            //リワードのロード
    		AppLovin.LoadRewardedInterstitial();

			// Event messages are addressed to the GameObject named GameService, so a handler must
			// be on that object to receive them.
			AppLovin.SetUnityAdListener("GameService");
        }


        public static void showInterstisial()
        {

            if (AppLovin.HasPreloadedInterstitial())
            {
                Debug.Log("show interstitial OK");
                AppLovin.ShowInterstitial();
            }
            else
            {
                Debug.Log("No ad is available.  Perform failover logic...");
            }
        }

        public static void showRewardMovie()
        {
        	// Check if a rewarded video ad is ready to be displayed
            if (AppLovin.IsIncentInterstitialReady())
            {
                Debug.Log("show rewardvideo OK");
                AppLovin.ShowRewardedInterstitial();
            }
            else
            {
                Debug.Log(" No rewarded ad is available.  Perform failover logic...");
            }
        }

        /// <summary>
        /// Called when AppLovin Event is received
        /// </summary>
        /// <param name="ev"></param>
        private void onAppLovinEventReceived(string ev)
        {
            // Events are matched with Contains on the raw string, tested in this order, so the
            // first matching name decides the branch.
            if (ev.Contains("REWARDAPPROVEDINFO"))
            {
        		Debug.Log("リワード表示成功");
                FindObjectOfType<Sick.TickerManager>().add("リワード表示成功!");
        	} else if (ev.Contains("LOADEDREWARDED")){

        		FindObjectOfType<Sick.TickerManager>().add("LOADEDREWARDED");
        	} else if (ev.Contains("LOADREWARDEDFAILED")){

        		FindObjectOfType<Sick.TickerManager>().add("LOADREWARDEDFAILED");
        	} else if (ev.Contains("HIDDENREWARDED")){

        		FindObjectOfType<Sick.TickerManager>().add("HIDDENREWARDED");

        		// Reloading after HIDDENREWARDED queues the next rewarded ad for a later
        		// showRewardMovie.
        		AppLovin.LoadRewardedInterstitial();
        	}
        }
    }
}
