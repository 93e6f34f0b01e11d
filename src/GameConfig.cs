using UnityEngine;

/// <summary>
/// Game-wide balance values and the ad ids. The ad ids are assignable: ThePlaformManager sets them
/// for its platform in Awake.
/// </summary>
public static class GameConfig
{
	// Coins of a level: waves x (unit - waves), see TheLevel.
	public const int UNIT_COIN_FOR_EATCH_WAVE_OF_LEVEL = 40;

	// Where pooled and finished objects are parked, far off screen.
	public static readonly Vector2 SAFE_POSTION = new Vector2(500, 500);

	// Cooldown of each support skill, in seconds of play.
	public const float TIME_DELAY_SKILL_FREEZE = 20.0f;
	public const float TIME_DELAY_SKILL_EXPLOISION = 15.0f;
	public const float TIME_DELAY_SKILL_UPGRADE = 30.0f;
	public const float TIME_DELAY_SKILL_THUNDER = 15.0f;

	public const int GIFT_COIN_WHEN_KILLED_ENEMY = 5;

	// Health an enemy gains for each wave already played.
	public const int UNIT_MINI_LEVEL_BLOOD = 5;

	// Hearts left out of this maximum give the stars of a victory.
	public const int MAX_BLOOD_OF_PLAYER = 20;
	public const float PERCENT_1_STARS = 0.3f;
	public const float PERCENT_3_STARS = 0.8f;

	public static string ID_ADMOB_BANNER = "ca-app-pub-0000000000000000/0000000000";
	public static string ID_ADMOB_INTERSTITIAL = "ca-app-pub-0000000000000000/0000000001";
	public static string ID_ADMOB_REWARDED_VIDEO = "ca-app-pub-0000000000000000/0000000002";
}
