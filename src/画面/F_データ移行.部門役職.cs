/*
 * Copies name lists from the "kaisya" worksheet of an Excel workbook into M_部門情報 and M_役職情報, one
 * method per table. Each method works only when cmpFlg is true. It loads the whole table through
 * db.executeQueryAdapter, appends a row numbered 0 named 未設定, then appends one row for each filled
 * cell in its worksheet row. It then passes the same SQL and DataTable to db.executeUpdateAdapter.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;


namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : System.Windows.Forms.Form
    {
        /// <summary>
        /// 部門情報
        /// </summary>
        /// <param name="db"></param>
        /// <param name="xlBooks"></param>
        /// <param name="cmpFlg"></param>
        private void categoryData(標準モジュール.DbAccess db, Excel.Workbook xlBooks, bool cmpFlg)
        {
            // The sheet is taken before the try so that finally can release it, even when cmpFlg
            // is false and nothing is read.
            Excel.Worksheet sheet = (Excel.Worksheet)xlBooks.Sheets["kaisya"];

            try
            {
                // cnt is 0 for the 未設定 row and then counts filled cells only, so blank cells leave
                // no gaps; e.g. if B4 and D4 are filled and C4 is empty, they get 1 and 2.
                int cnt = 0;

                //--マスタの初期化
                if (cmpFlg == true)
                {
                    // The same SQL text is reused for executeUpdateAdapter, so the query and the
                    // table it fills must stay in step.
                    string sql = "SELECT * FROM M_部門情報";

                    //--DBから対象テーブルをSQL実行
                    DataTable updtDt = db.executeQueryAdapter(sql);

                    //--DBのデータを更新------
                    updtDt.Rows.Add();
                    // New rows follow whatever rows the SELECT returned; nothing here removes
                    // existing rows before the write-back.
                    updtDt.Rows[updtDt.Rows.Count - 1]["部門番号"] = cnt;
                    updtDt.Rows[updtDt.Rows.Count - 1]["部門名"] = "未設定";

                    //--Excelから情報取得
                    for (int j = 2; j <= 16; j++)
                    {
                        // Scans columns B through P (2 to 16) of row 4; null or empty cells are
                        // skipped and use no number.
                        if (sheet.Cells[4, j].Value != null && sheet.Cells[4, j].Value.ToString() != "")
                        {
                            updtDt.Rows.Add();
                            cnt++;

                            updtDt.Rows[updtDt.Rows.Count - 1]["部門番号"] = cnt;
                            updtDt.Rows[updtDt.Rows.Count - 1]["部門名"] = dbNullChange(sheet.Cells[4, j].Value);
                        }
                    }

                    //--DBのデータを更新
                    db.executeUpdateAdapter(sql, updtDt);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                releaseComObject(sheet);
            }
        }

        /// <summary>
        /// 役職情報
        /// </summary>
        /// <param name="db"></param>
        /// <param name="xlBooks"></param>
        /// <param name="cmpFlg"></param>
        private void postData(標準モジュール.DbAccess db, Excel.Workbook xlBooks, bool cmpFlg)
        {
            // Same flow as categoryData, but row 6 feeds 役職番号 and 役職名.
            Excel.Worksheet sheet = (Excel.Worksheet)xlBooks.Sheets["kaisya"];

            try
            {
                int cnt = 0;

                //--マスタの初期化
                if (cmpFlg == true)
                {
                    string sql = "SELECT * FROM M_役職情報";

                    //--DBから対象テーブルをSQL実行
                    DataTable updtDt = db.executeQueryAdapter(sql);

                    //--DBのデータを更新------
                    updtDt.Rows.Add();
                    updtDt.Rows[updtDt.Rows.Count - 1]["役職番号"] = cnt;
                    updtDt.Rows[updtDt.Rows.Count - 1]["役職名"] = "未設定";

                    //--Excelから情報取得
                    for (int j = 2; j <= 16; j++)
                    {
                        // Row 6, columns 2 to 16, with the same skipping rule as the department
                        // list.
                        if (sheet.Cells[6, j].Value != null && sheet.Cells[6, j].Value.ToString() != "")
                        {
                            updtDt.Rows.Add();
                            cnt++;

                            updtDt.Rows[updtDt.Rows.Count - 1]["役職番号"] = cnt;
                            updtDt.Rows[updtDt.Rows.Count - 1]["役職名"] = dbNullChange(sheet.Cells[6, j].Value);
                        }
                    }

                    //--DBのデータを更新
                    db.executeUpdateAdapter(sql, updtDt);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                releaseComObject(sheet);
            }
        } 
    }
}
