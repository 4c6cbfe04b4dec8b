/*
 * Walks the screens reached from the root page's toolbar through the simulated phone. The tests
 * cover study mode, the score board and its filter, the Cek Source search and its path into a
 * package, About with rating, sharing and buying, and the Others app list. Each test starts its
 * own phone and checks the screen text. Several tests first finish exams, as ExamTests does, to
 * create score rows or to come back to a screen.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Myapp.Helpers;
using Xunit;

namespace Myapp.Tests
{
    /// <summary>The screens opened from the root page's toolbar.</summary>
    public class ScreenTests
    {
        [Fact]
        public void Study_mode_shows_each_question_once_in_a_new_order_with_the_right_answer_blue()
        {
            var phone = Harness.Start(out _);
            // The start fetched every package already: the study list finds none newer, and lists them.
            var screen = phone.Do("press Belajar Soal");
            Assert.Contains("=== Paket Belajar ===", screen);
            Assert.DoesNotContain("ALERT", screen);
            screen = phone.Type("tap 1", "tap 1", "No");
            Assert.DoesNotContain("Updating...", screen);
            screen = phone.Type("tap 1", "Yes");
            // Study mode has no Daftar button, unlike the exam screen.
            Assert.DoesNotContain("[Daftar]", screen);

            // Right letters of tpa1 by image: 01 B, 02 D, 03 A, 04 C.
            var right = new[] { "B", "D", "A", "C" };
            // Since the order is shuffled, each question shown is identified by the image number
            // in its file name, and the right letter for that image must be the blue one; the four
            // sorted numbers must be 1 to 4, so each question appears once.
            var seen = Enumerable.Range(1, 4).Select(n =>
            {
                // The first question is the screen that Yes opened; later ones come from pressing
                // >.
                var shown = n == 1 ? screen : phone.Do("press >");
                Assert.Contains("Soal " + n + "/4", shown);
                var image = int.Parse(Regex.Match(shown, @"tnitpa10(\d)\.png").Groups[1].Value);
                Assert.Contains("[" + right[image - 1] + "] #42A5F5", shown);
                return image;
            }).ToList();
            Assert.Equal(new[] { 1, 2, 3, 4 }, seen.OrderBy(i => i));

            // In study mode Selesai leads back to the TNI package page.
            Assert.Contains("=== Paket Tryout TNI ===", phone.Do("press Selesai"));
        }

        [Fact]
        public void Score_board_lists_results_newest_first_and_filters_by_exam_description()
        {
            var phone = Harness.Start(out _);
            phone.OpenExam(1, 1);
            // Pressing B answers tpa1 question 1 rightly and leaves three empty, giving Nilai 5;
            // the polri pu1 exam is finished untouched, giving Nilai 0 with four empty.
            phone.Type("press B", "press Selesai", "OK", "back");
            phone.OpenExam(2, 1);
            phone.Type("press Selesai", "OK", "back");

            var screen = phone.Do("press Papan Nilai");
            Assert.Contains("=== Papan Nilai ===", screen);
            // The polri result, saved second, is listed first, and the pattern allows any text
            // after each row's last bar.
            Assert.Matches(@"1\. polri \| pu1 \| Nilai:0 \| Benar:0 \| Salah:0 \| Kosong:4 \|[^\n]*\n2\. tni \| tpa1 \| Nilai:5 \| Benar:1 \| Salah:0 \| Kosong:3", screen);
            // Typing "potensi" keeps the tni tpa1 row, whose exam description is "Tes Potensi" in
            // other letter case, and drops the polri row.
            screen = phone.Do("type potensi");
            Assert.Contains("1. tni | tpa1", screen);
            Assert.DoesNotContain("polri", screen);
        }

        [Fact]
        public void Cek_Source_finds_questions_on_the_server_and_opens_their_exam_through_its_package()
        {
            // A fresh folder: no exam was opened before.
            var phone = Harness.Start(out _);
            // Searching "pu" lists the four pu1 questions fetched from the server and no fifth
            // entry.
            var screen = phone.Type("press Cek Source", "type pu", "search");
            Assert.Contains("=== Pencarian ===", screen);
            Assert.Contains("4. 4. Lagu kebangsaan", screen);
            Assert.DoesNotContain("5.", screen);
            // After the search, typing narrows the fetched list: "pu1" keeps question 1 and "tpa"
            // keeps none, though tpa1 questions exist on the server.
            Assert.Contains("1. 1. Ibu kota", phone.Do("type pu1"));
            Assert.DoesNotContain("1. 1.", phone.Do("type tpa"));

            screen = phone.Type("type pu", "tap 1");
            // Tapping a found question opens its package, POLRI, rather than the question.
            Assert.Contains("=== Paket Tryout POLRI ===", screen);
            Assert.Contains("1. Pengetahuan Umum 1 | 60 menit", screen);
            screen = phone.Type("tap 1", "Yes");
            Assert.Contains("Soal 1/4", screen);
            // The pu1 exam runs 60 minutes, shown as 1:0:0.
            Assert.Contains("1:0:0", screen);
            Assert.Contains("polripu101.png", screen);
            // After the exam, back returns to the search page, whose list still opens the package.
            Assert.Contains("=== Pencarian ===", phone.Type("press Selesai", "OK", "back"));
            Assert.Contains("=== Paket Tryout POLRI ===", phone.Do("tap 1"));
        }

        [Fact]
        public void About_rates_shares_and_hands_the_purchase_to_billing_and_nothing_becomes_paid()
        {
            var phone = Harness.Start(out _);
            Assert.Contains("[Share]", phone.Do("press About"));
            var screen = phone.Do("press Rate This App");
            Assert.Contains("open: market://details?id=com.lanvalor.tryoutpolri", screen);
            Assert.Contains("=== About ===", screen);
            screen = phone.Do("press Share");
            Assert.Contains("[share] " + Myconstants.status_droid + " " + Myconstants.link_droid, screen);
            Assert.Contains("=== About ===", screen);
            screen = phone.Do("press Remove Ads");
            // Billing reports the purchase not completed, so nothing is recorded in
            // Settings.BuyApp and the ad below still shows.
            Assert.Contains("[billing] purchase not completed: unpaid", screen);
            Assert.Contains("=== About ===", screen);
            Assert.Equal("", Settings.BuyApp);
            phone.Do("back");
            // About was the second page counted; the eighth after the first still shows an ad.
            for (int n = 0; n < 7; n++)
                screen = phone.Do("press Others") + phone.Do("back");
            Assert.StartsWith("[ad] interstitial shown", screen);

            // On a BlackBerry device About offers neither Share nor Remove Ads, and rating opens
            // the appworld link instead of the market one.
            phone = Harness.Start(out _, deviceBrand: "BlackBerry");
            screen = phone.Do("press About");
            Assert.DoesNotContain("[Share]", screen);
            Assert.DoesNotContain("[Remove Ads]", screen);
            Assert.Contains("open: appworld://content/59984889", phone.Do("press Rate This App"));
        }

        [Fact]
        public void Others_lists_the_nine_apps_and_Mymenu3_loads_its_xaml()
        {
            var screen = Harness.Start(out _).Do("press Others");
            Assert.Contains("=== Apps ===", screen);
            Assert.Contains("9. image: icon_toefl.png | Tryout Prep TOEFL", screen);
            Assert.DoesNotContain("10.", screen);
            // Mymenu3 is built directly, outside the phone, to check that its XAML loads and sets
            // the title.
            Assert.Equal(Myconstants.title_mymenu3, new Mymenu3().Title);
        }
    }
}
