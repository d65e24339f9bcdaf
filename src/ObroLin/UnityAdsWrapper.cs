/*
 * Static Unity Ads bridge. init initializes with UNITY_ADS_ID only on supported platforms. canPlay
 * is true only when the platform is supported and an ad is ready, and play shows an ad and turns
 * its result into a bool.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace ObroLin
{
    public class UnityAdsWrapper : MonoBehaviour
    {
        public static string UNITY_ADS_ID;


        public static void init()
        {
            if(!Advertisement.isSupported)
            {
                return;
            }
            Advertisement.Initialize(UNITY_ADS_ID);
        }

        public static bool canPlay(){

            if (Advertisement.isSupported)
            {
                if (Advertisement.IsReady())
                {
                    return true;
                }
            }

            return false;

        }


        public static void play(Action<bool> callback)
        {

            var options = new ShowOptions
            {
                resultCallback = res => {
                	// Only Finished reports true; both Skipped and Failed report false.
                	if (res == ShowResult.Finished)
                	{
                		callback(true);
                	}else
                	{
                		callback(false);
                	}
                }
            };

            // A null placement ID makes Unity Ads show its default placement.
            Advertisement.Show(null, options);
        }
    }
}
