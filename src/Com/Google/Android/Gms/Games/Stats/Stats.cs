using Com.Google.Android.Gms.Common.Api;
using UnityEngine;


namespace Com.Google.Android.Gms.Games.Stats {
  public interface Stats {
    /// <summary>
    /// forceReload is passed through to the platform call that loads player stats.
    /// </summary>
    PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient apiClient, bool forceReload);
  }
}
