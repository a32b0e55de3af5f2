/*
 * Result carries a Status that callers read through getStatus.
 */
using UnityEngine;


namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }
}
