/*
 * Static maio bridge. init subscribes a finish handler and starts the SDK with the media ID.
 * canPlay asks whether the spot can show, and play stores the callback and shows the spot. account
 * must be set before any of these are called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace ObroLin
{
    public class MaioWrapper : MonoBehaviour
    {
        public static MaioSetting.MovieAccount account;
        /// <summary>
        /// Written by play and read by the finish handler; it is never cleared, so each later
        /// finish reports to the last stored callback.
        /// </summary>
        static Action<bool> _c;

        public static void setTestMode()
        {
            Maio.SetAdTestMode(true);
        }


        public static void init()
        {
            
            //イベント処理

            Maio.OnFinishedAd += delegate(string zoneId, int playtime, bool skipped, string rewardParam)
            {
                // A skipped ad reports false. Only the most recent callback stored by play is
                // called.
                if (_c != null) { _c(!skipped); }
            };

            string mediaId = account.MEDIA_ID;
            string spotId = account.SPOT_ID;
            // Only the media ID starts the SDK; the spot ID is used later by canPlay and play.
            Maio.Start(mediaId);
        }

        public static bool canPlay()
        {
            string spotId = account.SPOT_ID;
            if (Maio.CanShow(spotId))
            {
                return true;
            }

            return false;
        }

        public static void play(Action<bool> callback)
        {
            _c = callback;
            string spotId = account.SPOT_ID;
            //spotId：動画広告のゾーンID
            Maio.Show(spotId);
        }
    }
}
