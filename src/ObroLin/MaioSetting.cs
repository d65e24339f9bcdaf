/*
 * Holds iOS and Android maio media and spot IDs from the Inspector; getMovieAccount returns the
 * current platform's account, or null when the platform is neither.
 */
using UnityEngine;

namespace ObroLin
{
    public class MaioSetting : MonoBehaviour
    {
        public MovieAccount IOS_ACCOUNT;
        public MovieAccount AN_ACCOUNT;

        public MovieAccount getMovieAccount()
        {
        	//ビルド環境に依存する
            if (GameUtil.isIOS())
            {
                return IOS_ACCOUNT;
            }
            else if (GameUtil.isAndroid())
            {
                return AN_ACCOUNT;
            }
            return null;
        }
        [System.Serializable]
        public class MovieAccount
        {
            public string MEDIA_ID;
            public string SPOT_ID;
        }
    }
}
