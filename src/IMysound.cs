/*
 * Contract with a single call that plays something named by a file name.
 */
namespace Myapp
{
    public interface IMysound
    {
        void Play(string filename);
    }
}
