/*
 * Copies payment-date settings from the "paydate" and "ConsDT" sheets of an Excel workbook into
 * the M_支給日情報 table. paymentDateData loads the table through the DbAccess adapter and, when
 * paydate cell F1 holds a value, appends one row for company 1. That row is filled from fixed
 * cells: twelve monthly payment slots and four bonus slots. The method then sets 支給日登録フラグ on
 * M_会社情報 to '1' or '0', depending on whether that row was built, and saves the table with the same
 * query text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;
using Excel = Microsoft.Office.Interop.Excel;


namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// The workbook must contain sheets named "paydate" and "ConsDT", since both are looked up
        /// by name. Year, day, month and count values are passed through dbNullChange as they are;
        /// the only branching on a cell's content is for F1 and C3.
        /// </summary>
        private void paymentDateData(DbAccess db, Excel.Workbook xlBooks)
        {
            Excel.Worksheet paydate = (Excel.Worksheet)xlBooks.Sheets["paydate"];
            Excel.Worksheet consDT = (Excel.Worksheet)xlBooks.Sheets["ConsDT"];

            try
            {
                DataTable dt;
                // The same query text is passed to executeUpdateAdapter when saving, so the rows
                // loaded here and the row appended below are written back through one adapter
                // call.
                string strSql = "SELECT * FROM M_支給日情報";
                // Existing rows stay in the table. The new row is appended after them rather than
                // replacing them.
                dt = db.executeQueryAdapter(strSql);

                // An empty F1 means there is no payment-date data. In that case no row is added
                // and the registration flag is set to '0' instead of '1'.
                if (paydate.Range["F1"].Value != null)
                {
                    // Add with no arguments appends a row holding each column's default value.
                    // Every assignment that follows reaches that row as dt.Rows[dt.Rows.Count -
                    // 1], which is the last, just-appended row.
                    dt.Rows.Add();
                    // The company number is fixed at 1 and is not read from the sheet.
                    dt.Rows[dt.Rows.Count - 1]["会社番号"] = 1;
                    dt.Rows[dt.Rows.Count - 1]["支給年"] = dbNullChange(paydate.Range["F1"].Value);

                    // Only the exact texts "前月" and "当月" are mapped, to "1" and "2". Any other
                    // text, or an empty C3, assigns nothing, so 締月 keeps its column default.
                    if (string.Equals(paydate.Range["C3"].Value, "前月"))
                        dt.Rows[dt.Rows.Count - 1]["締月"] = "1";
                    else if (string.Equals(paydate.Range["C3"].Value, "当月"))
                        dt.Rows[dt.Rows.Count - 1]["締月"] = "2";

                    dt.Rows[dt.Rows.Count - 1]["締日付"] = dbNullChange(paydate.Range["D3"].Value);

                    // Monthly slot n reads paydate row n+4: C gives the month, D the day, H the
                    // target year, J the target month and F the working-day count. For example,
                    // slot 3 reads C7, D7, H7, J7 and F7.
                    dt.Rows[dt.Rows.Count - 1]["支給月１"] = dbNullChange(paydate.Range["C5"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日１"] = dbNullChange(paydate.Range["D5"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年１"] = dbNullChange(paydate.Range["H5"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月１"] = dbNullChange(paydate.Range["J5"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数１"] = dbNullChange(paydate.Range["F5"].Value);
                    // Processed flags come from the ConsDT sheet, column Q, starting at row 21.
                    // Monthly slot n uses Q(n+20), so slot 12 ends at Q32.
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ１"] = dbNullChange(consDT.Range["Q21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月２"] = dbNullChange(paydate.Range["C6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日２"] = dbNullChange(paydate.Range["D6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年２"] = dbNullChange(paydate.Range["H6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月２"] = dbNullChange(paydate.Range["J6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数２"] = dbNullChange(paydate.Range["F6"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ２"] = dbNullChange(consDT.Range["Q22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月３"] = dbNullChange(paydate.Range["C7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日３"] = dbNullChange(paydate.Range["D7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年３"] = dbNullChange(paydate.Range["H7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月３"] = dbNullChange(paydate.Range["J7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数３"] = dbNullChange(paydate.Range["F7"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ３"] = dbNullChange(consDT.Range["Q23"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月４"] = dbNullChange(paydate.Range["C8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日４"] = dbNullChange(paydate.Range["D8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年４"] = dbNullChange(paydate.Range["H8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月４"] = dbNullChange(paydate.Range["J8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数４"] = dbNullChange(paydate.Range["F8"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ４"] = dbNullChange(consDT.Range["Q24"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月５"] = dbNullChange(paydate.Range["C9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日５"] = dbNullChange(paydate.Range["D9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年５"] = dbNullChange(paydate.Range["H9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月５"] = dbNullChange(paydate.Range["J9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数５"] = dbNullChange(paydate.Range["F9"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ５"] = dbNullChange(consDT.Range["Q25"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月６"] = dbNullChange(paydate.Range["C10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日６"] = dbNullChange(paydate.Range["D10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年６"] = dbNullChange(paydate.Range["H10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月６"] = dbNullChange(paydate.Range["J10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数６"] = dbNullChange(paydate.Range["F10"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ６"] = dbNullChange(consDT.Range["Q26"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月７"] = dbNullChange(paydate.Range["C11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日７"] = dbNullChange(paydate.Range["D11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年７"] = dbNullChange(paydate.Range["H11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月７"] = dbNullChange(paydate.Range["J11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数７"] = dbNullChange(paydate.Range["F11"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ７"] = dbNullChange(consDT.Range["Q27"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月８"] = dbNullChange(paydate.Range["C12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日８"] = dbNullChange(paydate.Range["D12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年８"] = dbNullChange(paydate.Range["H12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月８"] = dbNullChange(paydate.Range["J12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数８"] = dbNullChange(paydate.Range["F12"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ８"] = dbNullChange(consDT.Range["Q28"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月９"] = dbNullChange(paydate.Range["C13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日９"] = dbNullChange(paydate.Range["D13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年９"] = dbNullChange(paydate.Range["H13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月９"] = dbNullChange(paydate.Range["J13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数９"] = dbNullChange(paydate.Range["F13"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ９"] = dbNullChange(consDT.Range["Q29"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月１０"] = dbNullChange(paydate.Range["C14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日１０"] = dbNullChange(paydate.Range["D14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年１０"] = dbNullChange(paydate.Range["H14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月１０"] = dbNullChange(paydate.Range["J14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数１０"] = dbNullChange(paydate.Range["F14"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ１０"] = dbNullChange(consDT.Range["Q30"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月１１"] = dbNullChange(paydate.Range["C15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日１１"] = dbNullChange(paydate.Range["D15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年１１"] = dbNullChange(paydate.Range["H15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月１１"] = dbNullChange(paydate.Range["J15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数１１"] = dbNullChange(paydate.Range["F15"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ１１"] = dbNullChange(consDT.Range["Q31"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給月１２"] = dbNullChange(paydate.Range["C16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["支給日１２"] = dbNullChange(paydate.Range["D16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象年１２"] = dbNullChange(paydate.Range["H16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["対象月１２"] = dbNullChange(paydate.Range["J16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["所定勤務日数１２"] = dbNullChange(paydate.Range["F16"].Value);
                    dt.Rows[dt.Rows.Count - 1]["処理済みフラグ１２"] = dbNullChange(consDT.Range["Q32"].Value);
                    // Bonus slot n reads paydate row n+18, with the month from column B rather
                    // than C and the day from D. Its processed flag is ConsDT Q(n+32), following
                    // directly after the monthly flags. For example, bonus 2 uses B20, D20 and
                    // Q34, and bonus 4 uses Q36.
                    dt.Rows[dt.Rows.Count - 1]["１回目賞与支給月"] = dbNullChange(paydate.Range["B19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["１回目賞与支給日"] = dbNullChange(paydate.Range["D19"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与処理済みフラグ１"] = dbNullChange(consDT.Range["Q33"].Value);
                    dt.Rows[dt.Rows.Count - 1]["２回目賞与支給月"] = dbNullChange(paydate.Range["B20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["２回目賞与支給日"] = dbNullChange(paydate.Range["D20"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与処理済みフラグ２"] = dbNullChange(consDT.Range["Q34"].Value);
                    dt.Rows[dt.Rows.Count - 1]["３回目賞与支給月"] = dbNullChange(paydate.Range["B21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["３回目賞与支給日"] = dbNullChange(paydate.Range["D21"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与処理済みフラグ３"] = dbNullChange(consDT.Range["Q35"].Value);
                    dt.Rows[dt.Rows.Count - 1]["４回目賞与支給月"] = dbNullChange(paydate.Range["B22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["４回目賞与支給日"] = dbNullChange(paydate.Range["D22"].Value);
                    dt.Rows[dt.Rows.Count - 1]["賞与処理済みフラグ４"] = dbNullChange(consDT.Range["Q36"].Value);

                    // The UPDATE has no WHERE clause, so every row of M_会社情報 gets the flag '1'. It
                    // is issued before the table is saved below.
                    db.executeNoneQuery("UPDATE M_会社情報 SET 支給日登録フラグ = '1'");
                }
                else
                {
                    // Again without a WHERE clause, every row of M_会社情報 gets '0' when F1 is empty.
                    db.executeNoneQuery("UPDATE M_会社情報 SET 支給日登録フラグ = '0'");
                }

                // This runs on both branches. When F1 was empty, dt holds only the rows loaded
                // above, so this method adds nothing for the adapter to insert.
                db.executeUpdateAdapter(strSql, dt);
            }
            catch (Exception ex)
            {
                // Any failure from the reads, the UPDATE or the save is passed on to the caller.
                // The finally block still runs first.
                throw ex;
            }
            finally
            {
                // Both worksheet references are handed to releaseComObject on success and on
                // failure alike. The workbook passed in is left for the caller to handle.
                releaseComObject(paydate);
                releaseComObject(consDT);
            }
        }
    }
}
