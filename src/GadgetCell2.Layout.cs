/*
 * Builds the list row for one Gadget: a bold description line stacked above a grid whose wider
 * left column shows the custom3 text, with each label bound by property name to the cell's binding
 * context. The constructor builds the view tree once per cell. OnBindingContextChanged then runs
 * whenever a Gadget is attached, and on iOS only it grows the cell's Height in steps chosen by the
 * description's length. Every step and threshold is scaled through PMultiChange by App.PMulti.
 */
using System;
using Xamarin.Forms;

namespace Myapp
{
    public partial class GadgetCell2
	{

        /// <summary>
        /// Assigns View only after every child is in place, so the cell shows the finished
        /// StackLayout.
        /// </summary>
        public GadgetCell2 ()
		{
            // Device.OnPlatform takes its values in iOS, Android, Windows Phone order, so iOS and
            // Android share App.FNano and only Windows Phone gets App.FMicro.
            var nameLbl = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform<int>(App.FNano, App.FNano, App.FMicro),
                FontAttributes = FontAttributes.Bold
            };
            // The path names a property on the binding context, the same Gadget whose description
            // length OnBindingContextChanged reads.
            nameLbl.SetBinding(Label.TextProperty, "description");

            var apiLbl = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("42A5F5"),
                FontSize = Device.OnPlatform<int>(App.FFemto, App.FFemto, App.FPico),
                FontAttributes = FontAttributes.Bold
            };
            apiLbl.SetBinding(Label.TextProperty, "custom2");

            var markLbl = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.FromHex("EF5350"),
                FontSize = Device.OnPlatform<int>(App.FFemto, App.FFemto, App.FPico),
                FontAttributes = FontAttributes.Bold
            };
            markLbl.SetBinding(Label.TextProperty, "custom3");

            var mark1Lbl = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FontSize = Device.OnPlatform<int>(App.FFemto, App.FFemto, App.FPico),
                FontAttributes = FontAttributes.Bold
            };
            // Bound but never added to the layout, so it is not shown.
            mark1Lbl.SetBinding(Label.TextProperty, "substampx");

            // Star widths 2 and 1 split the grid's width into thirds: on a 300-wide grid the first
            // column gets 200 and the second gets 100.
            var logoGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.Transparent,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star)}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                }
            };

            // Only the first of the two columns is filled; the second column just holds space.
            logoGrid.Children.Add(markLbl, 0, 0);

            // A StackLayout stacks vertically by default, so the description sits above the grid,
            // with 5 of padding on every side.
            var layout = new StackLayout { Padding = new Thickness(5, 5, 5, 5) };

            layout.Children.Add(nameLbl);
            layout.Children.Add(logoGrid);

            View = layout;

        }

        protected override void OnBindingContextChanged()
        {
            // The base call passes the new context on to the cell's View and labels; the code
            // below reads BindingContext directly.
            base.OnBindingContextChanged();

            // Only iOS rows get their height grown here, based on how long the description text
            // is.
            if (Device.OS.Equals(TargetPlatform.iOS))
            {
                // A null context, a context that is not a Gadget, or a null description throws
                // before Height changes, and the empty catch leaves the row's height as it was.
                try
                {
                    Gadget item = (Gadget)BindingContext;
                    // The length thresholds are scaled too, so with factor 1, a description of 100
                    // characters adds 60 + 15 = 75.
                    if (item.description.Length > PMultiChange(120))
                    {
                        // Strict > comparisons, checked from the largest threshold down, put a
                        // boundary length in the lower bracket: at factor 1, exactly 120
                        // characters adds 60 + 15, not 75 + 15.
                        Height = Height + PMultiChange(75);
                    }
                    else if (item.description.Length > PMultiChange(80))
                    {
                        Height = Height + PMultiChange(60);
                    }
                    else if (item.description.Length > PMultiChange(40))
                    {
                        Height = Height + PMultiChange(45);
                    }
                    else
                    {
                        // At factor 1, forty characters or fewer, an empty description included,
                        // still gets 30 plus the 15 margin.
                        Height = Height + PMultiChange(30);
                    }

                    // A fixed extra margin is added in every case.
                    Height = Height + PMultiChange(15);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Multiplies by App.PMulti and casts to int, which truncates toward zero: at a factor of
        /// 1.5, 75 gives 112, not 113.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
    }
}
