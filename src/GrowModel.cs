/*
 * Simulates a pet whose hunger, cleanliness and size come from wall-clock time stored through
 * SaveWrapper, so progress continues while the app is closed. Every half second Update calls
 * _updateParam, which rebuilds param from saved values and timestamps. Days and size come from the
 * lifetime timestamp. Fullness and cleanliness are the last saved value minus linear decay since
 * their modified timestamp. Each refresh writes both meters back with a fresh timestamp, so decay
 * is applied step by step. The public setters change param and the save together, and changes are
 * announced as "onGrow" through _notify.
 */
using UnityEngine;
using DG.Tweening;

public class GrowModel : MonoBehaviour {

	/// <summary>
	/// Snapshot of the derived state, overwritten by _updateParam and by the public setters;
	/// GrowPush reads it to schedule reminders.
	/// </summary>
	public class Param
	{
		public string name;
		public int days;
		public float size;
		public float fullness;
		public float cleaness;
		public bool is_dead;
	}

	/// <summary>
	/// デバッグ用に使用する日数.
	/// -1でスキップ.
	/// </summary>
	public float DEBUG_DAYS;

	/// <summary>
	/// Seconds gathered since the last refresh; Update sets it back to zero once it reaches
	/// UPDATE_TIME.
	/// </summary>
	private float _check_time;

	public Param param = new Param();

    /// <summary>
    /// 1 * 24 * 4 * 1 * 3600 = 345600 seconds, so fullness falls from 100 to 0 over four days; the
    /// cleanliness time doubles this to 691200 seconds, eight days.
    /// </summary>
    public readonly int FULLNESS_BASE_TIME = (60 / 60) * 24 * 4 * 1 * 60 * 60;
    public readonly int CLEANESS_BASE_TIME = (60 / 60) * 24 * 4 * 2 * 60 * 60;

    private float GROW_SIZE_BY_DAY = 1.0f;
	private float MAX_SIZE = 100.0f;
	private float MIN_SIZE = 50.0f;
	/// <summary>
	/// Converts size to model scale: the minimum size 50 gives 0.15.
	/// </summary>
	private float SCALE_PER_SIZE = 0.003f;
	private float UPDATE_TIME = 0.5f;

	private string DEFAULT_NAME = string.Empty;
	private float DEFAULT_FULLNESS = 70.0f;
	private float DEFAULT_CLEANESS = 70.0f;

	private void Start()
	{
		// Looked up in Start, so DEFAULT_NAME is set before the first _updateParam can write it as
		// the default name.
		DEFAULT_NAME = StringManager.Instance.get("DEFAULT_NAME");
		_updateParam();
	}

	/// <summary>
	/// パラメータ更新処理.
	/// </summary>
	private void Update()
	{
		_check_time += Time.deltaTime;
		// Set back to zero rather than reduced, so a long frame delays the next refresh instead of
		// causing extra ones.
		if ( _check_time >= UPDATE_TIME )
		{
			_check_time = 0.0f;
			_updateParam();
		}
	}

	/// <summary>
	/// (モデル用)スケール値を取得.
	/// 
	/// 50 -> 0.15
	/// 150 -> 0.45
	/// </summary>
	public float getScale()
	{
		// Size is recomputed from the lifetime clock rather than read from param, so it reflects
		// the present moment; day 55 gives size 150 and scale 0.45.
		float size = _makeSize();
		float scale = size * SCALE_PER_SIZE;
		return scale;
	}

	public float getMinimumScale()
	{
		float scale = MIN_SIZE * SCALE_PER_SIZE;
		return scale;
	}

	/// <summary>
	/// 名前を保存.
	/// </summary>
	public void setName( string s )
	{
		// 名前.
		param.name = s;
		// The save is written along with param because _updateParam reloads the name from save and
		// would otherwise revert it.
		_saveName(s);

		// 通知.
		_notify();
	}

