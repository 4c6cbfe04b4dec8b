/*
 * Builds a list row for a Pesult-bound object: bold brand and gadget lines, a grid of four equal
 * columns showing custom2 to custom5, each in its own colour, and a plain stamp line from stampx.
 * Font sizes are picked per platform from App's constants. On iOS, once the binding context is
 * set, the row height is chosen from the gadget text length in four bands and a fixed margin is
 * added, with every number scaled by App.PMulti through PMultiChange.
 */
using Xamarin.Forms;

namespace Myapp
{
    public class PesultCell : ViewCell
    {
        public PesultCell()
        {
            // Brand uses the smaller size pair (FNano/FMicro) and gadget the larger one
            // (FMicro/FSmall), so the gadget line is the largest text in the row.
            var brandLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FNano,App.FNano,App.FMicro), FontAttributes = FontAttributes.Bold
            };
            brandLabel.SetBinding(Label.TextProperty, "brand");

            var gadgetLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("42A5F5"),
                FontSize = Device.OnPlatform(App.FMicro,App.FMicro,App.FSmall), FontAttributes = FontAttributes.Bold
            };
            gadgetLabel.SetBinding(Label.TextProperty, "gadget");

            // custom2 through custom5 share the smallest size pair, FFemto on iOS and Android and
            // FPico on Windows Phone, so four values fit in quarter-width columns.
            var custom2Label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("66BB6A"),
                FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico), FontAttributes = FontAttributes.Bold
            };
            custom2Label.SetBinding(Label.TextProperty, "custom2");

            var custom3Label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("66BB6A"),
                FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico), FontAttributes = FontAttributes.Bold
            };
            custom3Label.SetBinding(Label.TextProperty, "custom3");

            var custom4Label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("EF5350"),
                FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico), FontAttributes = FontAttributes.Bold
            };
            custom4Label.SetBinding(Label.TextProperty, "custom4");

            var custom5Label = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("FFA726"),
                FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico), FontAttributes = FontAttributes.Bold
            };
            custom5Label.SetBinding(Label.TextProperty, "custom5");

            // Unlike the other labels, the stamp is not bold.
            var stampLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform(App.FFemto,App.FFemto,App.FPico)
            };
            stampLabel.SetBinding(Label.TextProperty, "stampx");

            // Each grid column is 1 star wide, so each custom label gets a quarter of the grid's
            // width; the single star row fills the grid's height.
            View = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Children =
                {
                    brandLabel,
                    gadgetLabel,
                    new Grid {BackgroundColor = Color.Transparent,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                HorizontalOptions = LayoutOptions.StartAndExpand,
                                RowDefinitions ={
                                    new RowDefinition{Height =new GridLength(1,GridUnitType.Star)},
                                    
                                },
                                ColumnDefinitions =
                                {
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                                }, Children = {
                                    { custom2Label, 0, 0 },
                                    { custom3Label, 1, 0 },
                                    { custom4Label, 2, 0 },
                                    { custom5Label, 3, 0 },
                                }},
                    stampLabel
                    
                },
            
            };
        }
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Only iOS gets an explicit height here. A context that is not a Pesult, or a null
            // gadget, throws inside the try and leaves Height as it was.
            if (Device.OS == TargetPlatform.iOS)
            {
                try
                {
                    var item = (Pesult)BindingContext;

                    // Thresholds and heights are both scaled by App.PMulti, so with PMulti 1.5 a
                    // 100-character gadget is under 90*1.5=135 but over 60*1.5=90, and gets
                    // 80*1.5=120.
                    if (item.gadget.Length > PMultiChange(90))
                    {
                        this.Height = PMultiChange(100);
                    }
                    else if (item.gadget.Length > PMultiChange(60))
                    {
                        this.Height = PMultiChange(80);
                    }
                    else if (item.gadget.Length > PMultiChange(30))
                    {
                        this.Height = PMultiChange(60);
                    }
                    else
                    {
                        // Gadget text of 30 scaled characters or fewer, including empty text,
                        // falls into this smallest band.
                        this.Height = PMultiChange(40);
                    }
                    // The margin here is a scaled 40, not the 30 used in BrandCell2; continuing
                    // the example above with PMulti 1.5, 120 plus 40*1.5=60 gives a Height of 180.
                    this.Height = this.Height + PMultiChange(40);
                }
                catch { }
            }
        }
        /// <summary>
        /// The int cast truncates, so with PMulti 1.5 a source of 31 gives 46 (46.5 cut down).
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }

    }
}
