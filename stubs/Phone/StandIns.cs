// Stand-ins for the ad network (AdMob interstitials), the app store's billing and the analytics
// service, which the phone would bring: each only tells on the phone's screen what it was asked.
// Billing answers unpaid: nothing here sets Settings.BuyApp.
using Myapp;

namespace Stubs
{
    public class AdStandIn : IMyadmobinter
    {
        public void Show() => Phone.Note("[ad] interstitial shown");
        public void ShowMe() => Phone.Note("[ad] leaving-page ad shown");
    }

    public class InappStandIn : IMyinapp
    {
        public void BuyMe() => Phone.Note("[billing] purchase not completed: unpaid");
        public void RestoreMe() => Phone.Note("[billing] no purchase to restore: unpaid");
    }

    public class AnalyticsStandIn : IGAService
    {
        public void Track_App_Page(string PageNameToTrack) => Phone.Note("[analytics] page " + PageNameToTrack);
        public void Track_App_Event(string GAEventCategory, string EventToTrack) => Phone.Note("[analytics] event " + GAEventCategory + " " + EventToTrack);
        public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException) => Phone.Note("[analytics] exception " + ExceptionMessageToTrack);
    }
}