	/// <summary>
	/// 満腹度を加算.
	/// </summary>
	public void attachFullness( float attach = 20.0f )
	{
		float max = 100.0f;
		float min = 0.0f;

		float fullness = param.fullness + attach;
		// Adds to the current param value and clamps to 0..100, so 90 + 20 gives 100; saving also
		// restamps the modified time, so decay restarts from now.
		fullness = Mathf.Clamp( fullness, min, max );

		// 満腹度.
		param.fullness = fullness;
		_saveFullness(fullness);

		// 通知.
		_notify();
	}

	/// <summary>
	/// 清潔度を加算.
	/// </summary>
	public void attachClaeness( float attach = 100.0f )
	{
		float max = 100.0f;
		float min = 0.0f;

		// With the default of 100, any value from 0 up is filled to the cap.
		float cleaness = param.cleaness + attach;
		cleaness = Mathf.Clamp( cleaness, min, max );

		// 清潔度.
		param.cleaness = cleaness;
		_saveCleaness(cleaness);

		// 通知.
		_notify();
	}

	/// <summary>
	/// 指定状態に初期化.
	/// </summary>
	public void init()
	{
		// 名前.
		_saveName( DEFAULT_NAME );

		// 満腹度.
		float fullness = _makeFullness();
		// A nearly full meter (99 or more) is kept; anything lower is reset to the default 70.
		if ( fullness < 99.0f )
		{
			_saveFullness( DEFAULT_FULLNESS );
		}

		// 清潔度.
		float cleaness = _makeCleaness();
		if ( cleaness < 99.0f )
		{
			_saveCleaness( DEFAULT_CLEANESS );
		}

		// 寿命.
		_saveFirstGrowDate();
		// Deleting the lifetime key makes the next read store the current time, so the final
		// _updateParam restarts the pet at day 1 and minimum size.
		_resetLifeTime();

		// パラメータ更新.
		_updateParam();
	}

	/// <summary>
	/// Returns how much param.size grew since the previous call and stores the current size; a last
	/// value of 150 and a current one of 152.5 give 2.5. With no saved size, or a saved size of 0
	/// or less, the result is 0, but the size is still stored so the next call has a baseline.
	/// </summary>
	public float makeDiffSizeFromLastAndSave()
	{
		float last = _getLastSize();
		float diff = param.size - last;

		// 更新
		_saveSize( param.size );

		// まだ保存値がない場合はすべて０で返す
		if( last > 0 )
			return diff;

		return 0;
	}

	/// <summary>
	/// 生存日数を取得.
	/// </summary>
	public int getLifeDays()
	{
		return _makeDays();
	}

	private void _updateParam()
	{
		// 名前.
		string name = _getNameSaved();

		// 生存日数.
		int days = _makeDays();

		// サイズ.
		float size = _makeSize();

		// 満腹度.
		float fullness = _makeFullness();

		// 清潔度.
		float cleaness = _makeCleaness();

		// パラメータ設定.
		param.name = name;
		param.days = days;
		param.size = size;
		param.fullness = fullness;
		param.cleaness = cleaness;
		// _isDead reads param, so it must run after fullness and cleanliness are assigned above.
		param.is_dead = _isDead();

		// 数値を保存.
		_saveFullness(fullness);
		// Writing both values back restamps their modified times, so the next refresh subtracts
		// only the decay since this moment.
		_saveCleaness(cleaness);

		// 通知.
		_notify();
	}

	private int _makeDays()
	{
		int DAY = 60 * 60 * 24;
		float time = _getLifeTime();
		// The float lifetime is cast to int before dividing, so only whole days count; adding one
		// makes a new pet day 1 and 86400 seconds day 2.
		int days = (int)time / DAY;
        days++;

		return days;
	}

	/// <summary>
	/// サイズを計算.
	/// </summary>
	/// <returns></returns>
	private float _makeSize()
	{
		float time = _getLifeTime();

		// 日数に直す.
		float day = time / 86400.0f;

		// debug.
		if ( DEBUG_DAYS > 0 && Define.DEBUG_MODE )
		{
			// In debug mode a positive DEBUG_DAYS replaces the real age for size only; _makeDays
			// still uses the real lifetime.
			day = DEBUG_DAYS;
		}

		// サイズを計算.
		float size = _culcSize(day);

		return size;
	}

