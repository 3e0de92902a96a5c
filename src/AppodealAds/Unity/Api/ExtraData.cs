/*
 * String key constant used to tag extra data with an AppsFlyer ID.
 */
namespace AppodealAds.Unity.Api
{
    public class ExtraData
    {
        public static string APPSFLYER_ID = "appsflyer_id";
    }
}
