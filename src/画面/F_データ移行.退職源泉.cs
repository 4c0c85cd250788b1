/*
 * Copies retirement withholding records from the "PayTgensen" worksheet into the T_退職源泉情報 table.
 * Every existing row of the table is loaded into a DataTable, one new row is appended for each
 * filled sheet row, and the same DataTable is then handed back to the database for the update. The
 * worksheet object is released whether or not the copy succeeds.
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
        private void retirementSourceData(DbAccess db, Excel.Workbook xlBooks)
        {
            // The sheet is looked up before the try block, so the finally block runs only once
            // this lookup has finished.
            var xlSheet = xlBooks.Sheets["PayTgensen"] as Excel.Worksheet;

            try
            {
                //退職源泉情報更新
                var sql = "SELECT * FROM T_退職源泉情報";
                // Loading the existing rows gives the DataTable the table's column schema, so the
                // named column assignments below resolve.
                DataTable 退職源泉情報 = db.executeQueryAdapter(sql);
                // Data starts at row 5 and ends at the first row whose column A is empty. For
                // example, with rows 5 to 7 filled and row 8 empty, three rows are appended; a
                // blank No cell inside the block ends the import early.
                for (int i = 5; xlSheet.get_Range("A" + i).get_Value() != null; i++)
                {
                    退職源泉情報.Rows.Add();
                    // The new row is the last one. With 10 loaded rows, it sits at index 10.
                    var lastrow = 退職源泉情報.Rows.Count - 1;
                    退職源泉情報.Rows[lastrow]["No"] = dbNullChange(xlSheet.get_Range("A" + i).get_Value());
                    // Column B goes through fuyoTeisyutsu rather than dbNullChange.
                    退職源泉情報.Rows[lastrow]["提出"] = fuyoTeisyutsu(xlSheet.get_Range("B" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["氏名"] = dbNullChange(xlSheet.get_Range("C" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["個人番号"] = dbNullChange(xlSheet.get_Range("D" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["住所"] = dbNullChange(xlSheet.get_Range("E" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["年始住所"] = dbNullChange(xlSheet.get_Range("F" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["支払金額1"] = dbNullChange(xlSheet.get_Range("G" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["源泉徴収税額1"] = dbNullChange(xlSheet.get_Range("H" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["市町村民税1"] = dbNullChange(xlSheet.get_Range("I" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["道府県民税1"] = dbNullChange(xlSheet.get_Range("J" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["支払金額2"] = dbNullChange(xlSheet.get_Range("K" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["源泉徴収税額2"] = dbNullChange(xlSheet.get_Range("L" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["市町村民税2"] = dbNullChange(xlSheet.get_Range("M" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["道府県民税2"] = dbNullChange(xlSheet.get_Range("N" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["支払金額3"] = dbNullChange(xlSheet.get_Range("O" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["源泉徴収税額3"] = dbNullChange(xlSheet.get_Range("P" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["市町村民税3"] = dbNullChange(xlSheet.get_Range("Q" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["道府県民税3"] = dbNullChange(xlSheet.get_Range("R" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["退職所得控除額"] = dbNullChange(xlSheet.get_Range("S" + i).get_Value());
                    退職源泉情報.Rows[lastrow]["勤続年数"] = dbNullChange(xlSheet.get_Range("T" + i).get_Value());
                    // Both date columns pass through dateFormat before dbNullChange.
                    退職源泉情報.Rows[lastrow]["就職年月日"] = dbNullChange(dateFormat(xlSheet.get_Range("U" + i).get_Value()));
                    退職源泉情報.Rows[lastrow]["退職年月日"] = dbNullChange(dateFormat(xlSheet.get_Range("V" + i).get_Value()));
                    退職源泉情報.Rows[lastrow]["摘要"] = dbNullChange(xlSheet.get_Range("W" + i).get_Value());
                }
                // The same SELECT is passed in, so the appended rows are written back to the table
                // that was read.
                db.executeUpdateAdapter(sql, 退職源泉情報);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Only the sheet is released here; the workbook stays with the caller.
                releaseComObject(xlSheet);
            }
        }
    }

}