	private void test()
	{
		// Logs the size curve for days 0 to 101.
		for ( int i = 0; i <= 100.0f + 1.0f; i++ )
		{
			float yy = _culcSize(i);
			Debug.Log( i + "日目のサイズ:" + yy );
		}
	}
	private float _culcSize( float day )
	{
		float size = MIN_SIZE;

		if ( Define.DEBUG_MODE )
		{
		}

		// Size is MIN_SIZE plus five linear ramps, each adding its full amount once its end day
		// passes: +50 over days 0–10, +100 over 10–100, +250 over 100–365, +200 over 365–1000, +10
		// over 1000–10000, for a ceiling of 660. Day 55 gives 50 + 50 + 50 = 150.
		size += GrowSizeCulc.getAttachSize( day, 0.0f, 10.0f, 50.0f );
		size += GrowSizeCulc.getAttachSize( day, 10.0f, 100.0f, 100.0f );
		size += GrowSizeCulc.getAttachSize( day, 100.0f, 365.0f, 250.0f );
		size += GrowSizeCulc.getAttachSize( day, 365.0f, 1000.0f, 200.0f );
		size += GrowSizeCulc.getAttachSize( day, 1000.0f, 10000.0f, 10.0f );

		return size;
	}
	private float _makeFullness()
	{
		float max = 100.0f;
		float min = 0.0f;
        int time = FULLNESS_BASE_TIME;

		// 最後に保存した値を取得する.
		float saveFullness = _getLastFullness();

		// 最後に保存した時間からの経過時間を取得.
		float passedSec = _getPassedSecFromKey( KeyDefine.FULLNESS_MODIFIED_KEY );

		// 変化の大きさを計算.
		float oneChange = (max - min) / time;
		// Decay is 100 / 345600 per second, so one day (86400 s) since the last save removes 25; a
		// saved 70 becomes 45, and the clamp keeps the result from dropping below 0.
		float changeVolume = oneChange * passedSec;

		// 満腹度を算出.
		float volume = saveFullness - changeVolume;
		volume = Mathf.Clamp( volume, min, max );

		return volume;
	}

	private float _makeCleaness()
	{
		float max = 100.0f;
		float min = 0.0f;
        int time = CLEANESS_BASE_TIME;

		// 最後に保存した値を取得する.
		float saveCleaness = _getLastCleaness();

		// 最後に保存した時間からの経過時間を取得.
		float passedSec = _getPassedSecFromKey( KeyDefine.CLEANESS_MODIFIED_KEY );

		// 変化の大きさを計算.
		float oneChange = (max - min) / time;
		// Same linear decay at half the fullness rate: one day removes 12.5.
		float changeVolume = oneChange * passedSec;

		// 清潔度を算出.
		float volume = saveCleaness - changeVolume;
		volume = Mathf.Clamp( volume, min, max );

		return volume;
	}
	
	private string _getNameSaved()
	{
		// デフォルト.
		if ( !SaveWrapper.hasKey( KeyDefine.NAME_KEY ) )
		{
			// A missing name is seeded with DEFAULT_NAME before it is read back.
			_saveName( DEFAULT_NAME );
		}

		// 名前をSaveから取得.
		string name = SaveWrapper.getString(KeyDefine.NAME_KEY);

		return name;
	}

	private float _getLastFullness()
	{
		// デフォルトの満腹度.
		float fullness = DEFAULT_FULLNESS;

		// A missing value is first saved as the default 70, which also stamps the modified time,
		// so the elapsed-time read that follows starts near zero.
		if ( !SaveWrapper.hasKey( KeyDefine.FULLNESS_KEY ) )
		{
			// デフォルト値で満腹度を保存しておく.
			_saveFullness( fullness );
		}

		// 最後の満腹度を取得.
		float saveFullness = SaveWrapper.getFloat(KeyDefine.FULLNESS_KEY);

		return saveFullness;
	}

	private float _getLastCleaness()
	{
		// デフォルトの清潔度.
		float cleaness = DEFAULT_CLEANESS;

		if ( !SaveWrapper.hasKey( KeyDefine.CLEANESS_KEY ) )
		{
			// デフォルト値で清潔度を保存しておく.
			_saveCleaness( cleaness );
		}

		// 最後の清潔度を取得.
		float saveCleaness = SaveWrapper.getFloat(KeyDefine.CLEANESS_KEY);

		return saveCleaness;
	}

