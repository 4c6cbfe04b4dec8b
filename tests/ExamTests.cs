/*
 * Drives the app end to end through Harness's simulated phone, whose commands return the resulting
 * screen as text, to check the exam flow. The tests cover opening an exam, choosing and clearing
 * answers, moving between questions, the clock, and the Daftar question list. They also check that
 * the archive is downloaded the first time an exam opens, and the score that Selesai shows and
 * saves. Each test starts its own phone, and the archive test uses its own data folder.
 */
using System.IO;
using Xunit;

namespace Myapp.Tests
{
    /// <summary>Sitting an exam: Paket Tryout, Ujian, the exam in DetailStore.</summary>
    public class ExamTests
    {
        /// <summary>
        /// Each choice's text ends with its colour: blue marks the chosen letter and grey an
        /// unchosen one, so pressing B a second time turns it grey again.
        /// </summary>
        const string grey = " #BDBDBD", blue = " #42A5F5";

        [Fact]
        public void An_exam_is_sat_from_the_first_question_to_Selesai()
        {
            var folder = Harness.NewFolder();
            var phone = Harness.Start(out _, folder);
            // Package 1, exam 1 is the tni tpa1 exam: four questions, a 30 minute clock shown as
            // 0:30:0, and images read from a tnitpa1 folder under the data folder.
            var screen = phone.OpenExam(1, 1);
            Assert.Contains("=== Soal 1 ===", screen);
            Assert.Contains("Soal 1/4", screen);
            Assert.Contains("0:30:0", screen);
            Assert.Contains("<img src='" + Path.Combine(folder, "tnitpa1", "tnitpa101.png") + "'", screen);

            // Pressing < on the first question stays there rather than wrapping to the last.
            Assert.Contains("Soal 1/4", phone.Do("press <"));
            Assert.Contains("[B]" + blue, phone.Do("press B"));
            screen = phone.Do("press B");
            Assert.Contains("[B]" + grey, screen);
            // B is pressed a third time, choosing it again, before moving on; waiting five seconds
            // takes the clock from 0:30:0 to 0:29:55.
            screen = phone.Type("press B", "press >", "press D", "wait 5");
            Assert.Contains("Soal 2/4", screen);
            Assert.Contains("[D]" + blue, screen);
            Assert.Contains("0:29:55", screen);
            Assert.Contains("[B]" + blue, phone.Do("press <"));
            // Four presses of > from question 2 stop at 4/4 instead of wrapping.
            Assert.Contains("Soal 4/4", phone.Type("press >", "press >", "press >", "press >"));

            screen = phone.Do("press Daftar");
            Assert.Contains("=== Source ===", screen);
            Assert.Contains("3. 3. Deret angka 2, 4, 8, ...", screen);
            // Tapping an entry in the Daftar list jumps straight to that question, with its own
            // image.
            screen = phone.Do("tap 3");
            Assert.Contains("Soal 3/4", screen);
            Assert.Contains("tnitpa103.png", screen);

            Assert.Contains("ALERT Ujian Selesai", phone.Do("press Selesai"));
            screen = phone.Do("OK");
            Assert.Contains("=== Paket Tryout TNI ===", screen);
            // Finishing saves one result row and clears the stored answers, so answer 1 is gone.
            Assert.Equal(1, App.PesultDatabase.GetCount());
            Assert.Null(App.AnswerDatabase.GetItem(1));
        }

        [Fact]
        public void The_archive_is_downloaded_then_unpacked_then_the_exam_opens_and_only_once()
        {
            var folder = Harness.NewFolder();
            var phone = Harness.Start(out _, folder);
            var screen = phone.Type("tap 2", "tap 1", "No");
            Assert.DoesNotContain("Updating...", screen);
            Assert.Contains("1. Pengetahuan Umum 1", screen);
            screen = phone.Do("tap 1");
            Assert.Contains("ALERT Download?", screen);
            // Before Yes the archive is not on disk; Yes downloads polripu1.tar.gz and unpacks it
            // into a polripu1 folder before question 1 shows.
            Assert.False(File.Exists(Path.Combine(folder, "polripu1.tar.gz")));

            screen = phone.Do("Yes");
            Assert.Contains("Soal 1/4", screen);
            Assert.True(File.Exists(Path.Combine(folder, "polripu1.tar.gz")));
            Assert.True(File.Exists(Path.Combine(folder, "polripu1", "polripu104.png")));

            phone.Type("press Selesai", "OK", "back");
            // On a second opening the files are already there, so neither the package nor the exam
            // asks to download again.
            screen = phone.Do("tap 2");
            Assert.DoesNotContain("ALERT", screen);
            Assert.Contains("1. Pengetahuan Umum 1", screen);
            screen = phone.Do("tap 1");
            Assert.DoesNotContain("ALERT", screen);
            Assert.Contains("Soal 1/4", screen);
        }

        [Fact]
        public void Selesai_scores_right_wrong_and_empty_answers_and_saves_the_result()
        {
            var phone = Harness.Start(out _);
            phone.OpenExam(1, 1);
            // Right letters of tpa1: B D A C. Here: right, wrong, empty, right.
            var screen = phone.Type("press B", "press >", "press A", "press >", "press >", "press C", "press Selesai");
            // With four questions each answer is worth 25%, so 2 right give Benar 50%; the score
            // 10 is 5 per right answer, which matches Nilai:5 for one right answer on the score
            // board.
            Assert.Contains("ALERT Ujian Selesai: Nilai Total Ujian Anda=50% (10)\nBenar:50% (2)\nSalah:25% (1)\nKosong:25% (1) [OK]", screen);
            phone.Do("OK");
            var result = App.PesultDatabase.GetItemsAllDescription()[0];
            // The saved result keeps the score in pricenew and the right, wrong and empty counts
            // as text in image1 to image3.
            Assert.Equal((10, "2", "1", "1"), (result.pricenew, result.image1, result.image2, result.image3));
        }
    }
}
