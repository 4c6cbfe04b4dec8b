/*
 * Checks what the start does through the simulated phone: the package list fetched from the
 * server, the filter on it, opening a package to its exams, the interstitial shown every eighth
 * page, and a second start on the same folder, which lists the stored packages with or without the
 * server.
 */
using System.Linq;
using Xunit;

namespace Myapp.Tests
{
    /// <summary>The start: the package list from the server, its search, ads, and the cache.</summary>
    public class StartTests
    {
        [Fact]
        public void Start_lists_the_packages_filters_them_and_opens_a_package()
        {
            var phone = Harness.Start(out var screen);
            // The start screen begins with the interstitial, ahead of the list.
            Assert.StartsWith("[ad] interstitial shown", screen);
            Assert.Contains("=== Paket Tryout ===", screen);
            Assert.Contains("1. Paket Tryout TNI", screen);
            Assert.Contains("2. Paket Tryout POLRI", screen);

            screen = phone.Do("type polri");
            Assert.Contains("1. Paket Tryout POLRI", screen);
            Assert.DoesNotContain("Paket Tryout TNI", screen);

            // Typing nothing clears the filter, so tap 1 opens TNI, whose list holds only TNI
            // exams with their minutes.
            screen = phone.Type("type", "tap 1");
            Assert.Contains("=== Paket Tryout TNI ===", screen);
            Assert.Contains("1. Tes Potensi Akademik 1 | 30 menit", screen);
            Assert.Contains("2. Bahasa Inggris 1 | 45 menit", screen);
            Assert.DoesNotContain("Pengetahuan Umum", screen);
        }

        [Fact]
        public void Every_eighth_page_opened_shows_an_interstitial()
        {
            var phone = Harness.Start(out _);
            // Each opening of Others followed by back counts as one page, and only the eighth
            // screen starts with the ad.
            var opened = Enumerable.Range(1, 8).Select(n => phone.Do("press Others") + phone.Do("back")).ToList();
            Assert.All(opened.Take(7), screen => Assert.DoesNotContain("interstitial", screen));
            Assert.StartsWith("[ad] interstitial shown", opened[7]);
        }

        [Fact]
        public void Started_again_the_cached_packages_list_with_no_alert_with_or_without_the_server()
        {
            var folder = Harness.NewFolder();
            Harness.Start(out _, folder).Do("tap 2");
            // Nothing newer on the server: the cache lists, and no "Data Kosong" says otherwise.
            Harness.Start(out var screen, folder);
            Assert.Contains("2. Paket Tryout POLRI", screen);
            Assert.DoesNotContain("ALERT", screen);
            // With the server down, the list comes from the database kept in the folder, still
            // with no alert.
            Harness.Start(out screen, folder, serverUp: false);
            Assert.Contains("1. Paket Tryout TNI", screen);
            Assert.Contains("2. Paket Tryout POLRI", screen);
            Assert.DoesNotContain("ALERT", screen);
        }
    }
}
