namespace SotaRec_Photo
{
	partial class AddNewTree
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
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.radioButton_typeCategory = new System.Windows.Forms.RadioButton();
			this.radioButton_typeContents = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(82, 172);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 30);
			this.button1.TabIndex = 3;
			this.button1.Text = "追加";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(163, 172);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(107, 30);
			this.button2.TabIndex = 4;
			this.button2.Text = "キャンセル";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// radioButton_typeCategory
			// 
			this.radioButton_typeCategory.AutoSize = true;
			this.radioButton_typeCategory.Location = new System.Drawing.Point(34, 57);
			this.radioButton_typeCategory.Name = "radioButton_typeCategory";
			this.radioButton_typeCategory.Size = new System.Drawing.Size(85, 22);
			this.radioButton_typeCategory.TabIndex = 1;
			this.radioButton_typeCategory.TabStop = true;
			this.radioButton_typeCategory.Text = "カテゴリ";
			this.radioButton_typeCategory.UseVisualStyleBackColor = true;
			// 
			// radioButton_typeContents
			// 
			this.radioButton_typeContents.AutoSize = true;
			this.radioButton_typeContents.Location = new System.Drawing.Point(150, 57);
			this.radioButton_typeContents.Name = "radioButton_typeContents";
			this.radioButton_typeContents.Size = new System.Drawing.Size(98, 22);
			this.radioButton_typeContents.TabIndex = 2;
			this.radioButton_typeContents.TabStop = true;
			this.radioButton_typeContents.Text = "コンテンツ";
			this.radioButton_typeContents.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(109, 18);
			this.label1.TabIndex = 5;
			this.label1.Text = "追加する項目";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 107);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(161, 18);
			this.label2.TabIndex = 6;
			this.label2.Text = "表示名（8文字以内）";
			// 
			// textBox1
			// 
			this.textBox1.HideSelection = false;
			this.textBox1.Location = new System.Drawing.Point(21, 128);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(227, 25);
			this.textBox1.TabIndex = 0;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			// 
			// AddNewTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 18F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(278, 212);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.radioButton_typeContents);
			this.Controls.Add(this.radioButton_typeCategory);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "AddNewTree";
			this.Text = "カテゴリ/コンテンツの追加";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddNewTree_FormClosing);
			this.Load += new System.EventHandler(this.AddNewTree_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.RadioButton radioButton_typeCategory;
		private System.Windows.Forms.RadioButton radioButton_typeContents;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;
	}
}
