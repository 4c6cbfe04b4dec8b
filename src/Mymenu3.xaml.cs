/*
 * Page whose content comes entirely from its XAML.
 */
using Xamarin.Forms;

namespace Myapp
{
	public partial class Mymenu3 : ContentPage
	{
		public Mymenu3()
		{
			InitializeComponent();
		}
	}
}
