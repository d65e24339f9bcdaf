/*
 * Holds the iOS and Android AppLovin SDK keys set in the Inspector; getAccount returns the key for
 * the current platform, or null on any other platform.
 */
using UnityEngine;

namespace ObroLin
{
    public class AppLovinSetting : MonoBehaviour
    {
        public AppLovinSetting.Account IOS_ACCOUNT;
        public AppLovinSetting.Account AN_ACCOUNT;

        public AppLovinSetting.Account getAccount()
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
        public class Account
        {
            public string SDK_KEY;
        }
    }
}
