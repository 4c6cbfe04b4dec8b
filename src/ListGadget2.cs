/*
 * Loads the page's XAML and looks up six named controls into fields. The fields stay null until
 * the constructor calls InitializeComponent.
 */
using Myapp.Helpers;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace Myapp
{
	public partial class ListGadget2 : ContentPage
	{
        private ActivityIndicator Indi2;
        private SearchBar Search1;
        private ListView List1;
        private AbsoluteLayout stackLoading;
        private ActivityIndicator Indi1;
        private Label labelLoading;

        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ListGadget2));
            Indi2 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "Indi2");
            Search1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.SearchBar>(this, "Search1");
            List1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "List1");
            stackLoading = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.AbsoluteLayout>(this, "stackLoading");
            Indi1 = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ActivityIndicator>(this, "Indi1");
            labelLoading = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "labelLoading");
        }

    }
}
