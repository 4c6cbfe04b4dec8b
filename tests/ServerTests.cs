/*
 * Calls the web service classes directly, with the content server up or down. The tests check the
 * stamp, brand and exam filters on the returned JSON rows, the archive download and its unpacking
 * into the folders the app reads images from, and the quote call. With the server down, each call
 * gives null rather than throwing.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xunit;

namespace Myapp.Tests
{
    /// <summary>The web services through the content server stand-in, and the platform's file classes.</summary>
    public class ServerTests
    {
        /// <summary>The launcher's setup, with the awaits here left on the test's own context.</summary>
        static void Start(bool serverUp = true)
        {
            // Harness.Start installs its own synchronization context, so the current one is saved
            // first and put back afterwards.
            var context = SynchronizationContext.Current;
            Harness.Start(out _, serverUp: serverUp);
            SynchronizationContext.SetSynchronizationContext(context);
        }

        [Fact]
        public async Task Rows_come_filtered_by_stamp_brand_and_exam()
        {
            Start();
            var brands = await new BrandWebservice().GetBrandJsonAsync("brandq1.php?stamp=0");
            Assert.Equal(new[] { "tni", "polri" }, brands.Select(b => b.brand));
            // Asking with the highest stamp returned gives no rows, so only stamps strictly
            // greater than the one sent come back.
            Assert.Empty(await new BrandWebservice().GetBrandJsonAsync("brandq1.php?stamp=" + brands.Max(b => b.stamp)));
            Assert.Equal(3, (await new GadgetWebservice().GetGadgetJsonAsync("gadgetq1.php?stamp=0")).Length);

            var questions = await new StoreWebservice().GetStoreJsonAsync("storeq1.php?stamp=0&brand=tni&gadget=tpa1");
            Assert.Equal(4, questions.Length);
            Assert.All(questions, q => Assert.Equal(("tni", "tpa1"), (q.brand, q.gadget)));
            var newer = await new StoreWebservice().GetStoreJsonAsync("storeq1.php?stamp=2&brand=tni&gadget=tpa1");
            // With stamp=2 only the tpa1 questions with later stamps come back, here numbers 3 and
            // 4.
            Assert.Equal(new[] { 3, 4 }, newer.Select(q => q.pricenew));
        }

        [Fact]
        public async Task Archive_downloads_and_unpacks_where_the_app_looks_for_images()
        {
            Start();
            var path = DependencyService.Get<IMypath>();
            // CheckFile is true for a path that is not there: the folder stays absent until
            // ExtractAsync runs, and once DownloadAsync has saved the archive its own check turns
            // false.
            Assert.True(path.CheckFile("tnitpa1/"));
            Assert.True(await new StoreWebservice().DownloadAsync("tnitpa1.tar.gz"));
            Assert.False(path.CheckFile("tnitpa1.tar.gz"));
            Assert.True(path.CheckFile("tnitpa1/"));
            Assert.True(await new StoreWebservice().ExtractAsync("tnitpa1.tar.gz"));
            Assert.False(path.CheckFile("tnitpa1/"));
            for (int n = 1; n <= 4; n++)
                Assert.True(File.Exists(path.GetImage("tnitpa1", "tnitpa10" + n + ".png")));
            // A missing archive makes DownloadAsync return false rather than throw.
            Assert.False(await new StoreWebservice().DownloadAsync("nothere.tar.gz"));

            var verse = await new QuoteWebservice().GetQuoteJsonAsync();
            Assert.False(string.IsNullOrEmpty(verse.Text));
        }

        [Fact]
        public async Task Without_the_server_the_calls_fail_softly()
        {
            Start(serverUp: false);
            Assert.Null(await new BrandWebservice().GetBrandJsonAsync("brandq1.php?stamp=0"));
            Assert.Null(await new GadgetWebservice().GetGadgetJsonAsync("gadgetq1.php?stamp=0"));
            Assert.Null(await new StoreWebservice().GetStoreJsonAsync("storeq1.php?stamp=0&brand=tni&gadget=tpa1"));
            // The quote call still returns an object, but with a null Text.
            Assert.Null((await new QuoteWebservice().GetQuoteJsonAsync()).Text);
        }
    }
}
