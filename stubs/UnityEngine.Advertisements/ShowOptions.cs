// Stand-in for Unity Ads' ShowOptions (the callback told how a movie ended) and ShowResult.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}
}
