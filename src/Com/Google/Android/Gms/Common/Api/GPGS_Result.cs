/*
 * Declares a result type that exposes a Status and a callback interface that receives such a
 * result.
 */
using Com.Google.Android.Gms.Common.Api;
using System.Runtime.CompilerServices;

namespace Com.Google.Android.Gms.Common.Api
{
    public interface Result
    {
        Status getStatus();
    }

    public interface ResultCallback<R> where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
