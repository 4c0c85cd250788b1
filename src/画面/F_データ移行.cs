/*
 * Validates a chosen BK_PayCalcDX.xlsm workbook and a backup folder, then copies the workbook's
 * contents into a decrypted working copy of the bundled DB\PayCalc.db and writes that copy out
 * encrypted under a timestamped name. btn_取込実行_Click checks the inputs, creates the F_Progress
 * dialog and starts dataMigration on a separate thread, then blocks in ShowDialog. The worker
 * reports progress and finally calls closeProgressDialog, which lets the click handler resume. The
 * handler and the worker share prgrs, fileName and sysErrFlg, and sysErrFlg also decides whether
 * closing the form asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using PayCalcMigration.標準モジュール;
using Label = System.Windows.Forms.Label;
using TextBox = System.Windows.Forms.TextBox;
using Button = System.Windows.Forms.Button;
using GroupBox = System.Windows.Forms.GroupBox;

namespace PayCalcMigration.画面
{
	public partial class F_データ移行 : Form
	{
		private F_Progress prgrs;

		/// <summary>
		/// Starts true and is cleared by the worker on an exception; the click handler shows the
		/// success message only while it is still true, and FormClosing prompts only while it is
		/// true.
		/// </summary>
		private bool sysErrFlg = true;

		/// <summary>
		/// The worker overwrites this with its own timestamp, and that value is the one used for
		/// the output file and for the success message.
		/// </summary>
		private string fileName;

		private TextBox txt_取込ファイル;

		private Label label1;

		private Button btn_ファイル参照;

		private Button B_close;

		private GroupBox groupBox1;

		private Label label4;

		private PictureBox pictureBox1;

		private Label label3;

		private TextBox txt_コメント;

		private Label label2;

		private Label label5;

		private Button btn_フォルダ参照;

		private TextBox txt_bkupdir;

		private Button btn_取込実行;

		private Label label6;

		private Label label7;

		private Button btn_マニュアル;

		public F_データ移行()
		{
			InitializeComponent();
		}

		private void F_データ移行_Load(object sender, EventArgs e)
		{
			// Lets the form's KeyDown see keys before the focused control does, so the Enter
			// handling below works in every field.
			KeyPreview = true;
		}

		private void F_データ移行_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter moves focus like Tab, and Shift+Enter moves it backwards.
			if (e.KeyCode == Keys.Return)
			{
				if (e.Shift)
				{
					ProcessTabKey(forward: false);
				}
				else
				{
					ProcessTabKey(forward: true);
				}
			}
		}

		private void btn_ファイル参照_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Title = "BK_PayCalcDX.xlsmを選択してください。";
			openFileDialog.InitialDirectory = txt_取込ファイル.Text;
			openFileDialog.Filter = "Office Files|*.xlsm";
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				txt_取込ファイル.Text = openFileDialog.FileName;
			}
		}

		private void btn_フォルダ参照_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "ファイルバックアップを行うフォルダを選択してください。";
			folderBrowserDialog.ShowNewFolderButton = true;
			folderBrowserDialog.SelectedPath = txt_bkupdir.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				txt_bkupdir.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void btn_マニュアル_Click(object sender, EventArgs e)
		{
			// Resolved against the current working directory.
			string manual = Path.GetFullPath("データ移行マニュアル.txt");
			// Mono（Linux）は関連付けでファイルを開けないため xdg-open に渡す
			if (Environment.OSVersion.Platform == PlatformID.Unix)
			{
				System.Diagnostics.Process.Start("xdg-open", "\"" + manual + "\"");
			}
			else
			{
				System.Diagnostics.Process.Start(manual);
			}
		}

		private void B_close_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void F_データ移行_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Once sysErrFlg is false, after a failure or a finished migration, the form closes
			// without this prompt.
			if (sysErrFlg && MessageBox.Show("データ移行処理を終了してもよろしいですか？", "メッセージ", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
			{
				e.Cancel = true;
			}
		}

		private void btn_取込実行_Click(object sender, EventArgs e)
		{
			string filePath = txt_取込ファイル.Text;
			string bkupDir = txt_bkupdir.Text;
			if (string.IsNullOrEmpty(filePath))
			{
				MessageBox.Show("取込ファイルが未入力です。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// This is a containment test, so any file name that includes BK_PayCalcDX.xlsm passes.
			if (Path.GetFileName(filePath).IndexOf("BK_PayCalcDX.xlsm") < 0)
			{
				MessageBox.Show("「BK_PayCalcDX.xlsm」を選択してください。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (!File.Exists(filePath))
			{
				MessageBox.Show("「BK_PayCalcDX.xlsm」が存在しません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			if (string.IsNullOrEmpty(bkupDir))
			{
				MessageBox.Show("バックアップ先フォルダが未入力です。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// Taking the last character is valid because the empty case has already returned; the
			// backslash is needed because the folder and the file name are joined by plain
			// concatenation.
			if (!bkupDir.Substring(bkupDir.Length - 1).Equals("\\"))
			{
				bkupDir += "\\";
			}
			if (!Directory.Exists(bkupDir))
			{
				MessageBox.Show("バックアップ先フォルダが存在しません。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The name is a 14-digit timestamp and an underscore, then the optional comment and an
			// underscore, then PayCalc.db. That gives 25 characters with no comment and 29 with a
			// three-character comment.
			fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_";
			fileName = !string.IsNullOrEmpty(txt_コメント.Text) ? fileName + txt_コメント.Text + "_" : fileName;
			fileName += "PayCalc.db";
			// The fixed parts contain none of these characters, so a match can only come from the
			// comment text.
			if (Regex.IsMatch(fileName, "[\\\\:*?\"<>|]"))
			{
				MessageBox.Show("バックアップコメントに入力不可の文字が含まれています。以下文字が含まれていないか見直してください。\r半角「\\(円マーク)」「:(コロン)」「*(アスタリスク)」「?(クエスチョンマーク)」「\"(ダブルクォート・二重引用符)」「<(大なり不等号)」「>(小なり不等号)」「|(縦線・バーティカルバー)」", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// With no comment, this check accepts a folder path of up to 235 characters.
			if ((bkupDir + fileName).Length > 260)
			{
				MessageBox.Show("ファイルパスが長すぎます。バックアップ先の変更またはバックアップコメントを短くしてください。", "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The dialog must exist before the thread starts because dataMigration calls
			// prgrs.updateProgress; ShowDialog blocks here until the worker closes it.
			prgrs = new F_Progress();
			System.Threading.Thread thread = new System.Threading.Thread(dataMigration);
			thread.Start();
			prgrs.ShowDialog();
			if (sysErrFlg)
			{
				MessageBox.Show("取込完了しました。給与計算DX2024Proで本ファイルを取込でください。ファイル名：" + bkupDir + fileName, "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			// Cleared so that the Close below skips the confirmation prompt.
			sysErrFlg = false;
			Close();
		}

		/// <summary>
		/// Runs on the worker thread. It decrypts the bundled database into a work folder, fills it
		/// from the workbook inside one transaction, and encrypts the result into the backup
		/// folder; the finally block deletes the decrypted copy, shuts Excel down and closes the
		/// progress dialog.
		/// </summary>
		private void dataMigration()
		{
			MFunction mFunction = new MFunction();
			DbAccess dbAccess = new DbAccess();
			Microsoft.Office.Interop.Excel.Application application = null;
			Workbook workbook = null;
			string filePath = txt_取込ファイル.Text;
			string bkupDir = txt_bkupdir.Text;
			try
			{
				// The worker reads the raw text box values again, so it repeats the handler's
				// trailing-backslash normalisation.
				if (!bkupDir.Substring(bkupDir.Length - 1).Equals("\\"))
				{
					bkupDir += "\\";
				}
				fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + "_";
				fileName = !string.IsNullOrEmpty(txt_コメント.Text) ? fileName + txt_コメント.Text + "_" : fileName;
				fileName += "PayCalc.db";
				// Work folder for the decrypted copy, created on first use.
				if (!Directory.Exists(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork"))
				{
					Directory.CreateDirectory(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork");
				}
				// 給与計算DX2024Proと共通のDBキー（製品側で取り込めるよう同じ値を使う）
				using (FileStream inStream = new FileStream(Path.GetFullPath("DB\\PayCalc.db"), FileMode.Open, FileAccess.Read))
				{
					using (FileStream outStream = new FileStream(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork\\Migration_PayCalc.db", FileMode.Create, FileAccess.Write))
					{
						EncryptDecrypt.Decrypt(inStream, outStream, "ENCRYPTION_PASSWORD_PLACEHOLDER");
					}
				}
				dbAccess.openFilePath(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork\\Migration_PayCalc.db");
				// The transaction begins before dataClere, so the clearing and every insert commit
				// or roll back together.
				dbAccess.biginTrans();
				application = new Microsoft.Office.Interop.Excel.Application();
				workbook = application.Workbooks.Open(Path.GetFullPath(filePath));
				application.Visible = false;
				dataClere(dbAccess);
				System.Reflection.Assembly executingAssembly = System.Reflection.Assembly.GetExecutingAssembly();
				// If the assembly has no version, the null-conditional yields null, and the
				// concatenation inserts an empty quoted value.
				dbAccess.executeNoneQuery("INSERT INTO M_バージョン管理 (アセンブリバージョン) VALUES ('" + executingAssembly.GetName().Version?.ToString() + "') ");
				// The returned flag is handed to each of the next five steps.
				bool cmpFlg = companyData(dbAccess, workbook);
				// Progress is the step number out of 19, rounded up. Step 1 gives about 5.26,
				// shown as 6, and step 10 gives about 52.63, shown as 53.
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 1));
				categoryData(dbAccess, workbook, cmpFlg);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 2));
				postData(dbAccess, workbook, cmpFlg);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 3));
				bankData(dbAccess, workbook, cmpFlg);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 4));
				reportData(dbAccess, workbook, cmpFlg);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 5));
				paymentDeductionData(dbAccess, workbook, cmpFlg);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 6));
				securityData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 7));
				backupData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 8));
				paymentDateData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 9));
				// The returned employee numbers feed the four steps that follow, so this step must
				// run before them.
				List<int?> employeeNumber = employeeData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 10));
				adjustmentData(dbAccess, workbook, employeeNumber);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 11));
				myNoData(dbAccess, workbook, employeeNumber);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 12));
				paymentData(dbAccess, workbook, employeeNumber);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 13));
				bonusData(dbAccess, workbook, employeeNumber);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 14));
				retirementSourceData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 15));
				seniorRemunerationData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 16));
				realEstateData(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 17));
				transferRealEstate(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m / 19 * 18));
				realEstateMediation(dbAccess, workbook);
				prgrs.updateProgress((int)Math.Ceiling(100m));
				dbAccess.commit();
				dbAccess.close();
				// Lets pending finalizers run after the connection is closed, before the decrypted
				// file is reopened for encryption.
				GC.Collect();
				GC.WaitForPendingFinalizers();
				using (FileStream inStream = new FileStream(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork\\Migration_PayCalc.db", FileMode.Open, FileAccess.Read))
				{
					using (FileStream outStream = new FileStream(bkupDir + fileName, FileMode.Create, FileAccess.Write))
					{
						EncryptDecrypt.Encrypt(inStream, outStream, "ENCRYPTION_PASSWORD_PLACEHOLDER");
					}
				}
			}
			catch (Exception ex)
			{
				// Undoes the clearing and the inserts; the decrypted copy is still deleted in
				// finally.
				dbAccess.rollback();
				mFunction.systemError(ex);
				// Suppresses the success message and the close confirmation.
				sysErrFlg = false;
			}
			finally
			{
				dbAccess.close();
				// Runs on both success and failure, so the decrypted database is not left in the
				// work folder.
				if (File.Exists(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork\\Migration_PayCalc.db"))
				{
					GC.Collect();
					GC.WaitForPendingFinalizers();
					File.Delete(MConst.DATABASE_DECRYPT_PATH + "PayCalcDXWork\\Migration_PayCalc.db");
				}
				if (workbook != null)
				{
					// Passing false closes the workbook without saving changes.
					workbook.Close(false, Type.Missing, Type.Missing);
					releaseComObject(workbook);
				}
				if (application != null)
				{
					application.Quit();
					releaseComObject(application);
				}
				// Runs last on every path, ending ShowDialog in the click handler so that it can
				// continue.
				prgrs.closeProgressDialog();
			}
		}
	}
}
