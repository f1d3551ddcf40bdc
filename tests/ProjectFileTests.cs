/*
 * Round-trips projects through saveProject and openProject on files in fresh directories. The
 * tests check that structure, contents settings and line fields come back, that photo problems are
 * detected again on open, and that a file that is not a project leaves the open project in place.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static SotaRec_Photo.Tests.TestHelpers;

namespace SotaRec_Photo.Tests
{
    public class ProjectFileTests
    {
        [Fact]
        public void ASavedProjectOpensTheSameAndShowsPhotosDeletedSince()
        {
            string dir = NewDir();
            string photo = Image(dir, "a.jpg", 16, 16, ImageFormat.Jpeg);
            string file = Path.Combine(dir, "旅行.srj");

            using (MainForm form = new MainForm())
            {
                // Builds root → 家族 → 京都, plus an empty contents 空 directly under root, so nesting,
                // order and an empty contents are all covered.
                form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CATEGORY, "家族");
                form.addElement(form.root.child[0], BaseTreeElement.CONTENTS_TYPE.CONTENTS, "京都");
                form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CONTENTS, "空");
                ContentsTreeElement contents = (ContentsTreeElement)form.root.child[0].child[0];
                form.addImages(contents, new[] { photo });
                // Each saved field is set to a non-default value, so a field lost on the way would
                // fail the comparison below.
                contents.contents.isOrder = true;
                Contents.ContentLine line = contents.contents.colums[0];
                line.title = "金閣寺";
                line.caption = "秋";
                line.message = "紅葉";
                line._hints = "山,池";
                line.fontColor = 0x336699;
                line.fontSize = 60;
                form.saveProject(file);
                Assert.Equal("旅行.srj", form.Text);

                // A second form opens the file, so nothing can carry over in memory.
                using (MainForm opened = new MainForm())
                {
                    opened.openProject(file);
                    Assert.Equal("旅行.srj", opened.root.putName);
                    Assert.Equal("家族,空", Names(opened.root));
                    Assert.IsType<ContentsTreeElement>(opened.root.child[1]);
                    ContentsTreeElement back = Assert.IsType<ContentsTreeElement>(Assert.Single(opened.root.child[0].child));
                    Assert.Equal("京都", back.putName);
                    Assert.True(back.contents.isOrder);
                    Contents.ContentLine backLine = Assert.Single(back.contents.colums);
                    // errorStatus is NONE because the photo still exists on disk.
                    Assert.Equal(new object[] { photo, "金閣寺", "秋", "紅葉", "山,池", 0x336699, 60, Contents.ContentLine.ERROR_STATUS.NONE },
                        new object[] { backLine.imagePath, backLine.title, backLine.caption, backLine.message, backLine._hints, backLine.fontColor, backLine.fontSize, backLine.errorStatus });
                    Assert.Equal("旅行.srj", Find<TreeView>(opened, "treeView1").Nodes[0].Text);
                }

                File.Delete(photo);
                // Reopening in the same form replaces its root and checks every photo again.
                form.openProject(file);
                Contents.ContentLine missing = ((ContentsTreeElement)form.root.child[0].child[0]).contents.colums[0];
                Assert.Equal(Contents.ContentLine.ERROR_STATUS.NOT_EXIST, missing.errorStatus);
                Assert.True(form.hasError);
                // Icon 3 on the contents node marks a contents with a problem photo, the same
                // state that makes hasError block writing.
                Assert.Equal(3, Find<TreeView>(form, "treeView1").Nodes[0].Nodes[0].Nodes[0].ImageIndex);
            }
        }

        [Fact]
        public void ElevenCategoriesKeepEachContentsOnce()
        {
            string file = Path.Combine(NewDir(), "p.srj");
            using (MainForm form = new MainForm())
            {
                // Eleven sibling categories, one contents nested a level deeper under the second
                // and one under the eleventh. Each must come back once, under its own parent.
                for (int i = 0; i < 11; i++)
                {
                    form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CATEGORY, "c" + i);
                }
                form.addElement(form.root.child[1], BaseTreeElement.CONTENTS_TYPE.CATEGORY, "nested");
                form.addElement(form.root.child[1].child[0], BaseTreeElement.CONTENTS_TYPE.CONTENTS, "A");
                form.addElement(form.root.child[10], BaseTreeElement.CONTENTS_TYPE.CONTENTS, "B");

                form.saveProject(file);
                form.openProject(file);

                Assert.Equal("nested", Names(form.root.child[1]));
                Assert.Equal("A", Names(form.root.child[1].child[0]));
                Assert.Equal("B", Names(form.root.child[10]));
            }
        }

        [Fact]
        public void AFileThatIsNotAProjectLeavesTheOpenProject()
        {
            string dir = NewDir();
            using (MainForm form = new MainForm())
            {
                form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CATEGORY, "家族");
                BaseTreeElement root = form.root;
                // Plain text fails to parse. "[]" parses as an empty list, but openProject must
                // still throw for it.
                foreach (string text in new[] { "not a project", "[]" })
                {
                    string file = Path.Combine(dir, "bad.srj");
                    File.WriteAllText(file, text);

                    Assert.ThrowsAny<Exception>(() => form.openProject(file));
                    // The same root instance shows that nothing was replaced.
                    Assert.Same(root, form.root);
                    Assert.Equal("家族", Names(Find<TreeView>(form, "treeView1").Nodes[0]));
                }
            }
        }
    }
}
