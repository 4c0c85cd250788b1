/*
 * Copies one set of payment and deduction item settings from the "payitem" worksheet of an Excel
 * workbook into the M_支給控除項目設定 table, as part of the F_データ移行 form. When cmpFlg is true,
 * paymentDeductionData inserts a seed row, loads the table into a DataTable, and fills the last
 * row of that table from fixed cell addresses. It then writes the table back through the same
 * DbAccess instance. The worksheet reference is handed to releaseComObject in a finally block, so
 * it is released whether the copy succeeds, fails or is skipped.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        #region 給与
        /// <summary>
        /// 支給控除データ
        /// </summary>
        /// <param name="db"></param>
        /// <param name="xlBooks"></param>
        /// <param name="cmpFlg"></param>
        private void paymentDeductionData(DbAccess db, Excel.Workbook xlBooks, bool cmpFlg)
        {
            // The sheet is fetched before the try block, so if the "payitem" lookup throws, the
            // finally block is never reached and no sheet reference exists to release.
            Excel.Worksheet xlSheet = (Excel.Worksheet)xlBooks.Sheets["payitem"];
            try
            {
                // When cmpFlg is false, no cell is read and no table is touched; only the release
                // in the finally block runs.
                if (cmpFlg == true)
                {
                    // The same query text is used to load dt here and is passed again to
                    // executeUpdateAdapter below, so the loaded table and the update target have
                    // the same columns.
                    string sql = "SELECT * FROM M_支給控除項目設定";
                    // The INSERT sets only レコード番号, so the loaded table includes a row for the new
                    // record; every other column is filled through the DataTable rather than
                    // through this statement.
                    db.executeNoneQuery("INSERT INTO M_支給控除項目設定 (レコード番号) VALUES ('1') ");
                    DataTable dt = db.executeQueryAdapter(sql);
                    // Every assignment below targets dt.Rows[dt.Rows.Count - 1], the last row of
                    // the result. If the select returned no rows, the index would be -1 and the
                    // access throws, leaving through the catch and finally blocks. This line also
                    // sets レコード番号 to the number 1, where the INSERT supplied the text '1'.
                    dt.Rows[dt.Rows.Count - 1]["レコード番号"] = 1;
                    // Salary payments start at row 6: B6 is basic pay, then rows 7–18 hold twelve
                    // allowance pairs, with column A giving the non-taxable category and column B
                    // the item. Item n reads A(6+n) and B(6+n), so item 3 comes from A9/B9 and
                    // item 12 from A18/B18. Each cell value passes through dbNullChange before it
                    // is stored.
                    dt.Rows[dt.Rows.Count - 1]["基本給"] = dbNullChange(xlSheet.Range["B6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分１"] = dbNullChange(xlSheet.Range["A7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１"] = dbNullChange(xlSheet.Range["B7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分２"] = dbNullChange(xlSheet.Range["A8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目２"] = dbNullChange(xlSheet.Range["B8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分３"] = dbNullChange(xlSheet.Range["A9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目３"] = dbNullChange(xlSheet.Range["B9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分４"] = dbNullChange(xlSheet.Range["A10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目４"] = dbNullChange(xlSheet.Range["B10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分５"] = dbNullChange(xlSheet.Range["A11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目５"] = dbNullChange(xlSheet.Range["B11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分６"] = dbNullChange(xlSheet.Range["A12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目６"] = dbNullChange(xlSheet.Range["B12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分７"] = dbNullChange(xlSheet.Range["A13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目７"] = dbNullChange(xlSheet.Range["B13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分８"] = dbNullChange(xlSheet.Range["A14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目８"] = dbNullChange(xlSheet.Range["B14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分９"] = dbNullChange(xlSheet.Range["A15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目９"] = dbNullChange(xlSheet.Range["B15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分１０"] = dbNullChange(xlSheet.Range["A16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１０"] = dbNullChange(xlSheet.Range["B16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分１１"] = dbNullChange(xlSheet.Range["A17"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１１"] = dbNullChange(xlSheet.Range["B17"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給非課税区分１２"] = dbNullChange(xlSheet.Range["A18"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１２"] = dbNullChange(xlSheet.Range["B18"].Value);
                    // Column B continues directly after the allowance block. Rows 19 to 23 supply
                    // overtime, attendance deduction, taxable commuting, non-taxable commuting and
                    // the gross salary total.
                    dt.Rows[dt.Rows.Count - 1]["時間外手当"] = dbNullChange(xlSheet.Range["B19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["勤怠控除"] = dbNullChange(xlSheet.Range["B20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["課税通勤費"] = dbNullChange(xlSheet.Range["B21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["非課税通勤費"] = dbNullChange(xlSheet.Range["B22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与総支給額"] = dbNullChange(xlSheet.Range["B23"].Value);
                    // Column C holds salary deductions from row 6. Rows 6–10 are the five
                    // insurance amounts and rows 11–14 are the totals and taxes. Deduction item n
                    // is read from C(14+n), so item 1 is C15 and item 8 is C22, and C23 and C24
                    // close the column with totals.
                    dt.Rows[dt.Rows.Count - 1]["給与健康保険"] = dbNullChange(xlSheet.Range["C6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与介護保険"] = dbNullChange(xlSheet.Range["C7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与厚生年金"] = dbNullChange(xlSheet.Range["C8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与年金基金"] = dbNullChange(xlSheet.Range["C9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与雇用保険"] = dbNullChange(xlSheet.Range["C10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与社会保険合計"] = dbNullChange(xlSheet.Range["C11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与課税対象額"] = dbNullChange(xlSheet.Range["C12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与所得税"] = dbNullChange(xlSheet.Range["C13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与住民税"] = dbNullChange(xlSheet.Range["C14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目１"] = dbNullChange(xlSheet.Range["C15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目２"] = dbNullChange(xlSheet.Range["C16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目３"] = dbNullChange(xlSheet.Range["C17"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目４"] = dbNullChange(xlSheet.Range["C18"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目５"] = dbNullChange(xlSheet.Range["C19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目６"] = dbNullChange(xlSheet.Range["C20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目７"] = dbNullChange(xlSheet.Range["C21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除項目８"] = dbNullChange(xlSheet.Range["C22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["総控除額"] = dbNullChange(xlSheet.Range["C23"].Value);
                    dt.Rows[dt.Rows.Count - 1]["給与控除差引支給額"] = dbNullChange(xlSheet.Range["C24"].Value);
                    // Column E holds bonus payments. E6 is the bonus itself and allowance item n
                    // is read from E(6+n), so item 16 is E22, with the gross total at E23. Unlike
                    // salary, no non-taxable category column is read for bonus allowances.
                    dt.Rows[dt.Rows.Count - 1]["賞与"] = dbNullChange(xlSheet.Range["E6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１"] = dbNullChange(xlSheet.Range["E7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目２"] = dbNullChange(xlSheet.Range["E8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目３"] = dbNullChange(xlSheet.Range["E9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目４"] = dbNullChange(xlSheet.Range["E10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目５"] = dbNullChange(xlSheet.Range["E11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目６"] = dbNullChange(xlSheet.Range["E12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目７"] = dbNullChange(xlSheet.Range["E13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目８"] = dbNullChange(xlSheet.Range["E14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目９"] = dbNullChange(xlSheet.Range["E15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１０"] = dbNullChange(xlSheet.Range["E16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１１"] = dbNullChange(xlSheet.Range["E17"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１２"] = dbNullChange(xlSheet.Range["E18"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１３"] = dbNullChange(xlSheet.Range["E19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１４"] = dbNullChange(xlSheet.Range["E20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１５"] = dbNullChange(xlSheet.Range["E21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与手当項目１６"] = dbNullChange(xlSheet.Range["E22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与総支給額"] = dbNullChange(xlSheet.Range["E23"].Value);
                    // Column F holds bonus deductions. There is no resident-tax row here, so the
                    // items start one row higher than on the salary side. Item n is read from
                    // F(13+n), so item 1 is F14 and item 9 is F22, with totals at F23 and F24.
                    dt.Rows[dt.Rows.Count - 1]["賞与健康保険"] = dbNullChange(xlSheet.Range["F6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与介護保険"] = dbNullChange(xlSheet.Range["F7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与厚生年金"] = dbNullChange(xlSheet.Range["F8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与年金基金"] = dbNullChange(xlSheet.Range["F9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与雇用保険"] = dbNullChange(xlSheet.Range["F10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与社会保険合計"] = dbNullChange(xlSheet.Range["F11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与課税対象額"] = dbNullChange(xlSheet.Range["F12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与所得税"] = dbNullChange(xlSheet.Range["F13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目１"] = dbNullChange(xlSheet.Range["F14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目２"] = dbNullChange(xlSheet.Range["F15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目３"] = dbNullChange(xlSheet.Range["F16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目４"] = dbNullChange(xlSheet.Range["F17"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目５"] = dbNullChange(xlSheet.Range["F18"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目６"] = dbNullChange(xlSheet.Range["F19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目７"] = dbNullChange(xlSheet.Range["F20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目８"] = dbNullChange(xlSheet.Range["F21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除項目９"] = dbNullChange(xlSheet.Range["F22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与総控除額"] = dbNullChange(xlSheet.Range["F23"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与控除差引支給額"] = dbNullChange(xlSheet.Range["F24"].Value);
                    // The item-name print flag is read from A2, above the payment and deduction
                    // tables.
                    dt.Rows[dt.Rows.Count - 1]["項目名印字フラグ"] = dbNullChange(xlSheet.Range["A2"].Value);
                    // Pushes the edited DataTable back to the database, passing the same SELECT
                    // text that loaded it.
                    db.executeUpdateAdapter(sql, dt);
                }
            }
            catch (Exception ex)
            {
                // Rethrows to the caller so a failed copy is not silently ignored; the finally
                // block below still runs before the exception leaves the method.
                throw ex;
            }
            finally
            {
                // Runs on every exit from the try block, including the skipped case and any
                // exception, and hands the worksheet to releaseComObject.
                releaseComObject(xlSheet);
            }
        }
        #endregion


    }
}
