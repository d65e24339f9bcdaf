/*
 * Singleton that chooses an ad network for each slot (banner, interstitial, fullscreen, popup and
 * two movie slots) and forwards show calls to that network's static wrapper. Each use method
 * instantiates a randomly chosen settings prefab, reads the platform account from its setting
 * component, stores it in the wrapper and calls the wrapper's init. The show and play methods
 * switch on the stored TYPE, so the matching use call must come first. hideAds sets a flag that
 * blocks later show calls and hides the current banner; movie playback does not check the flag.
 */
using UnityEngine;
using System;
using Tack;

namespace ObroLin
{
    public class ADService : SingletonMonoBehaviour<ADService>
    {
        /// <summary>
        /// Instantiated on each NEND interstitial setup, before NendWrapper starts its load.
        /// </summary>
        public GameObject nend_intersitial_plugin;
        /// <summary>
        /// Must be non-empty, since every use method picks an index with Random.Range(0, Length),
        /// whose int max is exclusive; three prefabs give index 0 to 2.
        /// </summary>
        public GameObject[] adsetting_prefabs;

        /// <summary>
        /// Settings instances made by the use methods; banner accounts are read from bannerObject
        /// later in showBanner.
        /// </summary>
        GameObject bannerObject;
        GameObject interstitialObject;
        GameObject fullscreenObject;
        GameObject movieObject;
        GameObject popupObject;

        TYPE _bannerType;
        TYPE _interstitialType;
        TYPE _fullscreenType;
        TYPE _movieType;
        /// <summary>
        /// Second movie slot; useMovieSecondary also replaces movieObject with its own instance.
        /// </summary>
        TYPE _movieTypeSecodary;

        /// <summary>
        /// Set only by hideAds and never cleared in this class, so ads stay off for the rest of
        /// this instance's life.
        /// </summary>
        bool _hideAds;

        /// <summary>
        /// NEND banner created by showBanner, kept so hideAds can hide it.
        /// </summary>
        GameObject nendBannerObject;

        public enum TYPE
        {
            NEND,
            ADG,
            UNITY_ADS,
            MAIO,
            IMOBILE
        }


