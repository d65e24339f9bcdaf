using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// ADService assigns the banner and interstitial location IDs through this class before calling
/// initBanner and initInterstitial.
/// </summary>
public class ADGWrapper : MonoBehaviour
{
    public static string IOSLocationID;
    public static string AndroidLocationID;
    public static string IOSInterLocationID;
    public static string AndroidInterLocationID;

    Text ui;

    void Awake()
    {
        // Throws if the scene has no object named "Canvas" or it has no Text child.
        Transform tr = GameObject.Find("Canvas").transform;
        ui = tr.GetComponentInChildren<Text>();
        initBanner();
        initInterstitial();
    }

    // Use this for initialization
    IEnumerator Start()
    {
        yield return new WaitForSeconds(5.0f);
        showInterstitial();
    }


    public static void initBanner()
    {
        ADGUnitySDK.IOSLocationID = IOSLocationID;
        ADGUnitySDK.AndroidLocationID = AndroidLocationID;
        ADGUnitySDK.AdType = "SP";
        ADGUnitySDK.X = 0.0f;
        ADGUnitySDK.Y = 0.0f;
        /**
		 				  文字列  説明
		 				  LEFT     一番左
						  CENTER   中央
						  RIGHT    一番右
		**/
        ADGUnitySDK.Horizontal = "CENTER";

        /**
		 				  文字列  説明
		 				  TOP     一番上
						  CENTER  中央
						  BOTTOM  一番下
		**/
        ADGUnitySDK.Vertical = "BOTTOM";
        // The array is passed straight to the SDK, which sets the banner margins.
        ADGUnitySDK.Margin = new int[] { 0, 10, 0, 0 };
        // SDK callbacks are sent to the object with this name, so the GameObject must be named
        // "ADGWrapper" to receive ADGReceiveAd and ADGFailedToReceiveAd.
        ADGUnitySDK.MessageObjName = "ADGWrapper";
        ADGUnitySDK.initADG();
    }


    public static void initInterstitial()
    {
        ADGUnitySDK.IOSInterLocationID = IOSInterLocationID;
        ADGUnitySDK.AndroidInterLocationID = AndroidInterLocationID;
        ADGUnitySDK.BackgroundType = 3;
        /**
		 0 常時表示有効にれる
		 1-9 1秒〜静止まで表示され、タッチで閉じられる
		 10 表示されない
		**/
        ADGUnitySDK.CloseButtonType = 3;

        /**
		 広告表示の確率
		 SpanがIsPersentageがfalseの場合は、5秒に5回広告を表示、5秒に30回広告を表示になる。
		 Persentageがtrueの場合は、Span値が指定に％を指定する。
		**/
        ADGUnitySDK.Span = 100;
        // With IsPercentage set to true, a Span of 100 means every show request can display an ad.
        ADGUnitySDK.IsPercentage = true;
        ADGUnitySDK.IsPreventAccidentClick = false;
        ADGUnitySDK.MessageObjName = "ADGWrapper";

        ADGUnitySDK.initInterADG();

        //バナーとは違って広告の読み込み処理を書かないといけない
        ADGUnitySDK.loadInterADG();

    }

    public static void showInterstitial()
    {
        ADGUnitySDK.showInterADG();
    }

    public static void hide()
    {
        ADGUnitySDK.hideADG();
    }


    /**
	 * ADG広告の受け取りに成功した時に返すメソッド
	 * @param msg Success
	 */
    void ADGReceiveAd(string msg)
    {
        ui.text = "Success:" + msg;
    }

    /**
	 * ADG広告の受け取りに失敗した時に返すメソッド
	 * @param msg Failed
	 */
    void ADGFailedToReceiveAd(string msg)
    {
        ui.text = "Failed:" + msg;
    }


}
