using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Myapp
{
	public partial class GadgetCell2 : ViewCell
	{
    }
}
