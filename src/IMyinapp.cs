/*
 * Contract with two parameterless calls, one to buy and one to restore.
 */
namespace Myapp
{
    public interface IMyinapp
    {
        void BuyMe();
        void RestoreMe();
    }
}
