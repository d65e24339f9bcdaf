/*
 * Holds the string keys under which saved values are stored and read, such as the video-reward
 * time and the review flag that the grow screen uses through SaveWrapper. The values are the
 * stored identifiers themselves, so changing one leaves any data saved under the old string
 * unreachable.
 */
using UnityEngine;

public class KeyDefine : MonoBehaviour {
	public static readonly string IS_FIRST_BOOT     = "is_first_boot_key";
	public static readonly string IS_FIRST_GROW     = "is_first_grow_key";
	public static readonly string BOOT_COUNT        = "boot_count_key";
	public static readonly string SETTING_MUTE_BGM  = "setting_mute_bgm_key";
	public static readonly string SETTING_MUTE_SE   = "setting_mute_se_key";

	/// <summary>
	/// Keys with the grow_ prefix hold the pet's own saved state; the point total is kept under
	/// POINT_KEY.
	/// </summary>
	public static readonly string LIFETIME_KEY        = "grow_lifetime_key";
	public static readonly string NAME_KEY            = "grow_name_key";
	// 満腹
	public static readonly string FULLNESS_KEY          = "grow_fullness_key";
	// きれい
	public static readonly string CLEANESS_KEY          = "grow_cleaness_key";
	// 満腹度減少	Modify = 補正
	public static readonly string FULLNESS_MODIFIED_KEY = "grow_fullness_modified_key";
	// 綺麗度減少	Modify = 補正
	public static readonly string CLEANESS_MODIFIED_KEY = "grow_cleaness_modified_key";
	// サイズ
	public static readonly string SIZE_KEY            = "grow_size_key";
	public static readonly string POINT_KEY           = "point_key";

	// 初回起動日
	public static readonly string FIRST_BOOT_DATE     = "first_boot_date_key";
	// 育成開始日
	public static readonly string FIRST_GROW_DATE     = "first_grow_date_key";
	// 前回セーブ日
	public static readonly string LAST_SAVE_DATE      = "last_save_date_key";
	// 前回報酬獲得日
	public static readonly string LAST_REWARD_VIDEO_DATE   = "last_reward_video_date_key";
	public static readonly string LAST_REAWRD_SHARE_DATE   = "last_reward_share_date_key";

	public static readonly string TUTO_FIRST_BOOT        = "tuto_first_boot"; // チュートリアル初回起動
	public static readonly string TUTO_FIRST_FULLNESS    = "tuto_first_fullness"; // 初回ごはん
	public static readonly string TUTO_FIRST_CLEAN       = "tuto_first_clean"; // キレイ
	public static readonly string TUTO_FIRST_POINT_GET   = "tuto_point_get"; // 初回ポイント取得
	public static readonly string TUTO_FIRST_LAYOUT_MODE = "tuto_first_layout_mode"; // 初回レイアウトモード
	public static readonly string TUTO_FIRST_GET_GOODS   = "tuto_first_get_goods"; // 初回 商品獲得
	public static readonly string TUTO_FIRST_LAYOUT_ITEM = "tuto_first_layout_item"; // 初回 商品レイアウト

	// 着せ替えアイテムドロップ
	public static readonly string BONUS_ANIMAL_TAP_COUNT  = "bonus_animal_tap_count";
	public static readonly string LAST_TREASURE_VIDEO_DATE = "last_treasure_video_date_key";

	/// <summary>
	/// HAS_REVIEW_KEY copies this string, so both names read and write the same saved flag.
	/// </summary>
	public static readonly string REWARD_REVIEW_POINT_01 = "reward_review_point_01";

	public static readonly string ACCOUNTING_HIDE_AD = "accounting_hide_ad";

	public static readonly string SERVER_NOTICE_ID_    = "server_notice_id_";
	public static readonly string BUCKUP_PURCHASE_COUNT_ID_ = "buckup_purchase_count_id_";
	public static readonly string BUCKUP_LAYOUT_COUNT_ID_ = "buckup_layout_count_id_";
	public static readonly string SUPPLY_MASTER_ID_    = "supply_master_id_";

	// データベース識別子
	public static readonly string USER_ITEM_DB = "user_item_db";

	/// <summary>
	/// Static readonly initializers run in textual order, so this line must stay below
	/// REWARD_REVIEW_POINT_01; placed above it, the field would copy null.
	/// </summary>
	public static readonly string HAS_REVIEW_KEY   = KeyDefine.REWARD_REVIEW_POINT_01;
}
