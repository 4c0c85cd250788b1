/*
 * Copies employee rows from the "PayT1" worksheet of an open Excel workbook into the T_従業員情報
 * table. The method first loads that table with a SELECT * query, then appends one DataRow for
 * each sheet row that has a name or furigana, passing every cell through dbNullChange and the two
 * date cells through dateFormat. The filled table and the same query go to executeUpdateAdapter in
 * one call. The method returns a list whose positions match the sheet rows, and the worksheet COM
 * object is released in finally on every path.
 */
using Microsoft.Office.Interop.Excel;
using PayCalcMigration.標準モジュール;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// Returns exactly 50 entries, one per sheet row from 5 to 54, so index k means sheet row k
        /// + 5 (index 0 is row 5, index 49 is row 54). A copied row gives its column A value and a
        /// skipped row gives null.
        /// </summary>
        private List<int?> employeeData(DbAccess db, Workbook xlBooks)
        {
            Worksheet xlSheet = (Worksheet)xlBooks.Sheets["PayT1"];
            List<int?> employeeNumber = new List<int?>();
            try
            {
                string strSql = "SELECT * FROM T_従業員情報";

                // Loading the existing rows gives the DataTable the table's columns, so the named
                // column assignments below resolve. New rows are added after the loaded ones.
                DataTable data = db.executeQueryAdapter(strSql);

                // Counts only copied rows, so 並び順 has no gaps. If rows 5 and 7 are filled and row
                // 6 is blank, they get 1 and 2.
                int seqNo = 1;
                // The range is fixed at 5 to 54, and rows outside it are never read. In the test
                // below, && binds tighter than ||, so a row is kept when C is non-empty or D is
                // non-empty.
                for (int i = 5; i <= 54; i++)
                {
                    // 氏名もフリガナも登録されていない行はスキップする
                    if (xlSheet.Range["C" + i].Value != null
                        && xlSheet.Range["C" + i].Value != ""
                        || xlSheet.Range["D" + i].Value != null
                        && xlSheet.Range["D" + i].Value != ""
                        )
                    {
                        data.Rows.Add();
                        // Every assignment targets Rows.Count - 1, the row added just above. Each
                        // field is mapped by an explicit column letter, so a change to the sheet
                        // layout means editing these letters.
                        data.Rows[data.Rows.Count - 1]["Number"] = dbNullChange(xlSheet.Range["A" + i].Value);
                        data.Rows[data.Rows.Count - 1]["No"] = dbNullChange(xlSheet.Range["B" + i].Value);
                        data.Rows[data.Rows.Count - 1]["氏名"] = dbNullChange(xlSheet.Range["C" + i].Value);
                        data.Rows[data.Rows.Count - 1]["フリガナ"] = dbNullChange(xlSheet.Range["D" + i].Value);
                        data.Rows[data.Rows.Count - 1]["郵便番号"] = dbNullChange(xlSheet.Range["E" + i].Value);
                        data.Rows[data.Rows.Count - 1]["住所１"] = dbNullChange(xlSheet.Range["F" + i].Value);
                        data.Rows[data.Rows.Count - 1]["住所２"] = dbNullChange(xlSheet.Range["G" + i].Value);
                        data.Rows[data.Rows.Count - 1]["部門番号"] = dbNullChange(xlSheet.Range["H" + i].Value);
                        data.Rows[data.Rows.Count - 1]["役職番号"] = dbNullChange(xlSheet.Range["I" + i].Value);
                        data.Rows[data.Rows.Count - 1]["性別コード"] = dbNullChange(xlSheet.Range["AW" + i].Value);
                        // dateFormat runs before dbNullChange, so the date is converted first and
                        // the result then goes through the same null handling as the other cells.
                        data.Rows[data.Rows.Count - 1]["生年月日"] = dbNullChange(dateFormat(xlSheet.Range["J" + i].Value));
                        data.Rows[data.Rows.Count - 1]["就退区分"] = dbNullChange(xlSheet.Range["N" + i].Value);
                        data.Rows[data.Rows.Count - 1]["就退年月日"] = dbNullChange(dateFormat(xlSheet.Range["O" + i].Value));
                        data.Rows[data.Rows.Count - 1]["健康保険"] = dbNullChange(xlSheet.Range["R" + i].Value);
                        data.Rows[data.Rows.Count - 1]["介護保険"] = dbNullChange(xlSheet.Range["S" + i].Value);
                        data.Rows[data.Rows.Count - 1]["厚生年金"] = dbNullChange(xlSheet.Range["T" + i].Value);
                        data.Rows[data.Rows.Count - 1]["年金基金"] = dbNullChange(xlSheet.Range["BD" + i].Value);
                        data.Rows[data.Rows.Count - 1]["雇用保険"] = dbNullChange(xlSheet.Range["U" + i].Value);
                        data.Rows[data.Rows.Count - 1]["所得税源泉"] = dbNullChange(xlSheet.Range["V" + i].Value);
                        data.Rows[data.Rows.Count - 1]["本人障害者"] = dbNullChange(xlSheet.Range["W" + i].Value);
                        data.Rows[data.Rows.Count - 1]["本人寡婦夫"] = dbNullChange(xlSheet.Range["Y" + i].Value);
                        data.Rows[data.Rows.Count - 1]["本人勤労学生"] = dbNullChange(xlSheet.Range["Z" + i].Value);
                        data.Rows[data.Rows.Count - 1]["配偶者区分"] = dbNullChange(xlSheet.Range["AA" + i].Value);
                        data.Rows[data.Rows.Count - 1]["配偶者障害者"] = dbNullChange(xlSheet.Range["AB" + i].Value);
                        data.Rows[data.Rows.Count - 1]["配偶者合計所得見積"] = dbNullChange(xlSheet.Range["BF" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族親族数"] = dbNullChange(xlSheet.Range["AC" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族同居老親"] = dbNullChange(xlSheet.Range["AD" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族老人"] = dbNullChange(xlSheet.Range["AE" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族特定"] = dbNullChange(xlSheet.Range["AF" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族同居特別"] = dbNullChange(xlSheet.Range["AG" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族特別障害"] = dbNullChange(xlSheet.Range["AH" + i].Value);
                        data.Rows[data.Rows.Count - 1]["扶養親族一般障害"] = dbNullChange(xlSheet.Range["AI" + i].Value);
                        data.Rows[data.Rows.Count - 1]["源泉税額計算の扶養親族数"] = dbNullChange(xlSheet.Range["AO" + i].Value);
                        data.Rows[data.Rows.Count - 1]["住民税1_5月"] = dbNullChange(xlSheet.Range["AJ" + i].Value);
                        data.Rows[data.Rows.Count - 1]["住民税6月"] = dbNullChange(xlSheet.Range["AK" + i].Value);
                        data.Rows[data.Rows.Count - 1]["住民税7_12月"] = dbNullChange(xlSheet.Range["AL" + i].Value);
                        data.Rows[data.Rows.Count - 1]["法定内残業単価"] = dbNullChange(xlSheet.Range["BB" + i].Value);
                        data.Rows[data.Rows.Count - 1]["普通残業単価"] = dbNullChange(xlSheet.Range["AV" + i].Value);
                        data.Rows[data.Rows.Count - 1]["普通残業単価60h超"] = dbNullChange(xlSheet.Range["BG" + i].Value);
                        data.Rows[data.Rows.Count - 1]["深夜残業単価"] = dbNullChange(xlSheet.Range["AX" + i].Value);
                        data.Rows[data.Rows.Count - 1]["深夜残業単価60h超"] = dbNullChange(xlSheet.Range["BH" + i].Value);
                        data.Rows[data.Rows.Count - 1]["休日残業単価"] = dbNullChange(xlSheet.Range["AY" + i].Value);
                        data.Rows[data.Rows.Count - 1]["休日残業単価60h超"] = dbNullChange(xlSheet.Range["BI" + i].Value);
                        data.Rows[data.Rows.Count - 1]["休日深夜残業単価"] = dbNullChange(xlSheet.Range["AZ" + i].Value);
                        data.Rows[data.Rows.Count - 1]["休日深夜残業単価60h超"] = dbNullChange(xlSheet.Range["BJ" + i].Value);
                        data.Rows[data.Rows.Count - 1]["報酬月額"] = dbNullChange(xlSheet.Range["BA" + i].Value);
                        data.Rows[data.Rows.Count - 1]["日給単価"] = dbNullChange(xlSheet.Range["BC" + i].Value);
                        data.Rows[data.Rows.Count - 1]["賞与累計"] = dbNullChange(xlSheet.Range["BE" + i].Value);
                        data.Rows[data.Rows.Count - 1]["銀行番号"] = dbNullChange(xlSheet.Range["AR" + i].Value);
                        data.Rows[data.Rows.Count - 1]["預金種類"] = dbNullChange(xlSheet.Range["AT" + i].Value);
                        data.Rows[data.Rows.Count - 1]["口座番号"] = dbNullChange(xlSheet.Range["AU" + i].Value);
                        // The value comes from the counter, not from a sheet cell.
                        data.Rows[data.Rows.Count - 1]["並び順"] = seqNo;

                        // This reads the raw column A value, not the dbNullChange result stored in
                        // Number above.
                        employeeNumber.Add((int?)xlSheet.Range["A" + i].Value);
                        seqNo++;
                    }
                    else
                    {
                        // The null placeholder keeps list positions lined up with sheet rows for
                        // callers that index the result.
                        employeeNumber.Add(null);
                    }
                    
                }

                // All new rows are written in one call after the loop. An exception while reading
                // cells means nothing from this sheet reaches this call.
                db.executeUpdateAdapter(strSql, data);

                return employeeNumber;
            }
            catch (Exception ex)
            {
                // Passes the failure on to the caller, after finally has run.
                throw ex;
            }
            finally
            {
                // Only the worksheet obtained here is released. The workbook belongs to the caller
                // and stays open.
                releaseComObject(xlSheet);
            }
        }
    }
}
