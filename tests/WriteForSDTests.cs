/*
 * Runs WriteForSD's write by setting its private drive and folder fields through reflection and
 * calling its background work handler directly on the test thread. One test builds a category
 * holding an ordered contents entry, plants a read-only file from an earlier write, and checks
 * each file produced. The other deletes a photo after it was added and checks that the write shows
 * one error box, fails, and leaves no index file.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SotaRec_Photo.Tests.TestHelpers;

namespace SotaRec_Photo.Tests
{
    public class WriteForSDTests
    {
        /// <summary>
        /// What the write button starts once the drive is chosen and both questions are answered.
        /// </summary>
        private static void Write(BaseTreeElement root, string drive)
        {
            int steps = 0;
            List<BaseTreeElement> list = new List<BaseTreeElement>();
            // The walk from the root counts the steps, and that count becomes the DoWorkEventArgs
            // argument the handler receives.
            BaseTreeElement.makeTreeNodeArray(root, ref list, ref steps);
            using (WriteForSD form = new WriteForSD(root))
            {
                BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
                typeof(WriteForSD).GetField("sdDrive", flags).SetValue(form, drive);
                typeof(WriteForSD).GetField("baseDir", flags).SetValue(form, drive + "SOTAREC_CONTENTS");
                // ReportProgress throws unless WorkerReportsProgress is set, and Invoke wraps any
                // exception from the handler in TargetInvocationException.
                typeof(WriteForSD).GetMethod("BackgroundWorker1_DoWork", flags).Invoke(form, new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(steps) });
            }
        }

        [Fact]
        public void WritesTheProjectAfterRemovingAnEarlierWrite()
        {
            string dir = NewDir();
            string a = Image(dir, "a.jpg", 16, 16, ImageFormat.Jpeg);
            string b = Image(dir, "b.jpg", 16, 16, ImageFormat.Jpeg);
            BaseTreeElement root = new BaseTreeElement(BaseTreeElement.CONTENTS_TYPE.BASE) { putName = "旅行.srj" };
            CategoryTreeElement category = new CategoryTreeElement(new Category("家族", "家族"));
            root.addChild(category);
            Contents contents = new Contents("京都", "京都") { isOrder = true };
            contents.AddImages(new[] { a, b });
            contents.colums[0].title = "金閣\t寺";
            contents.colums[0].caption = "秋";
            contents.colums[0].message = "紅\t葉";
            contents.colums[0]._hints = "山,池";
            contents.colums[0].fontColor = 0x336699;
            contents.colums[0].fontSize = 50;
            category.addChild(new ContentsTreeElement(contents));

            // Under Mono, '/' separates folders and backslashes are ordinary name characters, so
            // "E:\" is part of a name inside the temp folder. Each backslash path the write builds
            // names a single file there.
            string drive = dir + "/E:\\";
            string baseDir = drive + "SOTAREC_CONTENTS";
            string old = Path.Combine(baseDir, "0", "old.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(old));
            File.WriteAllText(old, "");
            // The read-only file stands in for an earlier write that the write must remove first.
            File.SetAttributes(old, FileAttributes.ReadOnly);

            Write(root, drive);

            // The folder that the earlier write made with real separators must be gone, read-only
            // file included.
            Assert.False(Directory.Exists(baseDir));
            // The doubled backslash matches "//0" in the index, where category 0 holds contents
            // 0_0.
            string contentsDir = baseDir + @"\\0\0_0";
            Assert.Equal(File.ReadAllBytes(a), File.ReadAllBytes(contentsDir + @"\a.jpg"));
            Assert.True(File.Exists(contentsDir + @"\b.jpg"));
            // Tabs inside fields become four spaces, the caption follows the title after a literal
            // backslash-n, the colour is written as six hex digits, and b.jpg gets no line.
            Assert.Equal(new[] { "a.jpg\t金閣    寺\\n秋\t336699\t50\t\t紅    葉\t山,池" }, File.ReadAllLines(contentsDir + @"\explanation.txt"));
            Assert.Equal(new[] { "IS_ORDER" }, File.ReadAllLines(contentsDir + @"\status.txt"));
            // The root title drops the .srj extension, and the root type is empty.
            Assert.Equal(new[]
            {
                "{\"dirName\":\"/SOTAREC_CONTENTS/\" , \"title\":\"旅行\" , \"type\":\"\" , \"child\":[",
                "\t{\"dirName\":\"/SOTAREC_CONTENTS//0\" , \"title\":\"家族\" , \"type\":\"category\" , \"child\":[",
                "\t\t{\"dirName\":\"/SOTAREC_CONTENTS//0/0_0\" , \"title\":\"京都\" , \"type\":\"contents\" , \"child\":[",
                "\t\t] }",
                "\t] }",
                "] }",
            }, File.ReadAllLines(baseDir + @"\sotarec_remember_contents.json"));
        }

        [Fact]
        public void APhotoDeletedSinceItWasAddedFailsTheWrite()
        {
            string dir = NewDir();
            string photo = Image(dir, "a.jpg", 16, 16, ImageFormat.Jpeg);
            BaseTreeElement root = new BaseTreeElement(BaseTreeElement.CONTENTS_TYPE.BASE);
            Contents contents = new Contents("京都", "京都");
            contents.AddImages(new[] { photo });
            root.addChild(new ContentsTreeElement(contents));
            // The photo goes missing only after it was added, so the failure comes at write time.
            File.Delete(photo);

            string drive = dir + "/E:\\";
            List<string> answered = new List<string>();
            using (Timer timer = new Timer { Interval = 100, Enabled = true })
            {
                // Answers the error box that the write shows.
                timer.Tick += delegate
                {
                    // A Windows Forms timer ticks through the modal box's own message loop. ToList
                    // copies the forms first because Close removes them from OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        answered.Add(box.Text);
                        box.Close();
                    }
                };
                // The FileNotFoundException arrives wrapped by the reflection call.
                TargetInvocationException error = Assert.Throws<TargetInvocationException>(() => Write(root, drive));
                Assert.IsType<FileNotFoundException>(error.InnerException);
            }
            Assert.Equal(new[] { "Sotaレク 回想法写真設定ツール" }, answered);
            // The failed write leaves no index file.
            Assert.False(File.Exists(drive + @"SOTAREC_CONTENTS\sotarec_remember_contents.json"));
        }
    }
}
