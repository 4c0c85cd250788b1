/*
 * Copies employee data from worksheets of an open Excel workbook into database tables. For each
 * non-null entry in the employee number list, myNoData and paymentData read cells from rows offset
 * by that entry's list index. Each of them loads the whole target table and appends the new rows.
 * It then writes the table back with the same SELECT statement and releases its worksheet in
 * finally. The list order must therefore match the sheet's row order. The small code helpers turn
 * fixed cell texts into code strings.
 */
using Excel = Microsoft.Office.Interop.Excel;
using PayCalcMigration.標準モジュール;
using System.Collections.Generic;
using System;
using System.Data;
using System.Windows.Forms;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
{

        private void myNoData(DbAccess db, Excel.Workbook xlBooks, List<int?> employeeNumber)
        {
            // マイナンバー情報
            Excel.Worksheet xlSheet = xlBooks.Sheets["PayT3"];
            try
            {
                string sql = "SELECT * FROM T_マイナンバー情報";
                // The same SQL is passed to executeUpdateAdapter below, so the rows added here
                // must use this table's column names.
                DataTable dt = db.executeQueryAdapter(sql);

                for (int i = 0; i < employeeNumber.Count; i++)
                {
                    if (employeeNumber[i] != null)
                    {
                        // Each new row is appended first and then filled through Rows.Count - 1,
                        // which is always the row just added.
                        dt.Rows.Add();
                        dt.Rows[dt.Rows.Count - 1]["Number"] = employeeNumber[i];
                        // Every cell value goes through dbNullChange before it is stored.
                        dt.Rows[dt.Rows.Count - 1]["本人"] = dbNullChange(xlSheet.Range["A" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["配偶者"] = dbNullChange(xlSheet.Range["B" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族１"] = dbNullChange(xlSheet.Range["C" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族２"] = dbNullChange(xlSheet.Range["D" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族３"] = dbNullChange(xlSheet.Range["E" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族４"] = dbNullChange(xlSheet.Range["F" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族５"] = dbNullChange(xlSheet.Range["G" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族６"] = dbNullChange(xlSheet.Range["H" + (5 + i)].Value);
                        dt.Rows[dt.Rows.Count - 1]["扶養親族７"] = dbNullChange(xlSheet.Range["I" + (5 + i)].Value);
                    }
                }

                // データベースに適用
                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception e)
            {
                // Errors go back to the caller, and the finally block still releases the
                // worksheet.
                throw e;
            }
            finally
            {
                // 解放したいオブジェクトを順に解放していく
                releaseComObject(xlSheet);
            }
        }

        /// <summary>
        /// Exact text matches give "障害"→"1", "特別障害"→"2" and "障害なし"→"3"; null or any other text,
        /// including text with extra spaces, gives null.
        /// </summary>
        private string syougaiCode(object syougai)
        {
            if (syougai == null)
            {
                return null;
            }
            else if (syougai.ToString() == "障害")
            {
                return "1";
            }
            else if (syougai.ToString() == "特別障害")
            {
                return "2";
            }
            else if (syougai.ToString() == "障害なし")
            {
                return "3";
            }

            return null;
        }
        /// <summary>
        /// Returns "1" only for the exact text "○"; null and anything else give "0".
        /// </summary>
        private string maruCode(object maru)
        {
            if (maru == null)
            {
                return "0";
            }
            else if (maru.ToString() == "○")
            {
                return "1";
            }

            return "0";
        }
        /// <summary>
        /// The null check runs before ToString, so an empty cell gives "0" and not an exception;
        /// only "同居" gives "1".
        /// </summary>
        private string dokyoCode(object dokyo)
        {
            if ((dokyo == null) || (dokyo.ToString() != "同居"))
            {
                return "0";
            }

            return "1";
        }
        /// <summary>
        /// Same pattern as dokyoCode: only "非居住者" gives "1".
        /// </summary>
        private string hijukyoCode(object jukyo)
        {
            if ((jukyo == null) || (jukyo.ToString() != "非居住者"))
            {
                return "0";
            }

            return "1";
        }

        /// <summary>
        /// Sheet "P" is read as twelve blocks that are 54 rows apart, starting at row 5. Block k
        /// holds list index i at row 5 + 54*(k-1) + i, so index 3 in block 2 is row 62.
        /// </summary>
        private void paymentData(DbAccess db, Excel.Workbook xlBooks, List<int?> employeeNumber)
        {
            Excel.Worksheet xlSheet = xlBooks.Sheets["P"];
            try
            {
                string sql = "SELECT * FROM T_給与トラン";
                DataTable dt = db.executeQueryAdapter(sql);
                for (int i = 0; i < employeeNumber.Count; i++)
                {
                    if (employeeNumber[i] != null)
                    {
                        // With i = 0 the rows are 5, 59, 113 … 599. Indexes must stay below 54,
                        // because i = 54 would give row 59, the first row of the next block.
                        payment(xlSheet, employeeNumber[i], (5 + i), 1, ref dt);
                        payment(xlSheet, employeeNumber[i], (59 + i), 2, ref dt);
                        payment(xlSheet, employeeNumber[i], (113 + i), 3, ref dt);
                        payment(xlSheet, employeeNumber[i], (167 + i), 4, ref dt);
                        payment(xlSheet, employeeNumber[i], (221 + i), 5, ref dt);
                        payment(xlSheet, employeeNumber[i], (275 + i), 6, ref dt);
                        payment(xlSheet, employeeNumber[i], (329 + i), 7, ref dt);
                        payment(xlSheet, employeeNumber[i], (383 + i), 8, ref dt);
                        payment(xlSheet, employeeNumber[i], (437 + i), 9, ref dt);
                        payment(xlSheet, employeeNumber[i], (491 + i), 10, ref dt);
                        payment(xlSheet, employeeNumber[i], (545 + i), 11, ref dt);
                        payment(xlSheet, employeeNumber[i], (599 + i), 12, ref dt);
                    }
                }

                // データベースに適用
                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // 解放したいオブジェクトを順に解放していく
                releaseComObject(xlSheet);
            }
        }
    }
}