	private float _getLastSize()
	{
		// A missing size reads as 0, which makeDiffSizeFromLastAndSave treats as having no
		// baseline.
		if( SaveWrapper.hasKey(KeyDefine.SIZE_KEY) == false )
			return 0;

		float size = SaveWrapper.getFloat(KeyDefine.SIZE_KEY);
		return size;
	}

	private float _getLifeTime()
	{
		return _getPassedSecFromKey( KeyDefine.LIFETIME_KEY );
	}

	/// <summary>
	/// 保存されているキーへの経過時間を取得.
	/// </summary>
	/// <returns>The passed sec from key.</returns>
	private float _getPassedSecFromKey( string key )
	{
		// 経過時間を測るための時間を取得.
		string timeStr = SaveWrapper.getString( key );

		// 時間が未保存なら、現在時刻で保存しておく.
		if ( string.IsNullOrEmpty( timeStr ) )
		{
			// The first read of a key stores the current time and reports 0 seconds; later reads
			// return the seconds since that stored time.
			timeStr = DateUtil.toBinaryStr( DateUtil.getNow() );
			SaveWrapper.setString( key, timeStr );
			
			return 0.0f;
		}
		
		// 時間が保存されていればその時間からの経過秒数を取得.
		double passedSec = DateUtil.getPassedTime( DateUtil.parseFromBinaryStr( timeStr ) );

		return (float)passedSec;
	}

	private bool _isDead()
	{
		// Either meter reaching 0 counts as dead; both are clamped, so neither goes below 0.
		if ( param.fullness <= 0.0f ) return true;
		if ( param.cleaness <= 0.0f ) return true;
		
		return false;
	}


	/// <summary>
	/// グラフ用の関数.
	/// </summary>
	private float _gompertzCurve( float K, float b, float c, float x )
	{
		// Gompertz form K * b^(e^(-c*x)).
		float a = K
			* Mathf.Pow( b, Mathf.Exp( -1.0f * c * x ) );
		return a;
	}

	/// <summary>
	/// 名前を保存.
	/// </summary>
	private void _saveName( string s )
	{
		SaveWrapper.setString( KeyDefine.NAME_KEY, s );
	}

	private void _saveSize( float f )
	{
		SaveWrapper.setFloat( KeyDefine.SIZE_KEY, f );
	}

	/// <summary>
	/// 満腹度を保存.
	/// 時刻も保存する.
	/// </summary>
	private void _saveFullness( float f )
	{
		SaveWrapper.setFloat( KeyDefine.FULLNESS_KEY, f );
		string str = DateUtil.toBinaryStr( DateUtil.getNow() );
		// _makeFullness measures decay from the time written here.
		SaveWrapper.setString( KeyDefine.FULLNESS_MODIFIED_KEY, str );
	}

	/// <summary>
	/// 清潔度を保存.
	/// 時刻も保存する.
	/// </summary>
	private void _saveCleaness( float f )
	{
		SaveWrapper.setFloat( KeyDefine.CLEANESS_KEY, f );
		string str = DateUtil.toBinaryStr( DateUtil.getNow() );
		SaveWrapper.setString( KeyDefine.CLEANESS_MODIFIED_KEY, str );
	}

	private void _resetLifeTime()
	{
		SaveWrapper.deleteKey( KeyDefine.LIFETIME_KEY );
	}

	private void _saveFirstGrowDate()
	{
		string str = DateUtil.toBinaryStr( DateUtil.getNow() );
		// Records when this growth cycle started.
		SaveWrapper.setString( KeyDefine.FIRST_GROW_DATE, str );
	}

	private void _notify()
	{
		// Posts "onGrow" only while GameService.state is NONE; otherwise the change is saved but
		// not announced.
		if ( GameService.state != GameService.STATE.NONE )
			return;
		
		NotificationCenter.DefaultCenter.PostNotification(this, "onGrow" );
	}
}
