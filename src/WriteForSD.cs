/*
 * Writes a project tree to a removable drive as folders, copied images, text files and a JSON
 * index, with the work done on a background thread. Load fills the drive list; the write button
 * confirms the target, sizes the progress bar from the step count that makeTreeNodeArray returns,
 * and starts backgroundWorker1. DoWork deletes any existing project folder, then walks the tree
 * with makeTreeJson, which builds directories and files and collects JSON lines that are then
 * written out in one pass. ProgressChanged and RunWorkerCompleted run on the UI thread to update
 * the log and report the outcome. The abort button only raises a cancellation flag, which the
 * worker polls at fixed points. The fields sdDrive, baseDir and progress are set on the UI thread
 * and read by the worker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace SotaRec_Photo
{
    public class WriteForSD : Form
    {
        /// <summary>
        /// The project folder sits at the drive root: "E:\" plus this name gives
        /// "E:\SOTAREC_CONTENTS".
        /// </summary>
        private const string BASE_DIR_NAME = "SOTAREC_CONTENTS";
        private const string CONTENTS_EXPLANATION_FNAME = "explanation.txt";
        private const string CONTENTS_STATUS_FNAME = "status.txt";
        private const string REMEMBER_CONTENTS_JSON_FNAME = "sotarec_remember_contents.json";
        /// <summary>
        /// The only line written to status.txt, and only for contents nodes whose isOrder is set.
        /// </summary>
        private const String ISORDER_FLAG = "IS_ORDER";

        /// <summary>
        /// Drive root chosen for the current write, such as "E:\". makeTreeJson cuts it out of each
        /// path to form the dirName values.
        /// </summary>
        private volatile string sdDrive;
        /// <summary>
        /// Running step count, raised once per created directory and once per copied image and
        /// shown as the bar value. DoWork resets it to 0 on each run.
        /// </summary>
        private volatile int progress = 0;
        private volatile string baseDir = "";

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button_write;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.Button button_abort;

        private BaseTreeElement elem { get; set; }
        public WriteForSD(BaseTreeElement _elem)
        {
            InitializeComponent();
            elem = _elem;
        }

        /// <summary>
        /// Checks the drive again because the card may have been removed since Load. The IsBusy
        /// check stops a second run from starting while one is active.
        /// </summary>
        private void button_write_Click(object sender, EventArgs e)
        {
            if (GetFlashCardPaths().Contains(comboBox1.Text))
            {
                if (MessageBox.Show(this, "プロジェクトを" + comboBox1.Text + "に書き込みます。\r\nよろしいですか？", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                {
                    baseDir = comboBox1.Text + BASE_DIR_NAME;
                    if (Directory.Exists(baseDir))
                    {
                        if (MessageBox.Show(this, comboBox1.Text + "には既にプロジェクトが書き込まれています。\n" + "書き込まれているプロジェクトを消去して現在のプロジェクトを上書きします。\r\nよろしいですか？", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
                        {
                            return;
                        }
                    }
                    sdDrive = comboBox1.Text;

                    if (backgroundWorker1.IsBusy)
                    {
                        return;
                    }
                    // The children list is thrown away at once; only the step count written into
                    // totalSteps is kept.
                    int totalSteps = 0;
                    {
                        List<BaseTreeElement> children = new List<BaseTreeElement>();
                        BaseTreeElement.makeTreeNodeArray(elem, ref children, ref totalSteps);
                    }

                    // ボタンを無効にして進捗バーを初期化しておく
                    button_write.Enabled = false;
                    button_abort.Enabled = true;
                    progressBar1.Minimum = 0;
                    progressBar1.Maximum = totalSteps;
                    progressBar1.Value = 0;
                    this.textBox1.Text = "";

                    backgroundWorker1.WorkerReportsProgress = true;
                    // The count comes back as e.Argument in DoWork, which reports it at the end so
                    // the bar reaches its maximum.
                    backgroundWorker1.RunWorkerAsync(totalSteps);
                }
            }
            else
            {
                MessageBox.Show(this, comboBox1.Text + "が見つかりません。正しくSDカードを装着しているかご確認ください。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Places the window at the cursor. If no removable drive exists, it warns the user and
        /// closes the form, so the write button is never used with an empty list.
        /// </summary>
        private void WriteForSD_Load(object sender, EventArgs e)
        {
            this.Location = Cursor.Position;
            string[] drives = GetFlashCardPaths();
            if (drives.Length > 0)
            {
                comboBox1.Items.AddRange(drives);
                comboBox1.SelectedIndex = 0;
            }
            else
            {

                MessageBox.Show(this, "書き込めるドライブが見つかりません", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Close();
            }
        }

        /// <summary>
        /// Depth-first writer for one node and its subtree. It creates parentDir\ID, and for
        /// contents nodes it copies the images and writes status.txt and explanation.txt. It then
        /// adds an opening JSON line indented by one tab per layer, recurses into the children, and
        /// adds "] }". A comma follows unless isLast is set, so a node with two children produces
        /// the opening line, child one ending "] },", child two ending "] }", and then its own "]
        /// }".
        /// </summary>
        public void makeTreeJson(BaseTreeElement node, ref List<string> list, int layer, string parentDir, BackgroundWorker bgWorker, bool isLast)
        {
            string dirType = "";
            string strLayer = "";
            string nodeDir = parentDir + "\\" + node.ID;
            for (int i = 0; i < layer; ++i)
            {
                strLayer += "\t";
            }
            if (node is CategoryTreeElement)
            {
                dirType = "category";
            }
            else if (node is ContentsTreeElement)
            {
                dirType = "contents";
            }
            Directory.CreateDirectory(nodeDir);
            bgWorker.ReportProgress(progress++, "ディレクトリ'" + nodeDir + "'を作成");

            if (node is ContentsTreeElement)
            {
                // status.txt is created only when ordering is on; with no flag, no file is
                // written.
                if ((node as ContentsTreeElement).contents.isOrder)
                {
                    using (StreamWriter st = new StreamWriter(nodeDir + "\\" + CONTENTS_STATUS_FNAME, false))
                    {
                        st.WriteLine(ISORDER_FLAG);
                    }
                }
                using (StreamWriter sw = new StreamWriter(nodeDir + "\\" + CONTENTS_EXPLANATION_FNAME, false))
                {
                    // Cancellation is checked before each image copy. File.Copy overwrites an
                    // existing file, and any copy failure is logged and rethrown so DoWork's catch
                    // reports it.
                    foreach (Contents.ContentLine line in (node as ContentsTreeElement).contents.colums)
                    {
                        try
                        {
                            if(bgWorker.CancellationPending)
                            {
                                sw.Close();
                                return;
                            }
                            File.Copy(line.imagePath, nodeDir + "\\" + line.imageName, true);
                            bgWorker.ReportProgress(progress++, "画像'" + line.imageName + "'をコピー");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.StackTrace);
                            throw;
                        }
                        // isFirst stays true only when all four text fields are null or empty. In
                        // that case the image is still copied but gets no explanation line.
                        bool isFirst = true;
                        string title = line.title;
                        string caption = line.caption;
                        string message = line.message;
                        string _hints = line._hints;
                        if(title != null && title.Length > 0)
                        {
                            isFirst = false;
                            // Appends a literal backslash and n (two characters), not a newline.
                            // The title is then joined straight onto the caption within one field.
                            title = title.Replace("\t", "    ") + "\\n";
                        }
                        if(caption != null && caption.Length > 0)
                        {
                            isFirst = false;
                            caption = caption.Replace("\t", "    ");
                        }
                        if(message != null && message.Length > 0)
                        {
                            isFirst = false;
                            message = message.Replace("\t", "    ");
                        }
                        if (_hints != null && _hints.Length > 0)
                        {
                            isFirst = false;
                            _hints = _hints.Replace("\t", "    ");
                        }
                        // 何かあれば書く
                        if (!isFirst)
                        {
                            // Tab-separated fields: image name, title+caption, colour, font size,
                            // an empty field, message, hints. Tabs in the text were changed to
                            // four spaces so columns stay aligned. The colour keeps only the low
                            // 24 bits: 0xFF336699 becomes "336699". A null field adds nothing.
                            sw.WriteLine(line.imageName + "\t" + title + caption + "\t" + (line.fontColor & 0xFFFFFF).ToString("X6") + "\t" + line.fontSize + "\t" + "\t" + message + "\t" + _hints);
                        }

                    }
                }
            }
            string name = node.putName;
            // Nodes that are neither category nor contents lose ".srj" from their display name,
            // such as "trip.srj" becoming "trip"; every occurrence of ".srj" is removed.
            if (!(node is CategoryTreeElement) && !(node is ContentsTreeElement))
            {
                name = node.putName.Replace(".srj", "");
            }
            // Turns a Windows path into a rooted forward-slash path: with sdDrive "E:\",
            // "E:\SOTAREC_CONTENTS\12" becomes "/SOTAREC_CONTENTS/12".
            string relativePathDir = nodeDir.Replace(sdDrive, "/").Replace("\\","/");
            // Only the title is escaped, for backslash and quote. The type is "category",
            // "contents", or empty for other nodes.
            list.Add(strLayer + "{" + "\"dirName\":\"" + relativePathDir + "\" , \"title\":\"" + name.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\" , \"type\":\"" + dirType + "\" , \"child\":[");
            if (node.child.Count > 0)
            {
                ++layer;
                for (int i = 0; i < node.child.Count; ++i)
                {
                    // Returning here leaves the list with unclosed brackets. DoWork sees the same
                    // flag and skips writing the JSON file, so the partial list is dropped.
                    if(bgWorker.CancellationPending)
                    {
                        return;
                    }
                    makeTreeJson(node.child[i], ref list, layer, nodeDir, bgWorker, i == node.child.Count - 1);
                }
                --layer;
            }
            string at = "] }";
            if (!isLast) at += ",";
            list.Add(strLayer + at);
        }

        /// <summary>
        /// Tries every letter A to Z and keeps only Removable drives, returned as "X:\". Drives
        /// that are not ready, such as an empty card slot, are still listed; the console details
        /// are printed only for ready ones.
        /// </summary>
        public string[] GetFlashCardPaths()
        {
            List<string> list = new List<string>();
            for (var c = 'A'; c <= 'Z'; c++)
            {
                var path = c + @":\";
                var info = new DriveInfo(c.ToString());
                Console.WriteLine("ドライブの名前:{0}", info.Name);
                switch (info.DriveType)
                {
                    case DriveType.Unknown:
                        continue;
                    case DriveType.NoRootDirectory:
                        continue;
                    case DriveType.Removable:
                        list.Add(path);
                        if (info.IsReady)
                        {
                            Console.WriteLine("ボリュームラベル:{0}", info.VolumeLabel);
                            Console.WriteLine("ファイルシステム:{0}", info.DriveFormat);
                            Console.WriteLine("ルートディレクトリ:{0}", info.RootDirectory.FullName);
                        }
                        break;
                    case DriveType.Fixed:
                        continue;
                    case DriveType.Network:
                        continue;
                    case DriveType.CDRom:
                        continue;
                    case DriveType.Ram:
                        continue;
                    default:
                        continue;
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// Deletes bottom-up: files first, with attributes reset so read-only files can be removed,
        /// then each subfolder recursively, and last the now-empty folder itself. On cancellation
        /// it returns at once and leaves a partly deleted tree. IO exceptions reach the caller.
        /// </summary>
        public static void DeleteAllFiles(string targetDirectoryPath, BackgroundWorker worker)
        {
            if (!Directory.Exists(targetDirectoryPath))
            {
                return;
            }

            //ディレクトリ以外の全ファイル削除
            string[] filePaths = Directory.GetFiles(targetDirectoryPath);
            foreach (string filePath in filePaths)
            {
                File.SetAttributes(filePath, FileAttributes.Normal);
                File.Delete(filePath);
                if (worker.CancellationPending) return;
            }

            //ディレクトリの再帰
            string[] directoryPaths = Directory.GetDirectories(targetDirectoryPath);
            foreach (string directoryPath in directoryPaths)
            {
                if (worker.CancellationPending) return;
                DeleteAllFiles(directoryPath, worker);
            }
            //中が空になったディレクトリ削除
            Directory.Delete(targetDirectoryPath, false);
        }

        /// <summary>
        /// Runs on the worker thread. Clearing the old folder must finish before makeTreeJson
        /// recreates it. Any exception is logged, reported and rethrown so RunWorkerCompleted
        /// receives it in e.Error.
        /// </summary>
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            progress = 0;
            int cntNodes = (int)e.Argument;

            // 既存のコンテンツを削除
            if (Directory.Exists(baseDir))
            {
                worker.ReportProgress(progress, "ディレクトリ'" + baseDir + "'を削除");
                try
                {
                    DeleteAllFiles(baseDir, worker);
                }
                catch (Exception ex)
                {
                    string message = "ドライブ'" + baseDir + "'のプロジェクトを削除できませんでした。";
                    Console.WriteLine(ex.StackTrace);
                    worker.ReportProgress(progress, message + "\n" + ex.Message);
                    MessageBox.Show(this, message, "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    throw;
                }
                // Checked after deletion because DeleteAllFiles returns quietly on cancellation
                // and cannot tell the caller it stopped early.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.ReportProgress(progress, "プロジェクトの書き込みを中断しました。");
                    return;
                }
            }
            try
            {
                List<string> list = new List<string>();
                makeTreeJson(elem, ref list, 0, baseDir, worker, true);

                // キャンセル要求がないか確認
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    worker.ReportProgress(progress, "プロジェクトの書き込みを中断しました。");
                    return;
                }

                // The JSON index is written last, so it exists only when the whole tree was built
                // without cancellation or error.
                using (StreamWriter sw = new StreamWriter(baseDir + "\\" + REMEMBER_CONTENTS_JSON_FNAME, false))
                {
                    foreach (string str in list)
                    {
                        sw.WriteLine(str);
                    }
                }
            }
            catch (Exception ex)
            {
                string message = "ドライブ'" + baseDir + "'にプロジェクトを構築できませんでした。";
                Console.WriteLine(ex.StackTrace);
                worker.ReportProgress(progress, message + "\n" + ex.Message);
                MessageBox.Show(this, message, "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            // Reports cntNodes instead of progress so the bar ends exactly at the Maximum set in
            // button_write_Click.
            worker.ReportProgress(cntNodes, "プロジェクトの書き込みが完了しました。");
        }

        /// <summary>
        /// Runs on the UI thread, so the controls can be updated here directly.
        /// </summary>
        private void BackgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            if (e.UserState is string)
                this.textBox1.AppendText((e.UserState as string) + "\n");
        }

        /// <summary>
        /// Error is checked before Cancelled, so a failed run is reported as a failure even if an
        /// abort was requested. Both buttons are restored whatever the outcome.
        /// </summary>
        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, "プロジェクトの書き込みに失敗しました。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (e.Cancelled)
            {
                MessageBox.Show(this, "プロジェクトの書き込みを中断しました。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                MessageBox.Show(this, "プロジェクトの書き込みが完了しました。", "Sotaレク 回想法写真設定ツール", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            button_write.Enabled = true;
            button_abort.Enabled = false;
        }

        /// <summary>
        /// The button is disabled so the request is sent only once. CancelAsync just sets
        /// CancellationPending, and the worker stops at its next check.
        /// </summary>
        private void button_abort_Click(object sender, EventArgs e)
        {
            button_abort.Enabled = false;
            backgroundWorker1.CancelAsync();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// WorkerSupportsCancellation must stay true for CancelAsync to work, and the abort button
        /// starts disabled until a write begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button_write = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.button_abort = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 18);
            this.label1.TabIndex = 5;
            this.label1.Text = "ドライブ";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(71, 18);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 26);
            this.comboBox1.TabIndex = 4;
            // 
            // button_write
            // 
            this.button_write.Location = new System.Drawing.Point(219, 12);
            this.button_write.Name = "button_write";
            this.button_write.Size = new System.Drawing.Size(104, 37);
            this.button_write.TabIndex = 3;
            this.button_write.Text = "書き込む";
            this.button_write.UseVisualStyleBackColor = true;
            this.button_write.Click += new System.EventHandler(this.button_write_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBox1.Font = new System.Drawing.Font("MS UI Gothic", 5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            this.textBox1.Location = new System.Drawing.Point(12, 90);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(552, 191);
            this.textBox1.TabIndex = 6;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.progressBar1.Location = new System.Drawing.Point(12, 55);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(552, 29);
            this.progressBar1.TabIndex = 7;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.BackgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);
            // 
            // button_abort
            // 
            this.button_abort.Enabled = false;
            this.button_abort.Location = new System.Drawing.Point(329, 12);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new System.Drawing.Size(104, 37);
            this.button_abort.TabIndex = 8;
            this.button_abort.Text = "中断";
            this.button_abort.UseVisualStyleBackColor = true;
            this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
            // 
            // WriteForSD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(576, 293);
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.button_write);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "WriteForSD";
            this.Text = "プロジェクトの書き込み";
            this.Load += new System.EventHandler(this.WriteForSD_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
