// Stand-in for Google Play services' Com.Google.Android.Gms.Common.Api.Status (outside code): the result status that Result names.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
