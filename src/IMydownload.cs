/*
 * Download contract taking a URL string; one overload also carries a Message.
 */
namespace Myapp
{
    public interface IMydownload
    {
        void DownloadMe(string urlfile);
        void DownloadNow(string urlfile);
        void DownloadNow(string urlfile, Message message);
    }

}
