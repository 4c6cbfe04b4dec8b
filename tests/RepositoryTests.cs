/*
 * Exercises the data repositories directly against a SQLite file. The tests cover replacing,
 * counting and grouping brands; per-exam stamps and answer counts; the shuffled question order
 * built by the three GenRandom steps; and the score board's joined text. No phone or server is
 * involved.
 */
using System.Linq;
using Myapp.Data;
using Xunit;

namespace Myapp.Tests
{
    /// <summary>The repository rules the jobs rest on, through a real SQLite file.</summary>
    public class RepositoryTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets an empty folder and
        /// database of its own.
        /// </summary>
        readonly string folder = Harness.NewFolder();

        /// <summary>
        /// Builds a tni question whose store text is its number with a leading 0 and whose pricenew
        /// is that number; link holds the letter an answer is compared with, and stamp is its
        /// stamp.
        /// </summary>
        static Store Question(int itemid, string gadget, int number, string link, int stamp) =>
            new Store { itemid = itemid, brand = "tni", gadget = gadget, store = "0" + number, pricenew = number, link = link, stamp = stamp };

        [Fact]
        public void Brands_are_replaced_by_itemid_counted_and_grouped_by_brand()
        {
            var brands = new BrandRepository(folder);
            // An empty table reports 0 as its max stamp.
            Assert.Equal(0, brands.GetMaxStamp());
            brands.SaveItem(new Brand { itemid = 1, brand = "tni", description = "old", stamp = 5 });
            brands.SaveItem(new Brand { itemid = 2, brand = "tni", description = "second", stamp = 9 });
            brands.SaveItem(new Brand { itemid = 3, brand = "polri", description = "third", stamp = 7 });
            // Saving itemid 1 again replaces that row, so the count stays 3, "old" disappears, and
            // the max stamp is 9 from itemid 2.
            brands.SaveItem(new Brand { itemid = 1, brand = "tni", description = "new", stamp = 5 });

            Assert.Equal(3, brands.GetCount());
            Assert.Equal(9, brands.GetMaxStamp());
            // One row comes back per brand, here itemid 1's for tni and itemid 3's for polri.
            Assert.Equal(new[] { "new", "third" }, brands.GetGroupbyBrandAll().Select(b => b.description));
        }

        [Fact]
        public void Stamps_and_answer_counts_are_per_exam()
        {
            var stores = new StoreRepository(folder);
            var answers = new AnswerRepository(folder);
            stores.SaveItem(Question(1, "tpa1", 1, "A", 3));
            stores.SaveItem(Question(2, "tpa1", 2, "B", 4));
            stores.SaveItem(Question(3, "tpa1", 3, "C", 2));
            stores.SaveItem(Question(4, "bing1", 1, "E", 8));
            // Answers match questions by number, not itemid, in whichever exam is asked about:
            // answer 1 "A" is right for tpa1 question 1 but wrong for bing1 question 1, whose
            // letter is E. Saving answer 2 twice keeps only the later B.
            answers.SaveItem(new Answer(1, "A"));
            answers.SaveItem(new Answer(2, "C"));
            answers.SaveItem(new Answer(2, "B"));
            answers.SaveItem(new Answer(3, "D"));

            // Only tpa1 rows count: the max stamp is 4 from question 2 and there are three
            // questions, while bing1's stamp 8 is ignored.
            Assert.Equal(4, stores.GetMaxStampBrand("tni", "tpa1"));
            Assert.Equal(3, stores.GetCountBrand("tni", "tpa1"));
            Assert.Equal(2, stores.GetCountAnswerRight("tni", "tpa1"));
            Assert.Equal(1, stores.GetCountAnswerFalse("tni", "tpa1"));
            Assert.Equal(0, stores.GetCountAnswerRight("tni", "bing1"));
            Assert.Equal(1, stores.GetCountAnswerFalse("tni", "bing1"));
            answers.DeleteItem(3);
            Assert.Null(answers.GetItem(3));
            Assert.Equal(0, stores.GetCountAnswerFalse("tni", "tpa1"));
        }

        [Fact]
        public void Shuffled_order_gives_each_question_of_the_exam_once()
        {
            var stores = new StoreRepository(folder);
            for (int i = 1; i <= 6; i++)
                stores.SaveItem(Question(i, "tpa1", i, "A", i));
            stores.SaveItem(Question(7, "bing1", 1, "A", 7));

            // Runs twice so the order is rebuilt on a second opening; each run must still give
            // each key once.
            for (int opening = 0; opening < 2; opening++)
            {
                stores.GenRandom1();
                stores.GenRandom2("tni", "tpa1");
                stores.GenRandom3();
                // GetKeyonRandom maps a position in the shuffled order to a question, and the six
                // keys, sorted, must be 1 to 6.
                var order = Enumerable.Range(1, 6).Select(n => stores.GetKeyonRandom("tni", "tpa1", n)).ToList();
                Assert.Equal(Enumerable.Range(1, 6), order.OrderBy(k => k));
                // A position past the exam's six questions gives 0, and the bing1 question never
                // joins the tpa1 order.
                Assert.Equal(0, stores.GetKeyonRandom("tni", "tpa1", 7));
            }
        }

        [Fact]
        public void Score_board_is_newest_first_with_description_and_score_texts()
        {
            new GadgetRepository(folder).SaveItem(new Gadget { itemid = 1, brand = "tni", gadget = "tpa1", description = "Tes Potensi" });
            var results = new PesultRepository(folder);
            results.SaveItem(new Pesult { itemid = 1, brand = "tni", gadget = "tpa1", pricenew = 10, image1 = "2", image2 = "1", image3 = "1" });
            // Each save is followed by UpdateStamp; afterwards every board row has a non-empty
            // stampx, and itemid 2 is listed before 1.
            results.UpdateStamp();
            results.SaveItem(new Pesult { itemid = 2, brand = "tni", gadget = "tpa1", pricenew = 15, image1 = "3", image2 = "0", image3 = "1" });
            results.UpdateStamp();

            var board = results.GetItemsAllDescription();
            Assert.Equal(2, results.GetCount());
            Assert.Equal(new[] { 2, 1 }, board.Select(p => p.itemid));
            Assert.All(board, p => Assert.False(string.IsNullOrEmpty(p.stampx)));
            var newest = board[0];
            // custom1 comes from the matching Gadget row's description, and custom2 to custom5 are
            // labelled texts built from pricenew and image1 to image3.
            Assert.Equal(new[] { "Tes Potensi", "Nilai:15", "Benar:3", "Salah:0", "Kosong:1" },
                new[] { newest.custom1, newest.custom2, newest.custom3, newest.custom4, newest.custom5 });
        }
    }
}
