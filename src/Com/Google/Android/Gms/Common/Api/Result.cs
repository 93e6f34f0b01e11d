/*
 * Contract for an operation result that reports its outcome as a Status.
 */
using Com.Google.Android.Gms.Common.Api;
using UnityEngine;


namespace Com.Google.Android.Gms.Common.Api {
  public interface Result {
    Status getStatus();
  }
}
