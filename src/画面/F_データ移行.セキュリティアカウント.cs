/*
 * Copies the security account settings from the workbook's ConsDT sheet into the M_セキュリティアカウント設定
 * table. The method loads that table's current rows into a DataTable and appends one row built
 * from cells AF1, AF2 and AG1 when all three hold text. It then passes the table, with the same
 * SELECT, to executeUpdateAdapter.
 */
using PayCalcMigration.標準モジュール;
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// セキリュティアカウント設定情報移行処理
        /// </summary>
        /// <param name="db"></param>
        /// <param name="xlBooks"></param>
        private void securityData(DbAccess db, Excel.Workbook xlBooks)
        {
            // シート取得
            Excel.Worksheet xlSheet = (Excel.Worksheet)xlBooks.Sheets["ConsDT"];

            try
            {
                // SQL作成
                string sql = "SELECT * FROM M_セキュリティアカウント設定";

                // テーブル
                DataTable dt = db.executeQueryAdapter(sql);

                // 初期データ登録
                // シートにアカウント情報が全て入力されている場合
                if (xlSheet.Range["AF1"].Value != null && xlSheet.Range["AF1"].Value.ToString() != ""
                    && xlSheet.Range["AF2"].Value != null && xlSheet.Range["AF2"].Value.ToString() != ""
                    && xlSheet.Range["AG1"].Value != null && xlSheet.Range["AG1"].Value.ToString() != "")
                {
                    // The new row always gets No 1, whatever rows were already loaded. If any of
                    // the three cells is empty or missing, no row is added, but the update below
                    // still runs.
                    dt.Rows.Add();

                    // セキュリティ設定情報
                    dt.Rows[dt.Rows.Count - 1]["No"] = 1;
                    dt.Rows[dt.Rows.Count - 1]["アカウントID"] = dbNullChange(xlSheet.Range["AF1"].Value);
                    dt.Rows[dt.Rows.Count - 1]["パスワード"] = dbNullChange(xlSheet.Range["AF2"].Value);
                    dt.Rows[dt.Rows.Count - 1]["利用者"] = dbNullChange(xlSheet.Range["AG1"].Value);
                }

                // 更新
                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // This runs on success and on failure alike, so the worksheet reference is always
                // released; xlBooks is left to the caller.
                releaseComObject(xlSheet);
            }
        }
    }
}
