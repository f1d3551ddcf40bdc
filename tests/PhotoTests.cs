/*
 * Checks how photos are vetted. The tests write images of a given size and format, a text file
 * with a jpg name, and one JPEG stretched to the size limit. They then check the error flags a
 * ContentLine sets, the rows addImages keeps and lists, and the error text built from flags.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static SotaRec_Photo.Tests.TestHelpers;
using ERROR_STATUS = SotaRec_Photo.Contents.ContentLine.ERROR_STATUS;

namespace SotaRec_Photo.Tests
{
    public class PhotoTests
    {
        [Fact]
        public void AddingPhotosKeepsOnlyTheGoodJpegAndListsIt()
        {
            string dir = NewDir();
            string jpeg = Image(dir, "good.jpg", 64, 48, ImageFormat.Jpeg);
            string png = Image(dir, "photo.png", 64, 48, ImageFormat.Png);
            // A text file named .jpg must be rejected too, so the extension alone does not pass a
            // file.
            string text = Path.Combine(dir, "notes.jpg");
            File.WriteAllText(text, "not an image");

            using (MainForm form = new MainForm())
            {
                form.Show();
                form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CONTENTS, "京都");
                ContentsTreeElement contents = (ContentsTreeElement)form.root.child[0];
                // Of the three paths, only the real JPEG is kept; the PNG and the text file are
                // dropped.
                form.addImages(contents, new[] { jpeg, png, text });

                Assert.Equal(new[] { jpeg }, contents.contents.columnsPath);
                ListView list = Find<ListView>(form, "listView1");
                ListViewItem item = Assert.Single(list.Items.Cast<ListViewItem>());
                // A new line's defaults: color #FFFFFF, size 55 and an empty error column.
                Assert.Equal(new[] { "good.jpg", "#FFFFFF", "55", "" }, new[] { item.Text, item.SubItems[5].Text, item.SubItems[6].Text, item.SubItems[7].Text });

                // A category or the root lists nothing.
                TreeView tree = Find<TreeView>(form, "treeView1");
                tree.SelectedNode = tree.Nodes[0];
                Assert.Empty(list.Items);
            }
        }

        [Fact]
        public void EachProblemOfAPhotoGetsItsFlag()
        {
            string dir = NewDir();
            string big = Image(dir, "big.jpg", 8, 8, ImageFormat.Jpeg);
            using (FileStream stream = File.OpenWrite(big))
            {
                // The file is made exactly MAX_FILE_SIZE bytes long, and it is already flagged as
                // over the limit.
                stream.SetLength(Contents.ContentLine.MAX_FILE_SIZE);
            }

            Assert.Equal(ERROR_STATUS.NOT_EXIST, new Contents.ContentLine(Path.Combine(dir, "missing.png")).errorStatus);
            Assert.Equal(ERROR_STATUS.ILLEGAL_FORMAT, new Contents.ContentLine(Image(dir, "photo.png", 8, 8, ImageFormat.Png)).errorStatus);
            Assert.Equal(ERROR_STATUS.FILESIZE_OVER, new Contents.ContentLine(big).errorStatus);
            // 4097 pixels in either direction is flagged, while 4096 passes below, so 4096 is the
            // largest allowed size.
            Assert.Equal(ERROR_STATUS.WIDTH_OVER, new Contents.ContentLine(Image(dir, "wide.jpg", 4097, 1, ImageFormat.Jpeg)).errorStatus);
            Assert.Equal(ERROR_STATUS.HEIGHT_OVER, new Contents.ContentLine(Image(dir, "tall.jpg", 1, 4097, ImageFormat.Jpeg)).errorStatus);
            // A file name with Japanese characters is flagged even though the image itself is
            // valid.
            Assert.Equal(ERROR_STATUS.ILLEGAL_FILENAME, new Contents.ContentLine(Image(dir, "写真.jpg", 8, 8, ImageFormat.Jpeg)).errorStatus);
            Assert.Equal(ERROR_STATUS.NONE, new Contents.ContentLine(Image(dir, "photo.jpg", 4096, 1, ImageFormat.Jpeg)).errorStatus);
        }

        [Fact]
        public void ErrorTextListsEachFlagUnlessTheFileIsMissing()
        {
            // The line exists only to call errCodeToString; the flags to render are passed in.
            Contents.ContentLine line = new Contents.ContentLine("");

            // NOT_EXIST hides every other flag and gives a single sentence.
            Assert.Equal("ファイルが見つかりません。", line.errCodeToString(ERROR_STATUS.NOT_EXIST | ERROR_STATUS.ILLEGAL_FORMAT));
            // Every other flag adds its own CRLF-ended line in the order format, size, height.
            Assert.Equal("画像形式が異なります。\r\nファイルサイズが3MBを超えています。\r\n画像の縦幅が4096ピクセルを超えています。\r\n",
                line.errCodeToString(ERROR_STATUS.ILLEGAL_FORMAT | ERROR_STATUS.FILESIZE_OVER | ERROR_STATUS.HEIGHT_OVER));
            Assert.Equal("", line.errCodeToString(ERROR_STATUS.NONE));
        }
    }
}
