namespace PayCalcMigration.画面
{
    partial class F_データ移行
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.txt_取込ファイル = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_ファイル参照 = new System.Windows.Forms.Button();
            this.B_close = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_コメント = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_フォルダ参照 = new System.Windows.Forms.Button();
            this.txt_bkupdir = new System.Windows.Forms.TextBox();
            this.btn_取込実行 = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btn_マニュアル = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(90, 20);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(300, 12);
            this.label7.Text = "Excel版（BK_PayCalcDX.xlsm）のデータを給与計算DX2024Proへ移行します。";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(64, 64);
            this.pictureBox1.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(90, 44);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(300, 12);
            this.label6.Text = "移行したデータベースファイルは給与計算DX2024Proで取り込んでください。";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txt_取込ファイル);
            this.groupBox1.Controls.Add(this.btn_ファイル参照);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txt_bkupdir);
            this.groupBox1.Controls.Add(this.btn_フォルダ参照);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txt_コメント);
            this.groupBox1.Location = new System.Drawing.Point(12, 88);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(536, 180);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "移行設定";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.Text = "取込ファイル";
            // 
            // txt_取込ファイル
            // 
            this.txt_取込ファイル.Location = new System.Drawing.Point(120, 25);
            this.txt_取込ファイル.Name = "txt_取込ファイル";
            this.txt_取込ファイル.Size = new System.Drawing.Size(320, 19);
            this.txt_取込ファイル.TabIndex = 0;
            // 
            // btn_ファイル参照
            // 
            this.btn_ファイル参照.Location = new System.Drawing.Point(446, 23);
            this.btn_ファイル参照.Name = "btn_ファイル参照";
            this.btn_ファイル参照.Size = new System.Drawing.Size(75, 23);
            this.btn_ファイル参照.TabIndex = 1;
            this.btn_ファイル参照.Text = "参照";
            this.btn_ファイル参照.UseVisualStyleBackColor = true;
            this.btn_ファイル参照.Click += new System.EventHandler(this.btn_ファイル参照_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(120, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(300, 12);
            this.label4.Text = "※ Excel版のバックアップファイル「BK_PayCalcDX.xlsm」を選択してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 12);
            this.label2.Text = "バックアップ先";
            // 
            // txt_bkupdir
            // 
            this.txt_bkupdir.Location = new System.Drawing.Point(120, 79);
            this.txt_bkupdir.Name = "txt_bkupdir";
            this.txt_bkupdir.Size = new System.Drawing.Size(320, 19);
            this.txt_bkupdir.TabIndex = 2;
            // 
            // btn_フォルダ参照
            // 
            this.btn_フォルダ参照.Location = new System.Drawing.Point(446, 77);
            this.btn_フォルダ参照.Name = "btn_フォルダ参照";
            this.btn_フォルダ参照.Size = new System.Drawing.Size(75, 23);
            this.btn_フォルダ参照.TabIndex = 3;
            this.btn_フォルダ参照.Text = "参照";
            this.btn_フォルダ参照.UseVisualStyleBackColor = true;
            this.btn_フォルダ参照.Click += new System.EventHandler(this.btn_フォルダ参照_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(120, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(300, 12);
            this.label5.Text = "※ 移行したデータベースファイルの保存先フォルダです。";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 12);
            this.label3.Text = "コメント";
            // 
            // txt_コメント
            // 
            this.txt_コメント.Location = new System.Drawing.Point(120, 133);
            this.txt_コメント.Name = "txt_コメント";
            this.txt_コメント.Size = new System.Drawing.Size(320, 19);
            this.txt_コメント.TabIndex = 4;
            // 
            // btn_マニュアル
            // 
            this.btn_マニュアル.Location = new System.Drawing.Point(12, 284);
            this.btn_マニュアル.Name = "btn_マニュアル";
            this.btn_マニュアル.Size = new System.Drawing.Size(100, 30);
            this.btn_マニュアル.TabIndex = 3;
            this.btn_マニュアル.Text = "マニュアル";
            this.btn_マニュアル.UseVisualStyleBackColor = true;
            this.btn_マニュアル.Click += new System.EventHandler(this.btn_マニュアル_Click);
            // 
            // btn_取込実行
            // 
            this.btn_取込実行.Location = new System.Drawing.Point(342, 284);
            this.btn_取込実行.Name = "btn_取込実行";
            this.btn_取込実行.Size = new System.Drawing.Size(100, 30);
            this.btn_取込実行.TabIndex = 1;
            this.btn_取込実行.Text = "取込実行";
            this.btn_取込実行.UseVisualStyleBackColor = true;
            this.btn_取込実行.Click += new System.EventHandler(this.btn_取込実行_Click);
            // 
            // B_close
            // 
            this.B_close.Location = new System.Drawing.Point(448, 284);
            this.B_close.Name = "B_close";
            this.B_close.Size = new System.Drawing.Size(100, 30);
            this.B_close.TabIndex = 2;
            this.B_close.Text = "閉じる";
            this.B_close.UseVisualStyleBackColor = true;
            this.B_close.Click += new System.EventHandler(this.B_close_Click);
            // 
            // F_データ移行
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 326);
            this.Controls.Add(this.btn_マニュアル);
            this.Controls.Add(this.B_close);
            this.Controls.Add(this.btn_取込実行);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "F_データ移行";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "給与計算DX2024Pro データ移行";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.F_データ移行_FormClosing);
            this.Load += new System.EventHandler(this.F_データ移行_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.F_データ移行_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
