/*
 * Holds the BGM and sound-effect mute flags, loading them from saved preferences in Start and
 * after each setter. Every load pushes both flags to AudioControlService and posts
 * "onChangeSettingModel".
 */
using UnityEngine;
using UnityEngine.UI;
using Tack;

public class SettingModel : MonoBehaviour {

	public class Setting{
		public bool is_mute_bgm;

		public bool is_mute_se;
	}

	public Setting setting;

	// WakeAwakeとStartの使い分けがよく分からない
	void Awake(){
		// Created here so the object exists before Start loads values into it.
		setting = new SettingModel.Setting ();
	}

	void Start () {
		_load ();
	}

	public void setIsMuteBgm(bool is_mute) {
		Debug.Log ("setIsMuteBgm:" + is_mute);
		SaveWrapper.setBool(KeyDefine.SETTING_MUTE_BGM, is_mute);
		_load ();
	}
	public void setIsMuteSe(bool is_mute) {
		SaveWrapper.setBool(KeyDefine.SETTING_MUTE_SE, is_mute);
		_load ();
	}
	void _load(){
		// Keys that were never saved read as false, so both channels start unmuted.
		setting.is_mute_bgm = SaveWrapper.getBool (KeyDefine.SETTING_MUTE_BGM);
		setting.is_mute_se = SaveWrapper.getBool (KeyDefine.SETTING_MUTE_SE);

		Debug.Log ("_load:" + setting.is_mute_bgm);
		Tack.SingletonMonoBehaviour<AudioControlService>.Instance.setIsMuteBgm(setting.is_mute_bgm);
		Tack.SingletonMonoBehaviour<AudioControlService>.Instance.setIsMuteSe(setting.is_mute_se);
		NotificationCenter.DefaultCenter.PostNotification (this,"onChangeSettingModel");
	}
}
