/*
 * Contract for tracking page views, categorized events and exceptions, with a flag marking fatal
 * ones.
 */
namespace Myapp
{
    public interface IGAService
    {

        void Track_App_Page(string PageNameToTrack);
        void Track_App_Event(string GAEventCategory, string EventToTrack);
        void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException);

    }

}
