/*
 * Contract with two parameterless calls; ListGadget2 resolves it through DependencyService to run
 * both.
 */
namespace Myapp
{
    public interface IMyadmobinter
    {
        void Show();
        void ShowMe();
    }

}
