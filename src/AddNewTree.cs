/*
 * Modal dialog that collects a display name and a choice of category or contents for a new node
 * under a given parent tree element. Load rejects a contents parent by closing at once. The text
 * box handlers keep the name within Category.MAX_CATEGORY_NAME_LENGTH while the user types.
 * FormClosing runs a final validation and a confirmation only when the dialog closes with OK, so
 * the caller reads putName and contentsType after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SotaRec_Photo
{
    public partial class AddNewTree : Form
    {
        /// <summary>
        /// 入力された表示名を返す
        /// </summary>
        public string putName { get { return textBox1.Text; } }
        /// <summary>
        /// Maps the radio buttons to a node type; BASE comes back only when neither button is
        /// checked, which FormClosing refuses on an OK close.
        /// </summary>
        public BaseTreeElement.CONTENTS_TYPE contentsType
        {
            get
            {
                if (radioButton_typeCategory.Checked)
                {
                    return BaseTreeElement.CONTENTS_TYPE.CATEGORY;
                }
                else if (radioButton_typeContents.Checked)
                {
                    return BaseTreeElement.CONTENTS_TYPE.CONTENTS;
                }
                else
                {
                    return BaseTreeElement.CONTENTS_TYPE.BASE;
                }
            }
        }

        private BaseTreeElement parent { get; set; }

        /// <summary>
        /// Last text that passed the length check; textBox1_TextChanged puts it back when an edit
        /// goes over the limit.
        /// </summary>
        public string preTextBoxText = "";

        public AddNewTree(BaseTreeElement _parent)
        {
            parent = _parent;
            InitializeComponent();
        }
        private void AddNewTree_Load(object sender, EventArgs e)
        {
            // Opens the dialog at the mouse pointer.
            Location = System.Windows.Forms.Cursor.Position;
            // Builds the label from the constant so the limit shown follows
            // Category.MAX_CATEGORY_NAME_LENGTH.
            label2.Text = "表示名（" + Category.MAX_CATEGORY_NAME_LENGTH + "文字以内）";

            // A contents node cannot hold children, so the dialog warns and closes before anything
            // is entered; a null parent matches neither branch and leaves the radio buttons as the
            // designer set them.
            if (parent is ContentsTreeElement)
            {
                MessageBox.Show(this, "この項目はコンテンツのため、この配下に新しいコンテンツ及びカテゴリを追加できません。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Close();
                return;
            }
            else if (parent != null)
            {
                radioButton_typeCategory.Enabled = true;
                radioButton_typeContents.Enabled = true;
            }
        }

        /// <summary>
        /// 名前の長さが適切か判定
        /// </summary>
        /// <returns></returns>
        public bool isBadTitle()
        {
            // A second length check at closing time, on top of the per-edit one; selecting the
            // text lets the user retype it straight after the warning.
            if (textBox1.Text.Length > Category.MAX_CATEGORY_NAME_LENGTH)
            {
                textBox1.SelectAll();
                MessageBox.Show(this, "表示名が長すぎます。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            return false;
        }
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // With the limit 8, typing a ninth character or pasting a longer string shows the
            // warning and restores the previous accepted text. Setting Text here raises
            // TextChanged again, but the restored text is within the limit, so that pass just
            // stores it.
            if (textBox1.Text.Length > Category.MAX_CATEGORY_NAME_LENGTH)
            {
                MessageBox.Show(this, "表示名は" + Category.MAX_CATEGORY_NAME_LENGTH + "文字以内で設定してください。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox1.Text = preTextBoxText;
                textBox1.SelectAll();
                return;
            }
            preTextBoxText = textBox1.Text;
        }

        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter ends the dialog with OK, which sends it through the same checks in
            // AddNewTree_FormClosing as the add button.
            if (e.KeyChar == '\r')
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
        }

        private void AddNewTree_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel and the window's close box skip all checks; only an OK close is validated.
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Checks run in order: a type is chosen, a name is given, the name fits; the first
                // failure warns and cancels the close so the user can correct it.
                if (!radioButton_typeContents.Checked && !radioButton_typeCategory.Checked)
                {
                    MessageBox.Show(this, "カテゴリ・コンテンツのいずれかを選択してください。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }
                else if (string.IsNullOrEmpty(textBox1.Text))
                {
                    //名前の入力が無い
                    MessageBox.Show(this, "表示名を入力してください。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }
                else if (isBadTitle())
                {
                    e.Cancel = true;
                    return;
                }

                //確認を出す
                string moji = "";
                if (radioButton_typeContents.Checked)
                {
                    moji = "コンテンツ'" + textBox1.Text + "'を作成します。\r\n";
                }
                else
                {
                    moji = "カテゴリ'" + textBox1.Text + "'を作成します。\r\n";
                }
                // Any answer but OK in the confirmation cancels the close, leaving the dialog open
                // with the input intact.
                if (MessageBox.Show(this, moji + "よろしいですか？", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.OK)
                {
                    e.Cancel = true;
                }
            }
        }
    }
}
