/*
 * Drives the main window without showing it. The tests call its public methods and click toolbar
 * buttons found by name through TestHelpers, then check both the element tree under root and the
 * rebuilt TreeView.
 */
using System.Windows.Forms;
using Xunit;
using static SotaRec_Photo.Tests.TestHelpers;

namespace SotaRec_Photo.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void AddsACategoryAndAContentsInsideIt()
        {
            using (MainForm form = new MainForm())
            {
                form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CATEGORY, "旅行");
                CategoryTreeElement category = Assert.IsType<CategoryTreeElement>(Assert.Single(form.root.child));
                form.addElement(category, BaseTreeElement.CONTENTS_TYPE.CONTENTS, "京都");

                Assert.Equal("旅行", category.category.putName);
                ContentsTreeElement contents = Assert.IsType<ContentsTreeElement>(Assert.Single(category.child));
                Assert.Equal("京都", contents.contents.putName);

                TreeView tree = Find<TreeView>(form, "treeView1");
                Assert.Single(tree.Nodes);
                TreeNode top = tree.Nodes[0];
                Assert.Same(form.root, top.Tag);
                // A project that has never been saved or opened shows the placeholder name.
                Assert.Equal("(名前がありません)", top.Text);
                Assert.Equal("旅行", Names(top));
                // Image index 0 marks a category node.
                Assert.Equal(0, top.Nodes[0].ImageIndex);
                Assert.Equal("京都", Names(top.Nodes[0]));
                Assert.Same(contents, top.Nodes[0].Nodes[0].Tag);
                // Image index 1 marks a contents node with no problem photos.
                Assert.Equal(1, top.Nodes[0].Nodes[0].ImageIndex);
            }
        }

        [Fact]
        public void MovesAndDeletesTheSelectedNodeButNeverTheRoot()
        {
            using (MainForm form = new MainForm())
            {
                // Each addElement selects the item it adds, so after the loop C is selected.
                foreach (string name in new[] { "A", "B", "C" })
                {
                    form.addElement(form.root, BaseTreeElement.CONTENTS_TYPE.CATEGORY, name);
                }
                TreeView tree = Find<TreeView>(form, "treeView1");

                // C, the last added, is selected; it goes up twice and stops at the top.
                Click(form, "toolStripButton_up");
                Assert.Equal("A,C,B", Names(form.root));
                Assert.Equal("A,C,B", Names(tree.Nodes[0]));
                Assert.Equal("C", tree.SelectedNode.Text);
                Click(form, "toolStripButton_up");
                // The second click moves C to index 0. The third gives index -1 and is ignored.
                Click(form, "toolStripButton_up");
                Assert.Equal("C,A,B", Names(form.root));

                // Selects A, now the second child of C,A,B.
                tree.SelectedNode = tree.Nodes[0].Nodes[1];
                Click(form, "toolStripButton_down");
                // The first click moves A to the end. The second gives an index equal to the count
                // and is ignored.
                Click(form, "toolStripButton_down");
                Assert.Equal("C,B,A", Names(form.root));
                // The selection follows the moved element through each rebuild.
                Assert.Equal("A", tree.SelectedNode.Text);

                Click(form, "toolStripButton_delete");
                Assert.Equal("C,B", Names(form.root));
                Assert.Equal("C,B", Names(tree.Nodes[0]));

                tree.SelectedNode = tree.Nodes[0];
                // Delete and move both refuse the root, so the tree stays as it was.
                Click(form, "toolStripButton_delete");
                Click(form, "toolStripButton_down");
                Assert.Single(tree.Nodes);
                Assert.Equal("C,B", Names(tree.Nodes[0]));
            }
        }
    }
}
