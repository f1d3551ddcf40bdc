/*
 * Runs the main window of a photo project editor: a tree of categories and contents on the left,
 * and on the right the photo lines of the selected contents. Every edit (add, delete, move, add
 * images, open) first changes the element tree under root, then calls refreshTree. refreshTree
 * rebuilds every tree node from scratch, reselects the affected element and refills the list
 * through refreshList. It also recomputes hasError, which the write button checks before it opens
 * the writing dialog. Projects are saved as a flat JSON list of elements and rebuilt into a tree
 * on open; both buttons go through runProjectDialog, which turns any exception into a message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace SotaRec_Photo
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// プロジェクトの根。putName はプロジェクトファイルの名前（保存・読み込みの後）
        /// </summary>
        public BaseTreeElement root = new BaseTreeElement(BaseTreeElement.CONTENTS_TYPE.BASE);

        /// <summary>
        /// 最後にツリーを作り直した時、画像に問題があるコンテンツがあったか
        /// </summary>
        public bool hasError = false;

        /// <summary>
        /// One serializer serves both save and open. The known-types array lets the declared
        /// List&lt;BaseTreeElement&gt; hold ContentsTreeElement and CategoryTreeElement items and
        /// read them back as those subclasses. Only these two are listed, so any new element
        /// subclass must be added here before it can be written or read.
        /// </summary>
        private static readonly DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(List<BaseTreeElement>), new Type[] { typeof(ContentsTreeElement), typeof(CategoryTreeElement) });

        public MainForm()
        {
            InitializeComponent();
            // At start the tree holds only the empty root, so the top node shows the placeholder
            // name and is selected.
            refreshTree(root);
        }

        /// <summary>
        /// 選択中の項目。何も選択されていなければ null
        /// </summary>
        private BaseTreeElement selectedElement
        {
            get
            {
                // Each tree node's Tag holds its element. The `as` cast gives null for a tag that
                // is not a BaseTreeElement.
                return treeView1.SelectedNode == null ? null : treeView1.SelectedNode.Tag as BaseTreeElement;
            }
        }

        /// <summary>
        /// Rebuilds the tree from root and selects the node of select, which refills the list.
        /// </summary>
        public void refreshTree(BaseTreeElement select)
        {
            // Reset before getTreeNode walks the tree, because getTreeNode only sets the flag by
            // ref when it finds a contents with a problem photo. Without the reset, an old error
            // would stay set after the photo was fixed.
            hasError = false;
            // After a save or open, the top node shows the project file name; before that it shows
            // a placeholder. The child nodes all come from root.getTreeNode.
            TreeNode top = new TreeNode(string.IsNullOrEmpty(root.putName) ? "(名前がありません)" : root.putName, root.getTreeNode(ref hasError));
            top.Tag = root;

            // BeginUpdate/EndUpdate keep the control from redrawing for each node during the full
            // rebuild.
            treeView1.BeginUpdate();
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add(top);
            treeView1.ExpandAll();
            treeView1.EndUpdate();
            // The old nodes are gone, so the selection is found again by element identity. If
            // select is not in the new tree, nothing is selected.
            treeView1.SelectedNode = findNode(top, select);
            // Called directly so the list matches the new selection even when no AfterSelect event
            // is raised, for example when findNode returned null.
            refreshList();
        }

        /// <summary>
        /// Depth-first search by reference equality on Tag. It returns the first match in
        /// pre-order, or null if none matches.
        /// </summary>
        private static TreeNode findNode(TreeNode node, BaseTreeElement elem)
        {
            if (node.Tag == elem)
            {
                return node;
            }
            foreach (TreeNode child in node.Nodes)
            {
                TreeNode found = findNode(child, elem);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// 選択中のコンテンツの画像を一覧に表示する
        /// </summary>
        private void refreshList()
        {
            // Cleared first, so selecting a category or the root leaves the list empty.
            listView1.Items.Clear();
            ContentsTreeElement selected = selectedElement as ContentsTreeElement;
            if (selected == null)
            {
                return;
            }
            // Each ContentLine builds its own row. The columns set in the designer (file name
            // through error) are shown in the order getListViewItem fills them.
            foreach (Contents.ContentLine line in selected.contents.colums)
            {
                listView1.Items.Add(line.getListViewItem());
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            refreshList();
        }

        /// <summary>
        /// AddNewTree で選ばれた種類と表示名の項目を parent の配下に追加する
        /// </summary>
        public void addElement(BaseTreeElement parent, BaseTreeElement.CONTENTS_TYPE type, string name)
        {
            // Any type other than CATEGORY, BASE included, creates a contents. The display name is
            // passed twice to the constructor.
            BaseTreeElement elem;
            if (type == BaseTreeElement.CONTENTS_TYPE.CATEGORY)
            {
                elem = new CategoryTreeElement(new Category(name, name));
            }
            else
            {
                elem = new ContentsTreeElement(new Contents(name, name));
            }
            parent.addChild(elem);
            // Selecting the new element highlights it, and for a contents it shows the contents'
            // list, which starts empty.
            refreshTree(elem);
        }

        private void toolStripButton_add_Click(object sender, EventArgs e)
        {
            // With no selection, the new item goes under root. A selected contents is also passed
            // as the parent; the dialog receives that intended parent.
            BaseTreeElement parent = selectedElement ?? root;
            using (AddNewTree dialog = new AddNewTree(parent))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    addElement(parent, dialog.contentsType, dialog.putName);
                }
            }
        }

        private void toolStripButton_delete_Click(object sender, EventArgs e)
        {
            BaseTreeElement elem = selectedElement;
            // The root has no parent, so it can't be deleted. The check also keeps the parent
            // lookup below from running on null.
            if (elem == null || elem == root)
            {
                return;
            }
            elem.parent.delChild(elem);
            // The parent is selected afterwards, so if it is a contents its list is shown.
            refreshTree(elem.parent);
        }

        /// <summary>
        /// 選択中の項目を兄弟の中で offset だけ動かす
        /// </summary>
        private void moveSelected(int offset)
        {
            BaseTreeElement elem = selectedElement;
            if (elem == null || elem == root)
            {
                return;
            }
            BaseTreeElement parent = elem.parent;
            // This is the target index among the siblings; a move past either end is ignored.
            // Example: with siblings A,B,C and C at index 2, offset -1 gives 1. From index 0,
            // offset -1 gives -1 and nothing happens.
            int index = parent.child.IndexOf(elem) + offset;
            if (index < 0 || index >= parent.child.Count)
            {
                return;
            }
            // Removing first and then inserting at the target index works in both directions.
            // Taking C out of A,B,C leaves A,B, and inserting at 1 gives A,C,B. Moving A down
            // leaves B,C, and inserting at 1 gives B,A,C.
            parent.delChild(elem);
            parent.insChild(index, elem);
            refreshTree(elem);
        }

        private void toolStripButton_up_Click(object sender, EventArgs e)
        {
            moveSelected(-1);
        }

        private void toolStripButton_down_Click(object sender, EventArgs e)
        {
            moveSelected(1);
        }

        /// <summary>
        /// 問題のない画像だけがコンテンツに追加される
        /// </summary>
        public void addImages(ContentsTreeElement elem, string[] paths)
        {
            elem.contents.AddImages(paths);
            // The rebuild updates the contents' icon and hasError from the photos that were kept.
            refreshTree(elem);
        }

        private void toolStripButton_addImages_Click(object sender, EventArgs e)
        {
            // The button does nothing unless a contents is selected.
            ContentsTreeElement elem = selectedElement as ContentsTreeElement;
            if (elem == null)
            {
                return;
            }
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = "JPEGファイル (*.jpg;*.jpeg)|*.jpg;*.jpeg|すべてのファイル (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    addImages(elem, dialog.FileNames);
                }
            }
        }

        public void saveProject(string fileName)
        {
            List<BaseTreeElement> list = new List<BaseTreeElement>();
            // Flattens the tree into the list the serializer writes.
            BaseTreeElement.makeTreeNodeArray(root, ref list);
            // FileMode.Create replaces any existing file of that name.
            using (FileStream stream = new FileStream(fileName, FileMode.Create))
            {
                serializer.WriteObject(stream, list);
            }
            // The name is set only after the write returns. If WriteObject throws, the exception
            // leaves this method before the name changes.
            root.putName = Path.GetFileName(fileName);
            Text = root.putName;
            // Rebuilt so the top node shows the new file name, with the selection kept.
            refreshTree(selectedElement);
        }

        /// <summary>
        /// Throws when the file is not a project; the open project then stays as it was.
        /// </summary>
        public void openProject(string fileName)
        {
            // The file is read and rebuilt into local variables only. root is replaced at the end,
            // so an exception from reading or rebuilding leaves the open project untouched.
            List<BaseTreeElement> list;
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                list = (List<BaseTreeElement>)serializer.ReadObject(stream);
            }
            BaseTreeElement newRoot = BaseTreeElement.remakeTreeNodeArray(ref list);
            newRoot.putName = Path.GetFileName(fileName);
            // The status is not saved, and a photo may have been moved or deleted since.
            foreach (BaseTreeElement elem in list)
            {
                if (elem is ContentsTreeElement)
                {
                    foreach (Contents.ContentLine line in (elem as ContentsTreeElement).contents.colums)
                    {
                        line.updateErrorStatus();
                    }
                }
            }
            // From here on the form shows the new tree; the old root is dropped.
            root = newRoot;
            Text = root.putName;
            // refreshTree recomputes hasError from the fresh statuses, so a photo deleted since
            // the save blocks writing.
            refreshTree(root);
        }

        /// <summary>
        /// Asks for a project file and hands its name to action; a failure is shown as an error.
        /// </summary>
        private void runProjectDialog(FileDialog dialog, Action<string> action, string failure)
        {
            // The dialog is disposed here, so each caller passes a newly created one.
            using (dialog)
            {
                dialog.Filter = "プロジェクトファイル (*.srj)|*.srj";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // action is saveProject or openProject, depending on the button.
                        action(dialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        // The stack trace goes to the console. The user sees only the failure
                        // text, and the project stays as the action left it.
                        Console.WriteLine(ex.StackTrace);
                        MessageBox.Show(this, failure, "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
        }

        private void toolStripButton_save_Click(object sender, EventArgs e)
        {
            runProjectDialog(new SaveFileDialog(), saveProject, "プロジェクトを保存できませんでした。");
        }

        private void toolStripButton_open_Click(object sender, EventArgs e)
        {
            runProjectDialog(new OpenFileDialog(), openProject, "プロジェクトを開けませんでした。");
        }

        private void toolStripButton_write_Click(object sender, EventArgs e)
        {
            // hasError comes from the last tree rebuild, which every tree edit, image addition and
            // open goes through.
            if (hasError)
            {
                MessageBox.Show(this, "画像に問題があるコンテンツがあります。問題を解決してから書き込んでください。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The dialog receives the whole project tree.
            using (WriteForSD dialog = new WriteForSD(root))
            {
                dialog.ShowDialog(this);
            }
        }
    }
}
