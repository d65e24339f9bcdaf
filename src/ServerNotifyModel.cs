/*
 * Fetches a notice from a server URL and, when it has a message in the device language, posts it
 * as a Response under "response" with "onServerNotifyModel". A null download result posts nothing.
 */
using UnityEngine;
using System.Collections;
using Tack;
using SimpleJSON;

public class ServerNotifyModel : Tack.SingletonMonoBehaviour<ServerNotifyModel> {

	public class Request{
		public string app_id;
		public string api_url;
	}
	public class Response{
		public string id;
		public string title;
		public string message;
		public string url;
		public int show_count;
	}

	public ServerNotifyModel(){}

	public void request(Request req){

		var url = _makeUrl (req);

		NetworkService.Instance.downloadJson(url, (JSONNode json) => {
			if(json != null){
				_setData(json);
			}
		});
	}
	void _setData(JSONNode json){

		bool is_japan = false;
		// Japanese devices read the "ja" block; every other language falls back to "en".
		if (Application.systemLanguage == SystemLanguage.Japanese) {
			is_japan = true;
		}

		Response res = new Response ();
		res.id = json ["id"].Value;
		res.url = json ["url"].Value;
		res.show_count = json ["show_count"].AsInt;

		var lang = json ["en"];
		if (is_japan) {
			lang = json ["ja"];
		}

		res.title = lang ["title"].Value;
		res.message = lang ["message"].Value;

		// A notice with no message in the chosen language is dropped, even if its title or url is
		// set.
		if (string.IsNullOrEmpty (res.message)) {
			return;
		}

		var hashtable = new System.Collections.Hashtable ();
		hashtable.Add ("response", res);

		NotificationCenter.DefaultCenter.PostNotification (this,"onServerNotifyModel",hashtable);
	}

	string _makeUrl(Request req){

		string url = req.api_url;
		// The app id is appended as the only query parameter: api_url "api/notice" and app_id
		// "abc" give "api/notice?app_id=abc".
		url = url + "?app_id=" + req.app_id;

		return url;
	}
}
