/*
 * Copies the automatic backup settings held in cells AD1 and AD2 of the workbook's ConsDT sheet
 * into the M_自動バックアップ設定 table. The table is loaded with a select, gets one appended row when the
 * cells qualify, and is saved back with that same query.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// バックアップ設定情報をダンプします。
        /// </summary>
        /// <param name="db">接続済みのDbAccess</param>
        /// <param name="xlBooks">開いているエクセルのブックオブジェクト</param>
        private void backupData(DbAccess db, Workbook xlBooks)
        {
            Worksheet sh = (Worksheet)xlBooks.Sheets["ConsDT"];
            try
            {
                string sql = "SELECT * FROM M_自動バックアップ設定";
                DataTable dt = db.executeQueryAdapter(sql);

                // The row is added only when AD1 is non-empty and AD2 holds a value. Otherwise the
                // table is saved unchanged.
                if (sh.Range["AD1"].Value != null &&
                    sh.Range["AD1"].Value != "" &&
                    sh.Range["AD2"].Value != null)
                {
                    dt.Rows.Add();
                    dt.Rows[dt.Rows.Count - 1]["No"] = 1;
                    dt.Rows[dt.Rows.Count - 1]["バックアップ先"] = dbNullChange(sh.Range["AD1"].Value);
                    dt.Rows[dt.Rows.Count - 1]["自動バックアップ有無"] = dbNullChange(sh.Range["AD2"].Value);
                }

                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The sheet's COM reference is released even when the query or update throws.
                releaseComObject(sh);
            }
        }
    }
}
