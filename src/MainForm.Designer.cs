namespace SotaRec_Photo
{
	partial class MainForm
	{
		/// <summary>
		/// 必要なデザイナー変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージド リソースを破棄する場合は true を、破棄しない場合は false を指定します。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.toolStripButton_open = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_save = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_add = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_delete = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_up = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_down = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_addImages = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton_write = new System.Windows.Forms.ToolStripButton();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader_fileName = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_title = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_caption = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_message = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_hints = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_fontColor = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_fontSize = new System.Windows.Forms.ColumnHeader();
			this.columnHeader_error = new System.Windows.Forms.ColumnHeader();
			this.toolStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButton_open,
			this.toolStripButton_save,
			this.toolStripButton_add,
			this.toolStripButton_delete,
			this.toolStripButton_up,
			this.toolStripButton_down,
			this.toolStripButton_addImages,
			this.toolStripButton_write});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Size = new System.Drawing.Size(984, 25);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.TabIndex = 0;
			// 
			// toolStripButton_open
			// 
			this.toolStripButton_open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_open.Name = "toolStripButton_open";
			this.toolStripButton_open.Text = "開く";
			this.toolStripButton_open.Click += new System.EventHandler(this.toolStripButton_open_Click);
			// 
			// toolStripButton_save
			// 
			this.toolStripButton_save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_save.Name = "toolStripButton_save";
			this.toolStripButton_save.Text = "保存";
			this.toolStripButton_save.Click += new System.EventHandler(this.toolStripButton_save_Click);
			// 
			// toolStripButton_add
			// 
			this.toolStripButton_add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_add.Name = "toolStripButton_add";
			this.toolStripButton_add.Text = "追加";
			this.toolStripButton_add.Click += new System.EventHandler(this.toolStripButton_add_Click);
			// 
			// toolStripButton_delete
			// 
			this.toolStripButton_delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_delete.Name = "toolStripButton_delete";
			this.toolStripButton_delete.Text = "削除";
			this.toolStripButton_delete.Click += new System.EventHandler(this.toolStripButton_delete_Click);
			// 
			// toolStripButton_up
			// 
			this.toolStripButton_up.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_up.Name = "toolStripButton_up";
			this.toolStripButton_up.Text = "上へ";
			this.toolStripButton_up.Click += new System.EventHandler(this.toolStripButton_up_Click);
			// 
			// toolStripButton_down
			// 
			this.toolStripButton_down.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_down.Name = "toolStripButton_down";
			this.toolStripButton_down.Text = "下へ";
			this.toolStripButton_down.Click += new System.EventHandler(this.toolStripButton_down_Click);
			// 
			// toolStripButton_addImages
			// 
			this.toolStripButton_addImages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_addImages.Name = "toolStripButton_addImages";
			this.toolStripButton_addImages.Text = "画像の追加";
			this.toolStripButton_addImages.Click += new System.EventHandler(this.toolStripButton_addImages_Click);
			// 
			// toolStripButton_write
			// 
			this.toolStripButton_write.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripButton_write.Name = "toolStripButton_write";
			this.toolStripButton_write.Text = "SDカードに書き込む";
			this.toolStripButton_write.Click += new System.EventHandler(this.toolStripButton_write_Click);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 25);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.treeView1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.listView1);
			this.splitContainer1.Size = new System.Drawing.Size(984, 536);
			this.splitContainer1.SplitterDistance = 280;
			this.splitContainer1.TabIndex = 1;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.HideSelection = false;
			this.treeView1.ImageIndex = 0;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.SelectedImageIndex = 0;
			this.treeView1.Size = new System.Drawing.Size(280, 536);
			this.treeView1.TabIndex = 0;
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			// 
			// imageList1
			// 
			// The art for these icons is missing: four blank bitmaps hold their places,
			// 0 category, 1 contents, 2 problem photo, 3 contents with problem photos.
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
			this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader_fileName,
			this.columnHeader_title,
			this.columnHeader_caption,
			this.columnHeader_message,
			this.columnHeader_hints,
			this.columnHeader_fontColor,
			this.columnHeader_fontSize,
			this.columnHeader_error});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.ShowItemToolTips = true;
			this.listView1.Size = new System.Drawing.Size(700, 536);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader_fileName
			// 
			this.columnHeader_fileName.Text = "ファイル名";
			this.columnHeader_fileName.Width = 120;
			// 
			// columnHeader_title
			// 
			this.columnHeader_title.Text = "タイトル";
			this.columnHeader_title.Width = 90;
			// 
			// columnHeader_caption
			// 
			this.columnHeader_caption.Text = "キャプション";
			this.columnHeader_caption.Width = 90;
			// 
			// columnHeader_message
			// 
			this.columnHeader_message.Text = "メッセージ";
			this.columnHeader_message.Width = 90;
			// 
			// columnHeader_hints
			// 
			this.columnHeader_hints.Text = "ヒント";
			this.columnHeader_hints.Width = 90;
			// 
			// columnHeader_fontColor
			// 
			this.columnHeader_fontColor.Text = "文字色";
			this.columnHeader_fontColor.Width = 70;
			// 
			// columnHeader_fontSize
			// 
			this.columnHeader_fontSize.Text = "文字サイズ";
			this.columnHeader_fontSize.Width = 70;
			// 
			// columnHeader_error
			// 
			this.columnHeader_error.Text = "エラー";
			this.columnHeader_error.Width = 160;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 561);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.toolStrip1);
			this.Name = "MainForm";
			this.Text = "Sotaレク 回想法写真設定ツール";
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton toolStripButton_open;
		private System.Windows.Forms.ToolStripButton toolStripButton_save;
		private System.Windows.Forms.ToolStripButton toolStripButton_add;
		private System.Windows.Forms.ToolStripButton toolStripButton_delete;
		private System.Windows.Forms.ToolStripButton toolStripButton_up;
		private System.Windows.Forms.ToolStripButton toolStripButton_down;
		private System.Windows.Forms.ToolStripButton toolStripButton_addImages;
		private System.Windows.Forms.ToolStripButton toolStripButton_write;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader_fileName;
		private System.Windows.Forms.ColumnHeader columnHeader_title;
		private System.Windows.Forms.ColumnHeader columnHeader_caption;
		private System.Windows.Forms.ColumnHeader columnHeader_message;
		private System.Windows.Forms.ColumnHeader columnHeader_hints;
		private System.Windows.Forms.ColumnHeader columnHeader_fontColor;
		private System.Windows.Forms.ColumnHeader columnHeader_fontSize;
		private System.Windows.Forms.ColumnHeader columnHeader_error;
	}
}
