/*
 * Wraps PlayerPrefs with typed getters and setters, get-with-default helpers that write the
 * default on first read, arithmetic helpers, and Base64-encoded XML storage for generic lists. The
 * plain setters call PlayerPrefs.Save right after each write. Booleans are stored as the integers
 * 1 and 0.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SaveWrapper
{
	/**
	 * キーの存在をチェック
	 */
	public static bool hasKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	/**
	 * bool値で取得
	 */
	public static bool getBool(string key) 
	{
		// Only a stored 1 reads as true; a missing key reads as 0 and so as false.
		return ( PlayerPrefs.GetInt(key) == 1) ? true : false;
	}

	/**
	 * int値で取得
	 */
	public static int getInt(string key) 
	{
		return PlayerPrefs.GetInt(key);
	}

	/**
	 * float値で取得
	 */
	public static float getFloat(string key) 
	{
		return PlayerPrefs.GetFloat(key);
	}

	/**
	 * string値で取得
	 */
	public static string getString(string key) 
	{
		return PlayerPrefs.GetString(key);
	}

	/**
	 * bool値で取得(初期値指定)
	 */
	public static bool getBool(string key,bool val) 
	{
		SaveWrapper.setDefaultBool(key,val);
		return SaveWrapper.getBool(key);
	}
	
	/**
	 * int値で取得(初期値指定)
	 */
	public static int getInt(string key, int val) 
	{
		// The default is persisted, not just returned: getInt("k", 10) on an empty store writes
		// 10, and later reads of "k" without a default also see 10.
		SaveWrapper.setDefaultInt(key,val);
		return SaveWrapper.getInt(key);
	}

	/**
	 * float値で取得(初期値指定)
	 */
	public static float getFloat(string key, float val) 
	{
		SaveWrapper.setDefaultFloat(key,val);
		return SaveWrapper.getFloat(key);
	}
	
	/**
	 * string値で取得(初期値指定)
	 */
	public static string getString(string key, string val) 
	{
		SaveWrapper.setDefaultString(key,val);
		return SaveWrapper.getString(key);
	}

	/**
	 * bool値で保存
	 */
	public static void setBool(string key,bool flag) 
	{
		int val = flag ? 1 : 0;
		PlayerPrefs.SetInt(key, val);
		PlayerPrefs.Save();
	}
	
	/**
	 * int値で保存
	 */
	public static void setInt(string key, int value) 
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
	
	/**
	 * float値で保存
	 */
	public static void setFloat(string key, float value) 
	{
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}

	/**
	 * string値で保存
	 */
	public static void setString(string key, string value) 
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	/**
	 * 初期値を指定してbool値で保存
	 */
	public static void setDefaultBool(string key,bool val = false) 
	{
		// An existing key is never overwritten, whatever value it holds.
		if(!hasKey(key)){
			setBool(key,val);
		}
	}
	
	/**
	 * 初期値を指定してint値で保存
	 */
	public static void setDefaultInt(string key, int val = 0) 
	{
		if(!hasKey(key)){
			setInt(key,val);
		}
	}
	
	/**
	 * 初期値を指定してfloat値で保存
	 */
	public static void setDefaultFloat(string key, float val = 0.0f) 
	{
		if(!hasKey(key)){
			setFloat(key,val);
		}
	}
	
	/**
	 * 初期値を指定してstring値で保存
	 */
	public static void setDefaultString(string key, string val = "") 
	{
		if(!hasKey(key)){
			setString(key,val);
		}
	}
	
	/**
	 * int値のインクリメント
	 */
	public static void incrementInt(string key)
	{
		// A missing key starts from 0, so the first increment stores 1.
		setInt(key,PlayerPrefs.GetInt(key) + 1);
	}
	
	/**
	 * int値のデクリメント
	 */
	public static void decrementInt(string key)
	{
		setInt(key,PlayerPrefs.GetInt(key) - 1);
	}
	
	/**
	 * int値の加算
	 */
	public static void attachInt(string key, int value)
	{
		// Works like incrementInt with an arbitrary step; a negative value subtracts.
		setInt(key,PlayerPrefs.GetInt(key) + value);
	}
	
	/**
	 * float値の加算
	 */
	public static void attachFloat(string key, float value)
	{
		setFloat(key,PlayerPrefs.GetFloat(key) + value);
	}

	/**
	 * key値の削除
	 */
	public static void deleteKey(string key)
	{
		// Logged as an error so that deletions stand out in the console.
		Debug.LogError("!!! Delete Key !!!");
		PlayerPrefs.DeleteKey(key);
	}

	/**
	 * 全ての登録データを削除
	 */
	public static void deleteAll()
	{
		Debug.LogError("!!! Delete All !!!");
		PlayerPrefs.DeleteAll();
	}

	/**
	 * Listのゲッター
	 */
	public static List<T> getList<T>(string key) {

		var m_List = new List<T> ();

		// A missing key, bad Base64 or XML that fails to deserialize all yield an empty list
		// rather than an exception.
		if (PlayerPrefs.HasKey (key)) {
			var o_Seriallize = PlayerPrefs.GetString (key);
			try {
				m_List = deserialize<List<T>> (o_Seriallize);
			} catch (Exception) {
				m_List = new List<T> ();
			}
		}

		return m_List;
	}
	/**
	 * Listのセッター
	 */
	public static void setList<T>(string key, List<T> list) {

		// Stores the list as Base64 text of its XML form, the format getList reads back.
		string m_Seriallize = serialize(list);
		PlayerPrefs.SetString (key, m_Seriallize);
	}
	/**
	 *　Listのシリアライズ
	 */
	static string serialize<T>(T o) {

		XmlSerializer m_X = new XmlSerializer(typeof(T));
		using (MemoryStream m_M = new MemoryStream ()) {
			m_X.Serialize(m_M, o);
			// Base64 turns the XML bytes into a string that PlayerPrefs can hold.
			return System.Convert.ToBase64String (m_M.ToArray ());
		}
	}
	/**
	 *　Listのデシリアライズ
	 */
	static T deserialize<T> (string s) {

		XmlSerializer m_X = new XmlSerializer(typeof(T));
		byte[] m_Bytes = System.Convert.FromBase64String (s);
		XmlReaderSettings m_Settings = new XmlReaderSettings ();
		// The reader rejects documents containing a DTD and, with no resolver, loads no external
		// resources.
		m_Settings.DtdProcessing = DtdProcessing.Prohibit;
		m_Settings.XmlResolver = null;
		using (MemoryStream m_M = new MemoryStream (m_Bytes))
		using (XmlReader m_R = XmlReader.Create (m_M, m_Settings)) {
			return (T)m_X.Deserialize(m_R);
		}
	}
}
