/*
 * Declares a callback that receives one result, whose type must implement Result, through
 * onResult.
 */
using GooglePlayGames.OurUtils;
using UnityEngine;


namespace Com.Google.Android.Gms.Common.Api {
// Java file: com/google/android/gms/common/api/ResultCallback.java
public interface ResultCallback<R>
 where R : Com.Google.Android.Gms.Common.Api.Result
{
    void onResult(R arg_Result_1) ;
}
}
