/*
 * Builds a list row for a Brand-bound object: a bold description line, a grid holding the custom6
 * and custom7 values side by side in their own colours, and a small stamp line read from
 * substampx. Font sizes come from App's size constants through Device.OnPlatform. On iOS, when the
 * binding context arrives, the row height is set from the description length, with every threshold
 * and height scaled by App.PMulti through PMultiChange.
 */
using Xamarin.Forms;

namespace Myapp
{
    public class BrandCell2 : ViewCell
    {
        public BrandCell2()
        {
            // Device.OnPlatform takes iOS, Android and Windows Phone values in that order, so iOS
            // and Android share FMicro and only Windows Phone gets FSmall.
            var descriptionLabel = new Label{ VerticalTextAlignment = TextAlignment.Center,
                       HorizontalTextAlignment = TextAlignment.Start,
                       TextColor = Color.Black,
                    FontSize = Device.OnPlatform(App.FMicro,App.FMicro,App.FSmall),
                    FontAttributes = FontAttributes.Bold,
};
            descriptionLabel.SetBinding(Label.TextProperty,"description");

            var custom6Label = new Label{ VerticalTextAlignment = TextAlignment.Center,HorizontalTextAlignment = TextAlignment.Start,TextColor = Color.FromHex("42A5F5"),
                    FontSize = Device.OnPlatform(App.FNano,App.FNano,App.FMicro),
                    FontAttributes = FontAttributes.Bold,
};
            custom6Label.SetBinding(Label.TextProperty,"custom6");

            var custom7Label = new Label{ VerticalTextAlignment = TextAlignment.Center,HorizontalTextAlignment = TextAlignment.Start,TextColor = Color.FromHex("EF5350"),
                    FontSize = Device.OnPlatform(App.FNano,App.FNano,App.FMicro),
                    FontAttributes = FontAttributes.Bold,
};
            custom7Label.SetBinding(Label.TextProperty,"custom7");

            var stampLabel = new Label{ VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    TextColor = Color.Black,
                                        FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico),
                      FontAttributes = FontAttributes.Bold,
};
            // Bound to substampx, not stampx as in PesultCell, so the bound object must expose
            // that property name for the stamp to show.
            stampLabel.SetBinding(Label.TextProperty,"substampx");

            // Stacks the description, the value grid and the stamp vertically; in the grid the
            // star widths 1:2:1 give custom6 the first quarter and custom7 the middle half, with
            // nothing placed in the last quarter.
            View = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Children =
                {
                   descriptionLabel,
                 new Grid {BackgroundColor = Color.Transparent,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                RowDefinitions ={
                                    new RowDefinition{Height =new GridLength(1,GridUnitType.Star)},
                                    
                                },
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star)},new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)}
                                }, Children = { { custom6Label, 0, 0 }
                                    , { custom7Label, 1, 0 }}},
               
                stampLabel
                    
                },
            
            };
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Only iOS sets an explicit height; Android rows get the fixed RowHeight set in
            // ListBrand2. A BindingContext that is not a Brand, or a null description, throws
            // inside the try and leaves Height unchanged.
            if (Device.OS == TargetPlatform.iOS)
            {
                try
                {
                    var item = (Brand)BindingContext;

                    if (item.description.Length > PMultiChange(90))
                    {
                        this.Height = PMultiChange(100);
                    }
                    else if (item.description.Length > PMultiChange(60))
                    {
                        this.Height = PMultiChange(80);
                    }
                    else if (item.description.Length > PMultiChange(30))
                    {
                        this.Height = PMultiChange(60);
                    }
                    else
                    {
                        this.Height = PMultiChange(40);
                    }
                    // The scaled 30 is added after the band is chosen: with PMulti 1.0, a
                    // 45-character description passes 30 but not 60, gets 60, and ends at 90.
                    this.Height = this.Height + PMultiChange(30);
                }
                catch { }
            }
        }
        /// <summary>
        /// The int cast truncates, so with PMulti 1.25 a source of 30 gives 37.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }

    }
}
