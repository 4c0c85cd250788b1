/*
 * Imports rows from the "PayHousyu" worksheet of an open Excel workbook into the table loaded from
 * T_年調報酬情報, then writes that table back in one update. Each sheet row from row 5 down becomes one
 * new DataRow. Most cells pass through dbNullChange, column C goes through fuyoTeisyutsu, and
 * column F is mapped to a single digit. The worksheet COM object is released in finally, whether
 * the import succeeds or throws.
 */
using System;
using PayCalcMigration.標準モジュール;
using Excel = Microsoft.Office.Interop.Excel;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The caller owns db and xlBooks; this method releases only the worksheet it fetches here.
        /// </summary>
        private void seniorRemunerationData(DbAccess db, Excel.Workbook xlBooks)
        {
            // This lookup sits before the try, so if it throws, finally does not run and there is
            // no sheet to release.
            Excel.Worksheet xlSheet = (Excel.Worksheet)xlBooks.Sheets["PayHousyu"];
            try
            {
                // SELECT * loads the existing rows together with the table's columns. New rows are
                // appended to them, and the same SQL is passed to executeUpdateAdapter at the end.
                string sql = "SELECT * FROM T_年調報酬情報";
                System.Data.DataTable dt = db.executeQueryAdapter(sql);

                // Sheet data starts at row 5, so rows 1 to 4 are never read.
                int idx = 5;
                // The loop stops at the first row whose column A is empty. A blank A cell partway
                // down ends the import, and rows below it are ignored.
                while (xlSheet.Range["A" + idx, Type.Missing].Value != null)
                {
                    // An empty row is added first, and every following assignment targets it
                    // through Rows[Count - 1].
                    dt.Rows.Add();
                    dt.Rows[dt.Rows.Count - 1]["No"] = dbNullChange(xlSheet.Range["A" + idx, Type.Missing].Value);
                    // Column C is the one cell converted by fuyoTeisyutsu instead of dbNullChange.
                    dt.Rows[dt.Rows.Count - 1]["提出"] = fuyoTeisyutsu(xlSheet.Range["C" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["名称"] = dbNullChange(xlSheet.Range["D" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["所在地"] = dbNullChange(xlSheet.Range["E" + idx, Type.Missing].Value);
                    // Column F must match a label exactly, for example "3号該当" stores "3". Any
                    // other value, including an empty cell, leaves 区分1 unassigned on the new row.
                    if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "1号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "1"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "2号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "2"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "3号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "3"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "4号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "4"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "5号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "5"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "6号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "6"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "7号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "7"; }
                    else if (string.Equals(xlSheet.Range["F" + idx, Type.Missing].Value, "8号該当")) { dt.Rows[dt.Rows.Count - 1]["区分1"] = "8"; }
                    // Columns G to K complete slot 1, alongside 区分1 from column F.
                    dt.Rows[dt.Rows.Count - 1]["細目1"] = dbNullChange(xlSheet.Range["G" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額1"] = dbNullChange(xlSheet.Range["H" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未払1"] = dbNullChange(xlSheet.Range["I" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["源泉徴収税額1"] = dbNullChange(xlSheet.Range["J" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未徴収税額1"] = dbNullChange(xlSheet.Range["K" + idx, Type.Missing].Value);
                    // Slots 2 to 5 repeat the same six fields (区分, 細目, 支払金額, 内未払, 源泉徴収税額, 内未徴収税額)
                    // in columns L–Q, R–W, X–AC and AD–AI. Unlike 区分1, these 区分 values are copied
                    // without label-to-digit mapping.
                    dt.Rows[dt.Rows.Count - 1]["区分2"] = dbNullChange(xlSheet.Range["L" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目2"] = dbNullChange(xlSheet.Range["M" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額2"] = dbNullChange(xlSheet.Range["N" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未払2"] = dbNullChange(xlSheet.Range["O" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["源泉徴収税額2"] = dbNullChange(xlSheet.Range["P" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未徴収税額2"] = dbNullChange(xlSheet.Range["Q" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分3"] = dbNullChange(xlSheet.Range["R" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目3"] = dbNullChange(xlSheet.Range["S" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額3"] = dbNullChange(xlSheet.Range["T" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未払3"] = dbNullChange(xlSheet.Range["U" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["源泉徴収税額3"] = dbNullChange(xlSheet.Range["V" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未徴収税額3"] = dbNullChange(xlSheet.Range["W" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分4"] = dbNullChange(xlSheet.Range["X" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目4"] = dbNullChange(xlSheet.Range["Y" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額4"] = dbNullChange(xlSheet.Range["Z" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未払4"] = dbNullChange(xlSheet.Range["AA" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["源泉徴収税額4"] = dbNullChange(xlSheet.Range["AB" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未徴収税額4"] = dbNullChange(xlSheet.Range["AC" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分5"] = dbNullChange(xlSheet.Range["AD" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目5"] = dbNullChange(xlSheet.Range["AE" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額5"] = dbNullChange(xlSheet.Range["AF" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未払5"] = dbNullChange(xlSheet.Range["AG" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["源泉徴収税額5"] = dbNullChange(xlSheet.Range["AH" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["内未徴収税額5"] = dbNullChange(xlSheet.Range["AI" + idx, Type.Missing].Value);
                    // Columns AJ to AM hold the per-row fields that follow the five slots.
                    dt.Rows[dt.Rows.Count - 1]["摘要"] = dbNullChange(xlSheet.Range["AJ" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払受者区分"] = dbNullChange(xlSheet.Range["AK" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払受者番号"] = dbNullChange(xlSheet.Range["AL" + idx, Type.Missing].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分名称"] = dbNullChange(xlSheet.Range["AM" + idx, Type.Missing].Value);
                    // Advances to the next sheet row. The loop condition then re-reads column A
                    // there.
                    idx++;
                }
                // All rows are written in a single call after the loop. If any cell read or
                // conversion throws earlier, nothing reaches the database.
                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on both success and failure, so the worksheet reference is released once
                // per call.
                releaseComObject(xlSheet);
            }
        }
    }
}
