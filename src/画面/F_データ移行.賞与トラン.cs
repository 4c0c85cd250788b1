/*
 * Copies one bonus row of an Excel worksheet into a DataTable for the data migration form. The
 * bonus method reads the cells of one sheet row through the Excel interop Range API. It adds a new
 * DataTable row holding the caller's number and kai values, then fills the rest of that row from
 * the cells, passing each cell value through dbNullChange before storing it. Rows whose U, AM and
 * AN cells are all empty are skipped, so a caller can call bonus for every sheet row without
 * filtering first.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace PayCalcMigration.画面
{
	public partial class F_データ移行 : Form
    {
        /// <summary>
        /// 賞与データ取込み
        /// </summary>
        private void bonus(Worksheet sheet, int? number, int cellNumber, int kai, ref System.Data.DataTable dt)
        {
            // A row is imported only when at least one of U (総支給額), AM (総控除額) or AN (差引支給額) holds
            // a value, because an empty cell's Value is null. So a row with values only in other
            // columns adds nothing. For cellNumber 7 this check reads U7, AM7 and AN7.
            if (sheet.Range["U" + cellNumber, Type.Missing].Value != null || sheet.Range["AM" + cellNumber, Type.Missing].Value != null || sheet.Range["AN" + cellNumber, Type.Missing].Value != null)
            {
                // Appends an empty row to the end of the table. Every following line reaches it as
                // Rows[Count - 1], so nothing else may add rows to dt until this method returns.
                // Each column name used below must already exist in dt, or the DataRow indexer
                // throws.
                dt.Rows.Add();
                // number and kai are stored as the caller passed them, not read from the sheet, so
                // they tie this row to the caller's context.
                dt.Rows[dt.Rows.Count - 1]["Number"] = number;
                dt.Rows[dt.Rows.Count - 1]["回"] = kai;
                // Columns D through T fill 賞与, 手当項目１–１２ and 任意項目１–４ in sheet order, one column per
                // field.
                dt.Rows[dt.Rows.Count - 1]["賞与"] = dbNullChange(sheet.Range["D" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目１"] = dbNullChange(sheet.Range["E" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目２"] = dbNullChange(sheet.Range["F" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目３"] = dbNullChange(sheet.Range["G" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目４"] = dbNullChange(sheet.Range["H" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目５"] = dbNullChange(sheet.Range["I" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目６"] = dbNullChange(sheet.Range["J" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目７"] = dbNullChange(sheet.Range["K" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目８"] = dbNullChange(sheet.Range["L" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目９"] = dbNullChange(sheet.Range["M" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目１０"] = dbNullChange(sheet.Range["N" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目１１"] = dbNullChange(sheet.Range["O" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["手当項目１２"] = dbNullChange(sheet.Range["P" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["任意項目１"] = dbNullChange(sheet.Range["Q" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["任意項目２"] = dbNullChange(sheet.Range["R" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["任意項目３"] = dbNullChange(sheet.Range["S" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["任意項目４"] = dbNullChange(sheet.Range["T" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["総支給額"] = dbNullChange(sheet.Range["U" + cellNumber, Type.Missing].Value);
                // V, W and X are read in order, then AU out of sequence for 年金基金, then Y and Z
                // continue the run.
                dt.Rows[dt.Rows.Count - 1]["健康保険"] = dbNullChange(sheet.Range["V" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["介護保険"] = dbNullChange(sheet.Range["W" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["厚生年金"] = dbNullChange(sheet.Range["X" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["年金基金"] = dbNullChange(sheet.Range["AU" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["雇用保険"] = dbNullChange(sheet.Range["Y" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["社会保険合計"] = dbNullChange(sheet.Range["Z" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["課税対象額"] = dbNullChange(sheet.Range["AA" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["所得税"] = dbNullChange(sheet.Range["AB" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目１"] = dbNullChange(sheet.Range["AC" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目２"] = dbNullChange(sheet.Range["AD" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目３"] = dbNullChange(sheet.Range["AE" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目４"] = dbNullChange(sheet.Range["AF" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目５"] = dbNullChange(sheet.Range["AG" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目６"] = dbNullChange(sheet.Range["AH" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目７"] = dbNullChange(sheet.Range["AI" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目８"] = dbNullChange(sheet.Range["AJ" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["控除項目９"] = dbNullChange(sheet.Range["AK" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["総控除額"] = dbNullChange(sheet.Range["AM" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["差引支給額"] = dbNullChange(sheet.Range["AN" + cellNumber, Type.Missing].Value);
                // From here the sheet columns are read out of alphabetical order: AQ first, then
                // AO and AP, then AR to AT. Each field is tied to its sheet column only by the
                // letter in its own line, so reordering these lines changes nothing, but editing a
                // letter moves data into the wrong field.
                dt.Rows[dt.Rows.Count - 1]["データ個数"] = dbNullChange(sheet.Range["AQ" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["特別減税控除額"] = dbNullChange(sheet.Range["AO" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["扶養親族数"] = dbNullChange(sheet.Range["AP" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["還付金額"] = dbNullChange(sheet.Range["AR" + cellNumber, Type.Missing].Value);
                dt.Rows[dt.Rows.Count - 1]["徴収金額"] = dbNullChange(sheet.Range["AS" + cellNumber, Type.Missing].Value);
                // AT is the last cell read. After this the row is complete and remains in the
                // caller's table, which receives it through the ref parameter.
                dt.Rows[dt.Rows.Count - 1]["備考"] = dbNullChange(sheet.Range["AT" + cellNumber, Type.Missing].Value);
            }
        }


    }
}
