/*
 * Central table of game tuning values and enum lookups. Fixed numbers are exposed as getter-only
 * static properties. Switch-based methods map scenes, enemies, walls, ship types, support bonuses
 * and drones to names, scores, grids and spawn areas, and most of them fall back to a default case
 * for values they do not list. Some members read live singletons instead of constants:
 * GetEnemyValue and both GetRandomSupport methods read GameArchive.I, and GIFT_VALUE and
 * GetNextUnlockExp read LocalDataMgr.I save data. Their results therefore change with game state,
 * and those singletons must exist before they are called.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CommonDefine
{
	public static string STORE_URL_ANDROID
	{
		get {
			return "https://play.google.com/store/apps/details?id=com.SyreNex.Deeple";
		}
	}

	public static string STORE_URL_IOS
	{
		get {
			return "https://itunes.apple.com/us/app/deeple-abyss-rogue-like/id0000000000?l=ja&ls=1&mt=8";
		}
	}

	/// <summary>
	/// Maps a SCENE value to its scene name. NONE and any unlisted value log an error and still
	/// return the GameStart scene name, so callers get a usable name instead of an exception.
	/// </summary>
	public static string GetSceneString( SCENE _scene )
	{
		switch ( _scene )
		{
		case SCENE.NONE:
		default:
			Debug.LogError ( "存在しないシーンが渡されました" );
			return "Scene_GameStart";
		case SCENE.GameStart:
			return "Scene_GameStart";
		case SCENE.Dock:
			return "Scene_Dock";
		case SCENE.Main:
			return "Scene_Main";
		}
	}

	/// <summary>
	/// Returns a fixed value per enemy kind; unlisted kinds, such as RandomEnemy, get the default
	/// 100, the same as Zako. BossCircle is the only case that depends on state: 40000 when
	/// GameArchive reports voyage mode, otherwise 20000.
	/// </summary>
	public static int GetEnemyValue( EnemyNo _enemyNo )
	{
		switch ( _enemyNo )
		{
		case EnemyNo.Zako:
			return 100;
		case EnemyNo.ZakoMove:
			return 150;
		case EnemyNo.ZakoMoveHard:
			return 200;
		case EnemyNo.ZakoMoveFast:
			return 175;
		case EnemyNo.Warm:
			return 225;
		case EnemyNo.Rotater:
			return 1000;
		case EnemyNo.Rocket:
			return 225;
		case EnemyNo.ZakoMoveAndStop:
			return 200;
		case EnemyNo.ZakoFreeMove:
			return 125;
		case EnemyNo.ComeEscape:
			return 175;
		case EnemyNo.LineMove:
			return 150;
		case EnemyNo.MiniRotater:
			return 400;
		case EnemyNo.BounceSpeeder:
			return 190;
		case EnemyNo.ZakoAround:
			return 125;
		case EnemyNo.RocketTargetCenter:
			return 225;
		case EnemyNo.BossCircle:
			if ( GameArchive.I.IsModeVoyage )
			{
				return 40000;
			}
			return 20000;
		case EnemyNo.CoverKiller:
			return 300;
		case EnemyNo.Pirate:
			return 10000;
		default:
			return 100;
		}
	}

	/// <summary>
	/// Only BossCircle counts as a boss; every other EnemyNo returns false, including Pirate
	/// despite its high value.
	/// </summary>
	public static bool IsBoss( EnemyNo _no )
	{
		if ( _no == EnemyNo.BossCircle )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Soft, Middle and MostHard map to 500, 1000 and 5000; any other value falls back to 500, the
	/// Soft figure.
	/// </summary>
	public static int GetWallDurability( WALL_DURABILITY _type )
	{
		switch ( _type )
		{
		case WALL_DURABILITY.Soft:
			return 500;
		case WALL_DURABILITY.Middle:
			return 1000;
		case WALL_DURABILITY.MostHard:
			return 5000;
		default:
			return 500;
		}
	}

	public static float ENEMY_SPAWN_FADE_TIME
	{
		get {
			return 1.5f;
		}
	}

	public static float RATE_SPEED_PER_ENGINE
	{
		get {
			return 0.1f;
		}
	}


	public static float RATE_DROP_MONEY
	{
		get {
			return 33f;
		}
	}

	public static int CASH_MAX
	{
		get {
			return 999999;
		}
	}

	public static float RateSpawnWeaponKindMin
	{
		get {
			return 3f;
		}
	}

	public static int STAGE_WEAPON_MAX
	{
		get {
			return 4;
		}
	}

	public static int WeaponsDurability
	{
		get {
			return 4;
		}
	}

	/// <summary>
	/// The Vector4 is converted to Color by Unity's implicit conversion, which reads x, y, z, w as
	/// r, g, b, a; here that gives a dark grey at full opacity.
	/// </summary>
	public static Color DefaultTextColor
	{
		get {
			return new Vector4 ( 0.2f, 0.2f, 0.2f, 1f );
		}
	}

	/// <summary>
	/// Same conversion as above, giving a light red at full opacity.
	/// </summary>
	public static Color DefaultTextColorRed
	{
		get {
			return new Vector4 ( 1f, 0.375f, 0.375f, 1f );
		}
	}

	public static float BOMB_DEFAULT_RANGE
	{
		get {
			return 10f;
		}
	}

	public static float BOMB_DEFAULT_TIME
	{
		get {
			return 1f;
		}
	}
	
	public static float STAGE_BOMB_DEFAULT_TIME
	{
		get {
			return 1f;
		}
	}

	public static float STAGE_BOMB_MAX_RANGE
	{
		get {
			return 15f;
		}
	}

	public static float TIME_NODAMAGE_WEAPON
	{
		get {
			return 1f;
		}
	}

	public static float RATE_GET_NO_UNLOCK_SHIP
	{
		get {
			return 5f;
		}
	}

	public static float INTERVAL_VOYAGE_WEAPON
	{
		get {
			return 10f;
		}
	}

	public static float INTERVAL_VOYAGE_ITEM
	{
		get {
			return 40f;
		}
	}

	public static float INTERVAL_VOYAGE_EVENT
	{
		get {
			return 50f;
		}
	}

	public static float INTERVAL_VOYAGE_ENEMY
	{
		get {
			return 0.55f;
		}
	}

	public static float TIME_DELETE_VOYAGE_WEAPON
	{
		get {
			return 60f;
		}
	}

	public static int HUMAN_VALUE
	{
		get {
			return 300;
		}
	}

	public static int HUMAN_SCORE_VALUE
	{
		get {
			return 6000;
		}
	}

	public static int VOYAGE_TREASURE_SCORE
	{
		get {
			return 10000;
		}
	}

	public static int VOYAGE_TREASURE_REWARD
	{
		get {
			return 1000;
		}
	}

	public static int VOYAGE_BOUNTY_REWARD
	{
		get {
			return 800;
		}
	}

	public static float VOYAGE_PIRATE_ESCAPE_TIME
	{
		get {
			return 20f;
		}
	}

	public static float VOYAGE_NOVA_TIME_MIN
	{
		get {
			return 60f;
		}
	}
	
	public static float VOYAGE_NOVA_TIME_MAX
	{
		get {
			return 360f;
		}
	}

	public static float TIME_NO_DAMAGE
	{
		get {
			return 2f;
		}
	}

	public static int TriggerCountShowAd
	{
		get{
			return 4;
		}
	}

	public static float TriggerTimerShowAd
	{
		get {
			return 600f;
		}
	}

	public static float BULLET_KILL_DISTANCE
	{
		get {
			return 40f;
		}
	}

	/// <summary>
	/// Integer-divides the cash score by 3, then clamps the result to 300..1500. For example, 600
	/// gives 200, which is raised to 300; 3000 gives 1000; 6000 gives 2000, which is capped at
	/// 1500. The default argument 0 and any negative score yield 300.
	/// </summary>
	public static int GetAdBonus( int _cashScore = 0 )
	{
		int bonus = _cashScore / 3;
		bonus = Mathf.Clamp ( bonus, 300, 1500 );
		return bonus;
	}

	public static int SINGLE_PENETRATE_RATE
	{
		get {
			return 50;
		}
	}

	public static float RATE_APPEAR_STAGE_ITEM
	{
		get {
			return 33f;
		}
	}

	public static int GIFT_VALUE
	{
		get {
			// Starts at 3000 and adds 50 per saved gift count, clamped to 3000..5000: a count of
			// 10 gives 3500, and from 40 on the value stays at 5000. Save data is read on each
			// access.
			return Mathf.Clamp( 3000 + 50 * LocalDataMgr.I.m_GameData.m_CountGift, 3000, 5000 );
		}
	}

	public static int NEED_GIFT_TIME
	{
		get {
			return 800;
		}
	}

	/// <summary>
	/// Returns the cumulative threshold for the saved ship unlock level, or the previous level's
	/// threshold when _preExp is true. For example, level 3 gives 900, or 500 with _preExp.
	/// </summary>
	public static int GetNextUnlockExp( bool _preExp = false )
	{
		int _lv = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
		if ( _preExp )
		{
			_lv -= 1;
		}
		// The table is rebuilt on every call. It has 27 entries rising to 555885, followed by a
		// final -1.
		int[] _exp = new int[]{ 0, 200, 500, 900, 1420, 2096, 2975, 4117, 5602, 7533, 10043, 13306, 17548, 23062, 30231, 39550, 51665, 67415, 87889, 114506, 149107, 194089, 252566, 328586, 427412, 555885, -1 };
		// Clamping keeps the index in 0..26. Level 0 with _preExp becomes -1 and is raised to 0,
		// and any level of 26 or more returns the last entry, -1, rather than a threshold.
		_lv = Mathf.Clamp( _lv, 0, _exp.Length - 1 );
		// Runs on every call and expects one table entry per SHIP_TYPE member. A mismatch only
		// logs an error; the lookup still goes ahead.
		if ( System.Enum.GetValues(typeof(SHIP_TYPE)).Length != _exp.Length )
		{
			Debug.LogError( "UnlockLvUpに必要なCashの配列の定義が足りません" );
		}
		return _exp[ _lv ];
	}

	/// <summary>
	/// Returns a newly allocated 3x3 grid of integer codes for the ship type, indexed [row,
	/// column], so callers may modify it without affecting later calls. Every case puts 1 in the
	/// centre cell [1,1], and None or unlisted types get a grid where that 1 is the only non-zero
	/// cell. The array allocated here is always replaced, because every path, default included,
	/// assigns a new literal.
	/// </summary>
	public static int[,] GetWeaponArray( SHIP_TYPE _type )
	{
		int[,] _array = new int[3,3];
		switch ( _type )
		{
			case SHIP_TYPE.None:
			default:
				_array = new int[,]{ { 0, 0, 0 }, { 0, 1, 0 }, { 0, 0, 0 } };
				break;
			case SHIP_TYPE.Single:
				_array = new int[,]{ { 1, 0, 1 }, { 0, 1, 0 }, { 0, 0, 0 } };
				break;
			case SHIP_TYPE.SingleVirtical:
				_array = new int[,]{ { 0, 1, 0 }, { 0, 1, 0 }, { 0, 2, 0 } };
				break;
			case SHIP_TYPE.SingleHorizon:
				_array = new int[,]{ { 0, 4, 0 }, { 1, 1, 1 }, { 0, 0, 0 } };
				break;
			case SHIP_TYPE.Double:
				_array = new int[,]{ { 0, 1, 0 }, { 0, 1, 0 }, { 2, 0, 2 } };
				break;
			case SHIP_TYPE.Bomber:
				_array = new int[,]{ { 0, 0, 0 }, { 0, 1, 0 }, { 9, 0, 9 } };
				break;
			case SHIP_TYPE.Defender:
				_array = new int[,]{ { 0, 12, 0 }, { 12, 1, 12 }, { 0, 12, 0 } };
				break;
			case SHIP_TYPE.God:
				_array = new int[,]{ { 5, 4, 5 }, { 12, 1, 12 }, { 10, 3, 10 } };
				break;
			case SHIP_TYPE.Laser:
				_array = new int[,]{ { 3, 0, 3 }, { 0, 1, 0 }, { 0, 0, 0 } };
				break;
			case SHIP_TYPE.Penetrate:
				_array = new int[,]{ { 5, 0, 5 }, { 0, 1, 0 }, { 0, 1, 0 } };
				break;
			case SHIP_TYPE.PingPong:
				_array = new int[,]{ { 0, 0, 0 }, { 11, 1, 11 }, { 0, 1, 0 } };
				break;
			case SHIP_TYPE.Rapid:
				_array = new int[,]{ { 4, 0, 4 }, { 0, 1, 0 }, { 0, 1, 0 } };
				break;
			case SHIP_TYPE.Rocketer:
				_array = new int[,]{ { 0, 1, 0 }, { 0, 1, 0 }, { 10, 0, 10 } };
				break;
			case SHIP_TYPE.ShotGuner:
				_array = new int[,]{ { 0, 0, 0 }, { 0, 1, 0 }, { 6, 12, 6 } };
				break;
			case SHIP_TYPE.Spiker:
				_array = new int[,]{ { 8, 0, 0 }, { 0, 1, 0 }, { 0, 0, 8 } };
				break;
			case SHIP_TYPE.Wider:
				_array = new int[,]{ { 0, 0, 0 }, { 7, 1, 7 }, { 0, 0, 0 } };
				break;
			case SHIP_TYPE.HappyTrigger:
				_array = new int[,]{ { 1, 0, 1 }, { 1, 1, 1 }, { 0, 1, 0 } };
				break;
			case SHIP_TYPE.Ace:
				_array = new int[,]{ { 10, 0, 10 }, { 5, 1, 5 }, { 0, 3, 0 } };
				break;
			case SHIP_TYPE.Gatekeeper:
				_array = new int[,]{ { 0, 12, 0 }, { 8, 1, 8 }, { 0, 12, 0 } };
				break;
			case SHIP_TYPE.Killer:
				_array = new int[,]{ { 0, 8, 0 }, { 9, 1, 9 }, { 6, 0, 6 } };
				break;
			case SHIP_TYPE.Dice:
				_array = new int[,]{ { 2, 0, 2 }, { 0, 1, 0 }, { 1, 0, 1 } };
				break;
			case SHIP_TYPE.Senpai:
				_array = new int[,]{ { 3, 5, 0 }, { 0, 1, 0 }, { 0, 12, 3 } };
				break;
			case SHIP_TYPE.Hurricane:
				_array = new int[,]{ { 8, 0, 0 }, { 0, 1, 8 }, { 8, 0, 0 } };
				break;
			case SHIP_TYPE.Phalanx:
				_array = new int[,]{ { 12, 5, 12 }, { 0, 1, 0 }, { 12, 5, 12 } };
				break;
			case SHIP_TYPE.Bullet:
				_array = new int[,]{ { 9, 9, 9 }, { 9, 1, 9 }, { 9, 9, 9 } };
				break;				
			case SHIP_TYPE.BullHorn:
				_array = new int[,]{ { 1, 2, 1 }, { 12, 1, 12 }, { 6, 0, 6 } };
				break;
			case SHIP_TYPE.BearClaw:
				_array = new int[,]{ { 7, 0, 7 }, { 3, 1, 3 }, { 12, 3, 12 } };
				break;
		}
		return _array;
	}

	/// <summary>
	/// There is no default case, so None and any unlisted value return the empty string set before
	/// the switch. A new SHIP_TYPE member needs a case here as well as in GetWeaponArray.
	/// </summary>
	public static string GetShipTypeName( SHIP_TYPE _type )
	{
		string _name = string.Empty;
		switch ( _type )
		{
			case SHIP_TYPE.None:
				_name = string.Empty;
				break;
			case SHIP_TYPE.Single:
				_name = "Puppy";
				break;
			case SHIP_TYPE.SingleVirtical:
				_name = "Snake";
				break;
			case SHIP_TYPE.SingleHorizon:
				_name = "Viper";
				break;
			case SHIP_TYPE.Bomber:
				_name = "Demolit";
				break;
			case SHIP_TYPE.Defender:
				_name = "Knight's Shiled";
				break;
			case SHIP_TYPE.God:
				_name = "Jorker";
				break;
			case SHIP_TYPE.HappyTrigger:
				_name = "Trigger";
				break;
			case SHIP_TYPE.Laser:
				_name = "The.Line";
				break;
			case SHIP_TYPE.Penetrate:
				_name = "Ripping Nuck";
				break;
			case SHIP_TYPE.PingPong:
				_name = "PingPong";
				break;
			case SHIP_TYPE.Rapid:
				_name = "Falco";
				break;
			case SHIP_TYPE.Rocketer:
				_name = "Ranvo";
				break;
			case SHIP_TYPE.ShotGuner:
				_name = "Mr.Gang";
				break;
			case SHIP_TYPE.Spiker:
				_name = "Hard Puncher";
				break;
			case SHIP_TYPE.Wider:
				_name = "Crying Kid";
				break;
			case SHIP_TYPE.Double:
				_name = "Path Finder";
				break;
			case SHIP_TYPE.Ace:
				_name = "Ace";
				break;
			case SHIP_TYPE.Gatekeeper:
				_name = "Gate Keeper";
				break;
			case SHIP_TYPE.Killer:
				_name = "Killer 10.";
				break;
			case SHIP_TYPE.Dice:
				_name = "Dice";
				break;
			case SHIP_TYPE.Senpai:
				_name = "Senpai";
				break;
			case SHIP_TYPE.Hurricane:
				_name = "Hurricane";
				break;
			case SHIP_TYPE.Phalanx:
				_name = "Phalanx";
				break;
			case SHIP_TYPE.Bullet:
				_name = "Bullet";
				break;		
			case SHIP_TYPE.BullHorn:
				_name = "Bull Horn";
				break;
			case SHIP_TYPE.BearClaw:
				_name = "Bear Claw";
				break;
		}
		return _name;
	}

	/// <summary>
	/// Gives a short label for GameArchive.I.CurrentSupport; None or any unlisted value gives the
	/// empty string.
	/// </summary>
	public static string GetRandomSupportLog()
	{
		RANDOM_SUPPORT _currentSupport = GameArchive.I.CurrentSupport;
		string _support = string.Empty;
		switch ( _currentSupport )
		{
			case RANDOM_SUPPORT.None:
			default:
				_support = string.Empty;
				break;
			case RANDOM_SUPPORT.AddRateCash:
				_support = "Cash Rush";
				break;
			case RANDOM_SUPPORT.AddWeaponPower:
				_support = "Deadly Weapon";
				break;
			case RANDOM_SUPPORT.AddNumWeapon:
				_support = "Trigger Happy";
				break;
			case RANDOM_SUPPORT.AddNumBomb:
				_support = "Bomber";
				break;
			case RANDOM_SUPPORT.AddShipRemain:
				_support = "Add Ship";
				break;
			case RANDOM_SUPPORT.LongShield:
				_support = "Long Shield";
				break;
			case RANDOM_SUPPORT.Penetrate:
				_support = "Penetrate";
				break;
			case RANDOM_SUPPORT.SameWeapon:
				_support = "Love One Weapon";
				break;
			case RANDOM_SUPPORT.OverDrive:
				_support = "Over Drive";
				break;
			case RANDOM_SUPPORT.SuperDrone:
				_support = "Super Drone";
				break;
		}
		return _support;
	}

	/// <summary>
	/// Gives a longer description of the same current support, in Japanese or English depending on
	/// GameArchive.I.RegionIsJapan(). Both switches list the same members, so a new RANDOM_SUPPORT
	/// member needs a case in each, or that language falls to the empty default.
	/// </summary>
	public static string GetRandomSupportDetailLog()
	{
		RANDOM_SUPPORT _currentSupport = GameArchive.I.CurrentSupport;
		string _support = string.Empty;
		if ( GameArchive.I.RegionIsJapan() )
		{	
			switch ( _currentSupport )
			{
			case RANDOM_SUPPORT.None:
			default:
				_support = string.Empty;
				break;
			case RANDOM_SUPPORT.AddRateCash:
				_support = "キャッシュを落とす確率が1.5倍";
				break;
			case RANDOM_SUPPORT.AddWeaponPower:
				_support = "全ての兵器の攻撃力が125%";
				break;
			case RANDOM_SUPPORT.AddNumWeapon:
				_support = "兵器発見率に20%加算";
				break;
			case RANDOM_SUPPORT.AddNumBomb:
				_support = "ボム追加+1";
				break;
			case RANDOM_SUPPORT.AddShipRemain:
				_support = "残機追加+1";
				break;
			case RANDOM_SUPPORT.LongShield:
				_support = "復活後のシールドを延長";
				break;
			case RANDOM_SUPPORT.Penetrate:
				_support = "シングルショットがたまに貫通";
				break;
			case RANDOM_SUPPORT.SameWeapon:
				_support = "同時に同じ兵器を発見";
				break;
			case RANDOM_SUPPORT.OverDrive:
				_support = "移動速度が15%Up";
				break;
			case RANDOM_SUPPORT.SuperDrone:
				_support = "ドローンの能力150%";
				break;
			}
		}
		else
		{
			switch ( _currentSupport )
			{
			case RANDOM_SUPPORT.None:
			default:
				_support = string.Empty;
				break;
			case RANDOM_SUPPORT.AddRateCash:
				_support = "1.5 times the rate of dropping the cache";
				break;
			case RANDOM_SUPPORT.AddWeaponPower:
				_support = "The attack power of all weapons is 125%";
				break;
			case RANDOM_SUPPORT.AddNumWeapon:
				_support = "Add 20% to weapons discovery rate";
				break;
			case RANDOM_SUPPORT.AddNumBomb:
				_support = "Add bomb +1";
				break;
			case RANDOM_SUPPORT.AddShipRemain:
				_support = "Add Ship's life +1";
				break;
			case RANDOM_SUPPORT.LongShield:
				_support = "Extended shield time after resurrection";
				break;
			case RANDOM_SUPPORT.Penetrate:
				_support = "Single Shot penetrate sometimes";
				break;
			case RANDOM_SUPPORT.SameWeapon:
				_support = "Find the same weapon at the same time";
				break;
			case RANDOM_SUPPORT.OverDrive:
				_support = "Movement speed is 115%";
				break;
			case RANDOM_SUPPORT.SuperDrone:
				_support = "Drone's ability is 150%";
				break;
			}
		}
		return _support;
	}

	/// <summary>
	/// Uses the enum's integer value as an index into GameArchive's sprite array, so WEAPON_TYPE
	/// order must match the array order. Clamping makes a value past the end return the last sprite
	/// and a negative value the first.
	/// </summary>
	public static Sprite LoadWeaponSprite( WEAPON_TYPE _type )
	{
		int _typeNo = (int)_type;
		_typeNo = Mathf.Clamp ( _typeNo, 0, GameArchive.I.m_WeaponSprite.Length - 1 );
		return GameArchive.I.m_WeaponSprite [_typeNo];
	}

	public static Sprite LoadDroneSprite( DRONE_TYPE _type )
	{
		// The path is the drone icon folder plus the enum member name, so each icon asset must be
		// named exactly like its DRONE_TYPE member. LoadResource.LoadAt is called on every
		// request.
		string _path = ResourcePath.GetPath ( ResourcePath.RESOURCE_TYPE.IconDrone ) + _type.ToString ();
		return LoadResource.LoadAt<Sprite> ( _path );
	}

	/// <summary>
	/// Builds the list in cumulative tiers, where each _listNo level adds its drones on top of all
	/// lower tiers. The counts are 2 for 0, 4 for 1, 6 for 2, 8 for 3, 9 for 4 and 10 for 5 or
	/// more, and a negative _listNo returns an empty list. Entries appear in the order of the Add
	/// calls.
	/// </summary>
	public static List<int> GetDroneTypeArray( int _listNo )
	{
		List<int> _list = new List<int> ();
		if ( _listNo >= 0 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneNone );
			_list.Add ( (int)DRONE_TYPE.DroneDrain );	
		}
		if ( _listNo >= 1 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneBarrier );
			_list.Add ( (int)DRONE_TYPE.DroneTrigger );	
		}
		if ( _listNo >= 2 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneReflect );
			_list.Add ( (int)DRONE_TYPE.DroneMagnet );	
		}
		if ( _listNo >= 3 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneGun );
			_list.Add ( (int)DRONE_TYPE.DroneBit );	
		}
		if ( _listNo >= 4 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneBack );	
		}
		if ( _listNo >= 5 )
		{
			_list.Add ( (int)DRONE_TYPE.DroneBlast );	
		}
		return _list;
	}

	/// <summary>
	/// Chooses a candidate area list per enemy kind and returns one entry at random. Zako and all
	/// unlisted kinds, such as BossCircle, have only Free as a candidate.
	/// </summary>
	public static ENEMY_SPAWN_AREA GetRandomSpawnArea ( EnemyNo _enemyNo )
	{
		ENEMY_SPAWN_AREA[] _areaArray = null;
		switch ( _enemyNo )
		{
		case EnemyNo.Zako:
		default:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free };
			break;
		case EnemyNo.ZakoMove:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free };
			break;
		case EnemyNo.ZakoMoveHard:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free, ENEMY_SPAWN_AREA.PlayerPos };
			break;
		case EnemyNo.ZakoMoveFast:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free, ENEMY_SPAWN_AREA.RandomCorner };
			break;
		case EnemyNo.Warm:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free };
			break;
		case EnemyNo.Rotater:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Center };
			break;
		case EnemyNo.Rocket:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free, ENEMY_SPAWN_AREA.RandomLine };
			break;
		case EnemyNo.ZakoMoveAndStop:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free, ENEMY_SPAWN_AREA.PlayerPos, ENEMY_SPAWN_AREA.RandomLine };
			break;
		case EnemyNo.ZakoFreeMove:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free };
			break;
		case EnemyNo.LineMove:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.LoopLine };
			break;
		case EnemyNo.ComeEscape:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free, ENEMY_SPAWN_AREA.RandomLine };
			break;
		case EnemyNo.RandomEnemy:
			_areaArray = new ENEMY_SPAWN_AREA[]{ ENEMY_SPAWN_AREA.Free };
			break;
		}
		// The int overload of Random.Range excludes its upper bound, so every entry is equally
		// likely; for example, ZakoMoveAndStop's three areas are each picked one time in three.
		return _areaArray [Random.Range(0, _areaArray.Length)];
	}

	/// <summary>
	/// Unlike the getter-only values above, this is a plain public static field, so any code can
	/// change it at run time.
	/// </summary>
	public static float TIME_LONG_TAP_TRIGGER = 0.5F;

}
