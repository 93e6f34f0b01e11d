/*
 * Result of loading player stats, carrying its Status plus a PlayerStats object.
 */
using Com.Google.Android.Gms.Common.Api;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats {
	public interface Stats_LoadPlayerStatsResult : Result {
		PlayerStats getPlayerStats ();
	}
}
