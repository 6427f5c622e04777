/*
 * Download client whose listener registration only logs a message and keeps nothing.
 */
using AnyThinkAds.Api;
using AnyThinkAds.Common;
namespace AnyThinkAds
{
    class UnityDownloadClient:IATDownloadClient
    {
        public void setListener(ATDownloadAdListener listener){
            UnityEngine.Debug.Log("Must run on Android platform");
        }
    }
}
