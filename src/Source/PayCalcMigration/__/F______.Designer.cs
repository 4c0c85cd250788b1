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
        /// /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorker_Edited_Data = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // backgroundWorker_Edited_Data
            // 
            this.backgroundWorker_Edited_Data.WorkerReportsProgress = true;
            this.backgroundWorker_Edited_Data.WorkerSupportsCancellation = true;
            this.backgroundWorker_Edited_Data.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Edited_Data_DoWork);
            this.backgroundWorker_Edited_Data.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker_Edited_Data_ProgressChanged);
            this.backgroundWorker_Edited_Data.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_Edited_Data_RunWorkerCompleted);
            // 
            // F_データ移行
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "F_データ移行";
            this.Text = "F_データ移行";
            this.Load += new System.EventHandler(this.F_データ移行_Load);
            this.ResumeLayout(false);

        }

        #endregion
        private System.ComponentModel.BackgroundWorker backgroundWorker_Edited_Data;
    }
}
