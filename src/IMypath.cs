/*
 * Path contract; ListGadget2 branches on CheckFile results for folder and archive paths.
 */
namespace Myapp
{
    public interface IMypath
    {
        string GetImage(string foldername, string filename);
        bool CheckFile(string filename);
    }

}
