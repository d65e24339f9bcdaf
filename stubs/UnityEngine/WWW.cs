// Stand-in for Unity's WWW: a real HTTP GET, done in the background.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private readonly Task<string> _task;

		public WWW(string url)
		{
			_task = _client.GetStringAsync(url);
		}

		public bool isDone { get { return _task.IsCompleted; } }
		public string text { get { return _task.Status == TaskStatus.RanToCompletion ? _task.Result : ""; } }
		public string error { get { return _task.IsFaulted ? _task.Exception.GetBaseException().Message : (_task.IsCanceled ? "timeout" : null); } }
	}
}
