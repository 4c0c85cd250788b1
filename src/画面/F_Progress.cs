/*
 * Builds a small fixed dialog in code, with no title-bar buttons and no taskbar entry, holding a
 * label and a progress bar that runs from 0 to 100. Its two public methods do their work on the
 * dialog's own thread through Invoke. A worker thread can therefore move the bar and close the
 * dialog while the migration runs.
 */
using System.Windows.Forms;

namespace PayCalcMigration.画面
{
    /// <summary>
    /// データ移行の進捗を表示します。
    /// </summary>
    public class F_Progress : Form
    {
        private Label label1;

        private ProgressBar progressBar1;

        public F_Progress()
        {
            this.label1 = new Label();
            this.progressBar1 = new ProgressBar();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "データ移行中です。しばらくお待ちください。";
            this.progressBar1.Location = new System.Drawing.Point(12, 40);
            this.progressBar1.Size = new System.Drawing.Size(336, 23);
            this.progressBar1.Minimum = 0;
            this.progressBar1.Maximum = 100;
            this.ClientSize = new System.Drawing.Size(360, 78);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "データ移行";
            this.ResumeLayout(false);
            this.PerformLayout();

            // 表示前に別スレッドから呼ばれてもよいよう、ハンドルを先に作成する
            this.CreateHandle();
        }

        /// <summary>
        /// 進捗を更新します。（別スレッドから呼び出し可）
        /// </summary>
        /// <param name="value">進捗（0～100）</param>
        public void updateProgress( int value )
        {
            // Invoke waits until the UI thread has set the value. A value outside 0–100 makes the
            // ProgressBar setter throw, and that exception comes back to the calling thread.
            this.Invoke( (MethodInvoker)( () => this.progressBar1.Value = value ) );
        }

        /// <summary>
        /// 進捗ダイアログを閉じます。（別スレッドから呼び出し可）
        /// </summary>
        public void closeProgressDialog()
        {
            this.Invoke( (MethodInvoker)this.Close );
        }
    }
}
