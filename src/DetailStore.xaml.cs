/*
 * Runs one timed multiple-choice exam over the questions that share the bound item's brand and
 * gadget. OnBindingContextChanged loads the question list, the question count and the time limit,
 * and starts a one-second countdown. OnAppearing shows the current question. Buttons 1 to 5 save
 * or remove an answer for that question in AnswerDatabase, and Buttons 6 and 9 step through the
 * questions. Button 7 opens ListStore, which sends "Order" back to jump to a question. Button 8
 * stops the clock, scores the answers, saves a result row and clears every stored answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using SQLite.Net;

using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;

namespace Myapp
{
    public partial class DetailStore : ContentPage
    {
        Label storeLabel, counterLabel;
        /// <summary>
        /// countTimer is the number of seconds left in the exam. orderItem is the 1-based number of
        /// the question shown, matched against Store.pricenew, and it stays between 1 and totalItem
        /// when stepped with Buttons 6 and 9.
        /// </summary>
        int countTimer, totalItem, orderItem, wItem, hItem, tCount, orderMode, totalMode;
        Gadget parentItem;
        Store myItem;
        Mywebview storeView, infoView, imgView;
        bool isSound, isText, isPlay, isDraw, isArti;
        HtmlView storeHtml, infoHtml;

        /// <summary>
        /// The questions are filled once per binding context; ReadItem searches this list instead
        /// of querying the database on each step.
        /// </summary>
        List<Store> myStore;
        string mTitle, mButton, mBookmark;
        Image storeImage;

        public DetailStore()
        {
            InitializeComponent();
            Title = "Informasi";
            // WinPhone shows the question picture in an Image inside a ScrollView, and the other
            // platforms use a web view fed with HTML. DisplayImage branches on the same test, so
            // only the control made here is ever touched.
            if (Device.OS == TargetPlatform.WinPhone)
            {
                storeImage = new Image
                {
                    BackgroundColor = Color.Transparent,
                    Aspect = Aspect.AspectFit
                };
                var scrollView = new ScrollView
                {
                    Content = new StackLayout
                    {
                        Children = {
                            storeImage
                        }
                    }
                };
                Layout1.Children.Add(scrollView);
            }
            else
            {
                imgView = new Mywebview
                {
                    WidthRequest = App.WebviewW,
                    HeightRequest = App.WebviewH4,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Layout1.Children.Add(imgView);
            }

            storeLabel = new Label
            {
                YAlign = TextAlignment.Center,
                XAlign = TextAlignment.Center,
                TextColor = Color.White,
                Font = Device.OnPlatform(
                    Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold),
                    Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold),
                    Font.SystemFontOfSize(App.FLarge, FontAttributes.Bold)
                ),
                Text = "0/0"
            };
            counterLabel = new Label
            {
                YAlign = TextAlignment.Center,
                XAlign = TextAlignment.Center,
                TextColor = Color.White,
                Font = Device.OnPlatform(
                    Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold),
                    Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold),
                    Font.SystemFontOfSize(App.FLarge, FontAttributes.Bold)
                ),
                Text = "0:0:0"
            };
            var backImage = new Grid
            {
                Padding = new Thickness(10, Device.OnPlatform<int>(10, 10, 10), 10, Device.OnPlatform<int>(10, 10, 10)),
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions = {
                    new RowDefinition {
                        Height = new GridLength (1, GridUnitType.Star)
                    }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)}
                }
            };
            backImage.Children.Add(storeLabel, 0, 0);
            backImage.Children.Add(counterLabel, 1, 0);
            Layout2.Children.Add(backImage);

            // BDBDBD marks an unselected answer button and 42A5F5 a chosen one. ButtonCheck reads
            // the state back from the colour, so Buttons 1 to 5 must start with exactly this
            // value.
            Button1.BackgroundColor = Color.FromHex("BDBDBD");
            Button2.BackgroundColor = Color.FromHex("BDBDBD");
            Button3.BackgroundColor = Color.FromHex("BDBDBD");
            Button4.BackgroundColor = Color.FromHex("BDBDBD");
            Button5.BackgroundColor = Color.FromHex("BDBDBD");
            Button6.BackgroundColor = Color.FromHex("66BB6A");
            Button7.BackgroundColor = Color.FromHex("42A5F5");
            Button8.BackgroundColor = Color.FromHex("EF5350");
            Button9.BackgroundColor = Color.FromHex("66BB6A");

            Button1.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button2.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button3.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button4.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button5.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button6.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button7.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button8.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);
            Button9.Font = Font.SystemFontOfSize(App.FMedium, FontAttributes.Bold);

            Button1.Clicked += Button1_Click;
            Button2.Clicked += Button2_Click;
            Button3.Clicked += Button3_Click;
            Button4.Clicked += Button4_Click;
            Button5.Clicked += Button5_Click;
            Button6.Clicked += Button6_Click;
            Button7.Clicked += Button7_Click;
            Button8.Clicked += Button8_Click;
            Button9.Clicked += Button9_Click;

            // The exam starts on the first question.
            orderItem = 1;
            if (Helpers.Settings.BuyApp.Contains("Buy"))
            {

            }
            else
            {
                // The interstitial shows only when the counter is a multiple of the modulus. With
                // a modulus of 3, counts 0, 3, 6 show it and 1, 2, 4 do not. The counter is raised
                // after the test, so each opening of this page advances it once.
                if (Helpers.Settings.ShowAds % Myconstants.admobinter_mod == 0)
                {
                    DependencyService.Get<IMyadmobinter>().Show();
                }
                Helpers.Settings.ShowAds++;
            }

            // ListStore sends the chosen question number. On Android the page is refreshed at
            // once; elsewhere the new orderItem is shown by the next OnAppearing, which also calls
            // ReadItem.
            MessagingCenter.Subscribe<ListStore, int>(this, "Order", (sender, order) =>
            {
                orderItem = order;
                if (Device.OS == TargetPlatform.Android)
                {
                    DisplayCounter(countTimer);
                    ReadItem();
                }
            });
        }

        protected override void OnBindingContextChanged()
        {
            // BindingContext must be a non-null Gadget, or the cast and the member reads below
            // throw.
            parentItem = (Gadget)BindingContext;
            wItem = App.WebviewW;
            hItem = App.WebviewH4;

            totalItem = App.StoreDatabase.GetCountBrand(parentItem.brand, parentItem.gadget);
            // image1 holds the time limit in minutes as text, so "90" gives 5400 seconds. Text
            // that is not a whole number makes int.Parse throw.
            countTimer = int.Parse(parentItem.image1) * 60;

            myStore = App.StoreDatabase.GetItemsKeyon(parentItem.brand, parentItem.gadget);

            // The timer ticks once a second and stops itself only when countTimer reaches 0.
            // Setting countTimer to 0 elsewhere (Selesai, or the page closing) ends it on the next
            // tick. Each binding-context change starts another timer.
            Device.StartTimer(new TimeSpan(0, 0, 1), () =>
            {
                if (countTimer == 0)
                {
                    return false;
                }
                countTimer--;
                // The label is updated on the main thread, because it is a UI element.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayCounter(countTimer);
                });
                return true;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The flag is set on every appearance and read by OnDisappearing to decide whether to
            // call ShowMe.
            Helpers.Settings.ShowMe = true;
            DisplayCounter(countTimer);
            ReadItem();
        }

        protected override void OnDisappearing()
        {
            if (Helpers.Settings.ShowMe)
            {
                DependencyService.Get<IMyadmobinter>().ShowMe();
            }
            // A page closed, not only covered by Daftar, stops its countdown and its "Order" messages.
            if (!Navigation.ModalStack.Contains(this))
            {
                countTimer = 0;
                MessagingCenter.Unsubscribe<ListStore, int>(this, "Order");
            }
            base.OnDisappearing();
        }

        #region BUTTONCLICK
        void Button1_Click(object sender, EventArgs e)
        {
            ButtonCheck(sender, "A");
        }
        void Button2_Click(object sender, EventArgs e)
        {
            ButtonCheck(sender, "B");
        }
        void Button3_Click(object sender, EventArgs e)
        {
            ButtonCheck(sender, "C");
        }
        void Button4_Click(object sender, EventArgs e)
        {
            ButtonCheck(sender, "D");
        }
        void Button5_Click(object sender, EventArgs e)
        {
            ButtonCheck(sender, "E");
        }
        void Button6_Click(object sender, EventArgs e)
        {
            // The question number only goes down while it is above 1. ReadItem clears isDraw again
            // after drawing.
            if (orderItem > 1)
            {
                orderItem--;
                isDraw = true;
                ReadItem();
            }
        }
        void Button7_Click(object sender, EventArgs e)
        {
            // The list page gets the same Gadget so it can list the same question set, and the
            // countdown keeps running while it is open.
            ListStore page = new ListStore();
            page.BindingContext = parentItem;
            Navigation.PushModalAsync(page);
        }
        async void Button8_Click(object sender, EventArgs e)
        {
            // Setting countTimer to 0 stops the timer on its next tick and freezes the clock.
            countTimer = 0;
            int icor = App.StoreDatabase.GetCountAnswerRight(parentItem.brand, parentItem.gadget);
            int iwro = App.StoreDatabase.GetCountAnswerFalse(parentItem.brand, parentItem.gadget);
            // Unanswered questions are those with neither a right nor a wrong answer. Wrong
            // answers subtract points. With 10 questions, 6 right, 2 wrong, benar 4 and salah 1,
            // there are 2 empty and the score is 24 - 2 = 22.
            int iempty = totalItem - icor - iwro, pscore = icor * Myconstants.benar - iwro * Myconstants.salah;
            // The percentages use integer division and truncate. With the example above, 2200 / 40
            // gives 55, and right, wrong and empty give 60, 20 and 20. A totalItem of 0 throws
            // DivideByZeroException here.
            int ptot = (pscore * 100) / (totalItem * Myconstants.benar);
            int pcor = (icor * 100) / totalItem, pwro = (iwro * 100) / totalItem, pempty = (iempty * 100) / totalItem;
            await DisplayAlert("Ujian Selesai", "Nilai Total Ujian Anda=" + ptot + "% (" + pscore + ")\n" + "Benar:" + pcor + "% (" + icor + ")\nSalah:" + pwro + "% (" + iwro + ")\nKosong:" + pempty + "% (" + iempty + ")", "OK");
            Pesult tPesult = new Pesult();
            // Result ids are numbered in sequence from the current row count.
            tPesult.itemid = App.PesultDatabase.GetCount() + 1;
            tPesult.brand = parentItem.brand; tPesult.gadget = parentItem.gadget;
            tPesult.pricenew = pscore; tPesult.image1 = icor.ToString(); tPesult.image2 = iwro.ToString(); tPesult.image3 = iempty.ToString();
            App.PesultDatabase.SaveItem(tPesult);
            App.PesultDatabase.UpdateStamp();
            // Answers are removed only after the counts above have been read and the result saved,
            // so the next exam starts with no stored answers.
            App.AnswerDatabase.DeleteAll();
            Navigation.PopModalAsync();
        }
        void Button9_Click(object sender, EventArgs e)
        {
            if (orderItem < totalItem)
            {
                orderItem++;
                isDraw = true;
                ReadItem();
            }
        }
        #endregion

        private void ButtonCheck(object sender, string answer)
        {
            // The sender's colour tells whether this answer is already chosen. If it is
            // unselected, all five buttons are reset, this one is marked, and an Answer keyed by
            // the question number is saved. Pressing a chosen button again unmarks it and deletes
            // that question's answer.
            Button mb = (Button)sender;
            if (mb.BackgroundColor.Equals(Color.FromHex("BDBDBD")))
            {
                Button1.BackgroundColor = Color.FromHex("BDBDBD"); Button2.BackgroundColor = Color.FromHex("BDBDBD");
                Button3.BackgroundColor = Color.FromHex("BDBDBD"); Button4.BackgroundColor = Color.FromHex("BDBDBD");
                Button5.BackgroundColor = Color.FromHex("BDBDBD");
                mb.BackgroundColor = Color.FromHex("42A5F5");
                Answer tAnswer = new Answer(orderItem, answer);
                App.AnswerDatabase.SaveItem(tAnswer);
            }
            else
            {
                mb.BackgroundColor = Color.FromHex("BDBDBD");
                App.AnswerDatabase.DeleteItem(orderItem);
            }
        }

        #region FUNCTIONS
        private void ReadItem()
        {
            // Find returns null when no question has this number. DisplayItem then throws on
            // item.pricenew.
            myItem = myStore.Find(x => x.pricenew == orderItem);
            DisplayItem(myItem);
            isDraw = false;
        }

        private void DisplayItem(Store item)
        {
            Title = "Soal " + item.pricenew;
            storeLabel.Text = "Soal " + item.pricenew + "/" + totalItem;
            // DisplayButton relies on the question number matching the orderItem key used when
            // answers were saved.
            DisplayButton(item.pricenew);

            var tPath = DependencyService.Get<IMypath>();
            // The folder is brand plus gadget, and the file adds the item's store value and
            // ".png". For example, brand "X", gadget "Y" and store "3" give folder "XY" and file
            // "XY3.png".
            DisplayImage(tPath.GetImage(item.brand + item.gadget, item.brand + item.gadget + item.store + ".png"));
        }

        private void DisplayButton(int itemid)
        {
            Button1.BackgroundColor = Color.FromHex("BDBDBD"); Button2.BackgroundColor = Color.FromHex("BDBDBD");
            Button3.BackgroundColor = Color.FromHex("BDBDBD"); Button4.BackgroundColor = Color.FromHex("BDBDBD");
            Button5.BackgroundColor = Color.FromHex("BDBDBD");
            // For a question with no stored answer, any exception from the lookup or from reading
            // link is swallowed. All five buttons then keep the unselected colour set just above.
            try
            {
                Answer tAnswer = App.AnswerDatabase.GetItem(itemid);
                if (tAnswer.link.Equals("A"))
                {
                    Button1.BackgroundColor = Color.FromHex("42A5F5");
                }
                else if (tAnswer.link.Equals("B"))
                {
                    Button2.BackgroundColor = Color.FromHex("42A5F5");
                }
                else if (tAnswer.link.Equals("C"))
                {
                    Button3.BackgroundColor = Color.FromHex("42A5F5");
                }
                else if (tAnswer.link.Equals("D"))
                {
                    Button4.BackgroundColor = Color.FromHex("42A5F5");
                }
                else if (tAnswer.link.Equals("E"))
                {
                    Button5.BackgroundColor = Color.FromHex("42A5F5");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The seconds are split into hours, minutes and seconds without zero padding, so 3725
        /// gives 1:2:5.
        /// </summary>
        private void DisplayCounter(int counter)
        {
            int hour = counter / 3600, minute = (counter - (hour * 3600)) / 60;
            int second = counter - (hour * 3600) - (minute * 60);
            counterLabel.Text = hour.ToString() + ":" + minute.ToString() + ":" + second.ToString();
        }

        private void DisplayImage(string imageuri)
        {
            try
            {
                // The image is scaled to the web view width taken from App.WebviewW. The HTML is
                // built on every platform but used only by the web-view branch.
                string htmlstr = "<html><body><center><img src='" + imageuri + "' width='" + wItem + "' style='vertical-align:text-top;' /></center></body></html>";

                if (Device.OS == TargetPlatform.WinPhone)
                {
                    storeImage.Source = imageuri;
                }
                else
                {
                    imgView.Source = new HtmlWebViewSource
                    {
                        Html = htmlstr
                    };
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The product is cast to int, which truncates toward zero, so 7 with a multiplier of 1.5
        /// gives 10.
        /// </summary>
        int PMultiChange(int source)
        {
            return (int)(source * App.PMulti);
        }
        #endregion
    }
}
