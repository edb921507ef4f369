/*
 * Declares a result contract whose only member returns the Status of an operation.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;


namespace Com.Google.Android.Gms.Common.Api {
// Java file: com/google/android/gms/common/api/Result.java
public interface Result {
    Com.Google.Android.Gms.Common.Api.Status getStatus();
}
}