        public void useBanner(TYPE type)
        {
            _bannerType = type;
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            // No SDK call here: banner setup happens in showBanner, which reads this settings
            // object.
            bannerObject = Instantiate(prefab) as GameObject;
        }
        public void useInterstitial(TYPE type)
        {
            _interstitialType = type;
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            interstitialObject = Instantiate(prefab) as GameObject;

            switch (_interstitialType)
            {

                // The plugin object is created first, then the platform API key and spot ID are
                // copied into NendWrapper before it loads.
                case TYPE.NEND:
                    Instantiate(nend_intersitial_plugin);
                    Debug.Log("NEND");
                    NendSetting.InterstitialAccount wa_ = interstitialObject.GetComponent<NendSetting>().getInterstitialAccount();
                    NendWrapper.API_KEY = wa_.API_KEY;
                    NendWrapper.SPOT_ID = wa_.SPOT_ID;
                    NendWrapper.initInterstitial();
                    break;
                case TYPE.ADG:
                    // Platform location IDs go into ADGWrapper statics, which initInterstitial
                    // reads before it also loads the first interstitial.
                    ADGSetting.InterstitialAccount ia = interstitialObject.GetComponent<ADGSetting>().getInterstitialAccount();
                    ADGWrapper.IOSInterLocationID = ia.IOS_ID;
                    ADGWrapper.AndroidInterLocationID = ia.AN_ID;
                    ADGWrapper.initInterstitial();
                    break;

                // Other types only keep the settings object; showInterstitial then does nothing
                // for them.
                default:
                    break;
            }
        }
        public void useFullscreen(TYPE type)
        {
            _fullscreenType = type;
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            fullscreenObject = Instantiate(prefab) as GameObject;

            switch (_fullscreenType)
            {
                case TYPE.IMOBILE:
                    // The platform fullscreen account is stored in ImobileWrapper, which registers
                    // and starts that spot.
                    ImobileSetting.FullscreenInterstitialAccount aa = fullscreenObject.GetComponent<ImobileSetting>().getFullscreenAccount();
                    ImobileWrapper.fullscreenAccount = aa;
                    ImobileWrapper.initFullscreen();
                    break;

                default:
                    break;
            }
        }
        public void usePopup()
        {
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            popupObject = Instantiate(prefab) as GameObject;

            // The popup slot always uses i-mobile and takes no type; initPopup does nothing when
            // the account is null.
            ImobileSetting.PopupAccount content_data = popupObject.GetComponent<ImobileSetting>().getPopupAccount();
            ImobileWrapper.popupAccount = content_data;
            ImobileWrapper.initPopup();
        }
        public void useMovie(TYPE type)
        {
            _movieType = type;
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            movieObject= Instantiate(prefab) as GameObject;

            switch (_movieType)
            {
                case TYPE.UNITY_ADS:
                    // Unity Ads needs one platform-dependent ID; getId gives null on a platform
                    // that is neither iOS nor Android.
                    UnityAdsWrapper.UNITY_ADS_ID = movieObject.GetComponent<UnityAdsSetting>().getId();
                    UnityAdsWrapper.init();
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Same flow as useMovie, except that MAIO is also accepted for this slot.
        /// </summary>
        public void useMovieSecondary(TYPE type)
        {
            _movieTypeSecodary = type;
            GameObject prefab = adsetting_prefabs[UnityEngine.Random.Range(0, adsetting_prefabs.Length)];
            movieObject = Instantiate(prefab) as GameObject;

            switch (_movieTypeSecodary)
            {
                case TYPE.UNITY_ADS:
                    UnityAdsWrapper.UNITY_ADS_ID = movieObject.GetComponent<UnityAdsSetting>().getId();
                    UnityAdsWrapper.init();
                    break;
                case TYPE.MAIO:
                    MaioWrapper.account = movieObject.GetComponent<MaioSetting>().getMovieAccount();
                    MaioWrapper.init();
                    break;
                default:
                    break;
            }
        }

        public void showBanner()
        {
            if (_hideAds) return;

            Debug.Log("Show Banner");

            switch (_bannerType)
            {
                case TYPE.NEND:
                    // For NEND the banner is a prefab instance; each call creates a new one and
                    // keeps only the latest reference.
                    GameObject nend_object = bannerObject.GetComponent<NendSetting>().getBannerPrefab();
                    nendBannerObject = Instantiate(nend_object) as GameObject;
                    break;

                case TYPE.ADG:
                    ADGSetting.BannerAccount acc = bannerObject.GetComponent<ADGSetting>().getBannerAccount();
                    // For ADG the location IDs are applied, and initBanner both configures and
                    // starts the banner.
                    ADGWrapper.IOSLocationID = acc.IOS_ID;
                    ADGWrapper.AndroidLocationID = acc.AN_ID;
                    ADGWrapper.initBanner();
                    break;
                default:
                    break; 
            }
        }
        public void showInterstitial(int per = 100)
        {
            if (_hideAds) return;

            // The int max is exclusive, so the roll is 1 to 100 and per works as a percentage.
            // per=30 shows on rolls 1 to 30, 100 always shows and 0 or less never does.
            if (UnityEngine.Random.Range(1, 101) <= per)
            {
                Debug.Log("Show Interstitial");
                switch (_interstitialType)
                {
                    case TYPE.NEND:
                        NendWrapper.showInterstitial();
                        break;
                    case TYPE.ADG:
                        ADGWrapper.showInterstitial();
                        break;

                    default:
                        break;

                }
            }



        }
        public void showFullscreen(int per = 100)
        {
            if (_hideAds) return;

            // Same percentage roll as showInterstitial, applied to the fullscreen slot.
            if (UnityEngine.Random.Range(1, 101) <= per)
            {
                Debug.Log("Shot Fullscreen");
                switch (_fullscreenType)
                {
                    case TYPE.IMOBILE:
                        ImobileWrapper.showFullscreen();
                        break;

                    default:
                        break;

                }
            }
        }
        public void showPopup()
        {
            if (_hideAds) return;

            // Shows the i-mobile popup whenever ads are not hidden, with no percentage roll.
            ImobileWrapper.showPopup();
        }
        public void hideAds()
        {
            _hideAds = true;
            // Only the banner is hidden here; interstitial, fullscreen and popup are stopped by
            // _hideAds on later show calls.
            switch (_bannerType)
            {
            	case TYPE.ADG:
            		ADGWrapper.hide();

                    break;
                
                case TYPE.NEND:

                    // No NEND banner has been shown, so the method returns with _hideAds already
                    // set.
                    if (nendBannerObject == null)
                    {
                        return;
                    }

                    NendUnityPlugin.AD.NendAdBanner banner = nendBannerObject.GetComponent<NendUnityPlugin.AD.NendAdBanner>();
                    if (banner != null)
                    {
                        banner.Hide();
                    }
                    break;

                default:
            		break;
            }
        }

        /// <summary>
        /// Does not check _hideAds. The callback gets the network's result when an ad is played,
        /// and false when nothing is ready; for types other than UNITY_ADS and MAIO it is never
        /// called.
        /// </summary>
        public void playMovie(Action<bool> callback = null)
        {
            Debug.Log("Play Movie");
            Debug.Log(_movieType);

            switch (_movieType)
            {
                case TYPE.UNITY_ADS:
                    Debug.Log(UnityAdsWrapper.canPlay());
                    if(UnityAdsWrapper.canPlay())
                    {
                        // The callback runs later from the wrapper's result handler, not during
                        // this call.
                        UnityAdsWrapper.play(delegate(bool res){
                            if (callback != null)
                            {
                                callback(res);
                            }
                        });
                    }else if (callback != null)
                    {
                        callback(false);
                    }

                    break;

                case TYPE.MAIO:

                    if (MaioWrapper.canPlay())
                    {
                        MaioWrapper.play(delegate (bool res) {
                            if (callback != null)
                            {
                                callback(res);
                            }
                        });
                    }else if (callback != null)
                    {
                        callback(false);
                    }
                    break;
            }
        }

        void _maioFinished()
        {
            // Posts onFinishedMaio to NotificationCenter with this service as sender.
            NotificationCenter.DefaultCenter.PostNotification(this, "onFinishedMaio");
        }

        /// <summary>
        /// Same as playMovie, but switches on the secondary slot's type.
        /// </summary>
        public void playMovieSecondary(Action<bool> callback = null)
        {
            Debug.Log("Play Movie");
            Debug.Log(_movieTypeSecodary);

            switch (_movieTypeSecodary)
            {
                case TYPE.UNITY_ADS:
                    Debug.Log(UnityAdsWrapper.canPlay());
                    if (UnityAdsWrapper.canPlay())
                    {
                        UnityAdsWrapper.play(delegate (bool res) {
                            if (callback != null)
                            {
                                callback(res);
                            }
                        });
                    }
                    else if (callback != null)
                    {
                        callback(false);
                    }

                    break;

                case TYPE.MAIO:

                    if (MaioWrapper.canPlay())
                    {
                        MaioWrapper.play(delegate (bool res) {
                            if (callback != null)
                            {
                                callback(res);
                            }
                        });
                    }
                    else if (callback != null)
                    {
                        callback(false);
                    }
                    break;
            }
        }
    }
}
