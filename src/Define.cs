/// <summary>
/// Game-wide settings: debug switch, reward amounts and intervals, and outside links.
/// </summary>
public static class Define
{
	public const bool DEBUG_MODE = false;

	// 動画報酬
	public const int VIDEO_REWARD_POINT = 3;
	public const int VIDEO_REWARD_INTERVAL_HOUR = 6;
	// シェア報酬
	public const int TWEET_REWARD_POINT = 3;
	public const int SHARE_REWARD_POINT = 3;
	public const int SHARE_REWARD_INTERVAL_HOUR = 24;
	// レビュー報酬: days of growing before the review button shows
	public const int REVIEW_REWARD_DATE = 3;
	public const int REVIEW_REWARD_POINT = 10;

	public const string SHARE_URL = "http://links.example/share";
	public const string REVIEW_URL = "http://links.example/review";
}
