/*
 * Draws a store row as one bold label bound to custom3, tinted orange when the store's link text
 * is not empty.
 */
using System;

using Xamarin.Forms;

namespace Myapp
{
    public class StoreCell : ViewCell
	{
		public StoreCell()
		{
            // Device.OnPlatform takes App.FPico on iOS and Android and App.FNano on Windows Phone.
            Label nameLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FPico, App.FPico, App.FNano),
                FontAttributes = FontAttributes.Bold
            };
            nameLabel.SetBinding(Label.TextProperty, new Binding("custom3"));

            StackLayout horizontalLayout = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5)
            };
            horizontalLayout.Children.Add(nameLabel);

            View = horizontalLayout;
		}

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            Store store = (Store)BindingContext;
            // A cell can be reused for another store, so the highlight of the last one is cleared.
            this.View.BackgroundColor = Color.Default;
            try
            {
                // A null link throws here, and the catch leaves the default background.
                if (store.link.Length > 0)
                {
                    this.View.BackgroundColor = Color.FromHex("FFA726");
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Scales a size by App.PMulti; the cast drops any fraction.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
