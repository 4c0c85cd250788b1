/*
 * Moves one payroll row from an Excel worksheet into a DataTable. The payment method first checks
 * the row's U, AM and AN cells. If any of them holds a value, it appends a new row to the table.
 * It fills Number and 支給回 from its arguments, then copies each worksheet cell through dbNullChange
 * into a named column. The column letters are not read in sheet order: BK is read between X and Y,
 * AQ comes before AP, and BJ and BI appear among the attendance fields. Match a letter to a column
 * by its pairing line, not by position. The caller owns the table and must create it with every
 * column named here before the first call.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// cellNumber is the Excel row number that is joined to each column letter, so cellNumber 7
        /// reads cells D7, E7 and so on up to BO7. When U, AM and AN are all empty, the method adds
        /// nothing and leaves dt as it was, so a blank row of the sheet is skipped without any
        /// signal to the caller. Excel interop returns null for an empty cell but returns a value
        /// for a cell holding 0, so a row whose total is 0 still counts as entered and is imported.
        /// Values are written as they are read; no amounts or counts are checked.
        /// </summary>
        private void payment(Worksheet sheet, int? number, int cellNumber, int kai, ref System.Data.DataTable dt)
        {
            // 総支給額・総控除額・差引支給額のいずれかが入力されている行のみ取り込む
            if (sheet.Range["U" + cellNumber, Type.Missing].Value != null || sheet.Range["AM" + cellNumber, Type.Missing].Value != null || sheet.Range["AN" + cellNumber, Type.Missing].Value != null)
            {
                // データテーブル追加
                dt.Rows.Add();

                // Rows.Add with no arguments appends a row that holds column defaults. Every later
                // assignment, including the ones that follow, finds that row again through
                // dt.Rows.Count - 1, so the code depends on no other row being added to dt while
                // this method runs. If a row is added in between, the remaining fields go to the
                // wrong row. If a column name used below is missing from the table, the DataRow
                // indexer throws part way through. That leaves the new row in dt with only the
                // fields set so far.
                dt.Rows[dt.Rows.Count - 1]["Number"] = number;
                // kai is stored exactly as the caller passes it, next to number. Calling the
                // method twice for the same sheet row adds two separate rows, because nothing here
                // looks for an existing row with the same Number and 支給回.
                dt.Rows[dt.Rows.Count - 1]["支給回"] = kai;
                // D 項目
                dt.Rows[dt.Rows.Count - 1]["基本給"] = dbNullChange(sheet.Range["D" + cellNumber, Type.Missing].Value);
                // E 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１"] = dbNullChange(sheet.Range["E" + cellNumber, Type.Missing].Value);
                // F 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目２"] = dbNullChange(sheet.Range["F" + cellNumber, Type.Missing].Value);
                // G 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目３"] = dbNullChange(sheet.Range["G" + cellNumber, Type.Missing].Value);
                // H 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目４"] = dbNullChange(sheet.Range["H" + cellNumber, Type.Missing].Value);
                // I 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目５"] = dbNullChange(sheet.Range["I" + cellNumber, Type.Missing].Value);
                // J 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目６"] = dbNullChange(sheet.Range["J" + cellNumber, Type.Missing].Value);
                // K 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目７"] = dbNullChange(sheet.Range["K" + cellNumber, Type.Missing].Value);
                // L 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目８"] = dbNullChange(sheet.Range["L" + cellNumber, Type.Missing].Value);
                // M 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目９"] = dbNullChange(sheet.Range["M" + cellNumber, Type.Missing].Value);
                // N 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１０"] = dbNullChange(sheet.Range["N" + cellNumber, Type.Missing].Value);
                // O 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１１"] = dbNullChange(sheet.Range["O" + cellNumber, Type.Missing].Value);
                // P 項目
                dt.Rows[dt.Rows.Count - 1]["給与支給手当項目１２"] = dbNullChange(sheet.Range["P" + cellNumber, Type.Missing].Value);
                // Q 項目
                dt.Rows[dt.Rows.Count - 1]["時間外手当"] = dbNullChange(sheet.Range["Q" + cellNumber, Type.Missing].Value);
                // R 項目
                dt.Rows[dt.Rows.Count - 1]["勤怠控除"] = dbNullChange(sheet.Range["R" + cellNumber, Type.Missing].Value);
                // S 項目
                dt.Rows[dt.Rows.Count - 1]["課税通勤費"] = dbNullChange(sheet.Range["S" + cellNumber, Type.Missing].Value);
                // T 項目
                dt.Rows[dt.Rows.Count - 1]["非課税通勤費"] = dbNullChange(sheet.Range["T" + cellNumber, Type.Missing].Value);
                // U 項目
                dt.Rows[dt.Rows.Count - 1]["総支給額"] = dbNullChange(sheet.Range["U" + cellNumber, Type.Missing].Value);
                // V 項目
                dt.Rows[dt.Rows.Count - 1]["健康保険"] = dbNullChange(sheet.Range["V" + cellNumber, Type.Missing].Value);
                // W 項目
                dt.Rows[dt.Rows.Count - 1]["介護保険"] = dbNullChange(sheet.Range["W" + cellNumber, Type.Missing].Value);
                // X 項目
                dt.Rows[dt.Rows.Count - 1]["厚生年金"] = dbNullChange(sheet.Range["X" + cellNumber, Type.Missing].Value);
                // BK 項目
                dt.Rows[dt.Rows.Count - 1]["年金基金"] = dbNullChange(sheet.Range["BK" + cellNumber, Type.Missing].Value);
                // Y 項目
                dt.Rows[dt.Rows.Count - 1]["雇用保険"] = dbNullChange(sheet.Range["Y" + cellNumber, Type.Missing].Value);
                // Z 項目
                dt.Rows[dt.Rows.Count - 1]["社会保険合計"] = dbNullChange(sheet.Range["Z" + cellNumber, Type.Missing].Value);
                // AA 項目
                dt.Rows[dt.Rows.Count - 1]["課税対象額"] = dbNullChange(sheet.Range["AA" + cellNumber, Type.Missing].Value);
                // AB 項目
                dt.Rows[dt.Rows.Count - 1]["所得税"] = dbNullChange(sheet.Range["AB" + cellNumber, Type.Missing].Value);
                // AC 項目
                dt.Rows[dt.Rows.Count - 1]["住民税"] = dbNullChange(sheet.Range["AC" + cellNumber, Type.Missing].Value);
                // AD 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目１"] = dbNullChange(sheet.Range["AD" + cellNumber, Type.Missing].Value);
                // AE 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目２"] = dbNullChange(sheet.Range["AE" + cellNumber, Type.Missing].Value);
                // AF 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目３"] = dbNullChange(sheet.Range["AF" + cellNumber, Type.Missing].Value);
                // AG 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目４"] = dbNullChange(sheet.Range["AG" + cellNumber, Type.Missing].Value);
                // AH 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目５"] = dbNullChange(sheet.Range["AH" + cellNumber, Type.Missing].Value);
                // AI 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目６"] = dbNullChange(sheet.Range["AI" + cellNumber, Type.Missing].Value);
                // AJ 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目７"] = dbNullChange(sheet.Range["AJ" + cellNumber, Type.Missing].Value);
                // AK 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目８"] = dbNullChange(sheet.Range["AK" + cellNumber, Type.Missing].Value);
                // AL 項目
                dt.Rows[dt.Rows.Count - 1]["控除項目９"] = dbNullChange(sheet.Range["AL" + cellNumber, Type.Missing].Value);
                // AM 項目
                dt.Rows[dt.Rows.Count - 1]["総控除額"] = dbNullChange(sheet.Range["AM" + cellNumber, Type.Missing].Value);
                // AN 項目
                dt.Rows[dt.Rows.Count - 1]["差引支給額"] = dbNullChange(sheet.Range["AN" + cellNumber, Type.Missing].Value);
                // AQ 項目
                dt.Rows[dt.Rows.Count - 1]["データ個数"] = dbNullChange(sheet.Range["AQ" + cellNumber, Type.Missing].Value);
                // AP 項目
                dt.Rows[dt.Rows.Count - 1]["扶養親族数"] = dbNullChange(sheet.Range["AP" + cellNumber, Type.Missing].Value);
                // AV 項目
                dt.Rows[dt.Rows.Count - 1]["所定出勤日数"] = dbNullChange(sheet.Range["AV" + cellNumber, Type.Missing].Value);
                // AW 項目
                dt.Rows[dt.Rows.Count - 1]["出勤日数"] = dbNullChange(sheet.Range["AW" + cellNumber, Type.Missing].Value);
                // BJ 項目
                dt.Rows[dt.Rows.Count - 1]["労働時間"] = dbNullChange(sheet.Range["BJ" + cellNumber, Type.Missing].Value);
                // AX 項目
                dt.Rows[dt.Rows.Count - 1]["欠勤日数_一般"] = dbNullChange(sheet.Range["AX" + cellNumber, Type.Missing].Value);
                // AY 項目
                dt.Rows[dt.Rows.Count - 1]["欠勤日数_病気等"] = dbNullChange(sheet.Range["AY" + cellNumber, Type.Missing].Value);
                // AZ 項目
                dt.Rows[dt.Rows.Count - 1]["特別休暇"] = dbNullChange(sheet.Range["AZ" + cellNumber, Type.Missing].Value);
                // BA 項目
                dt.Rows[dt.Rows.Count - 1]["代休"] = dbNullChange(sheet.Range["BA" + cellNumber, Type.Missing].Value);
                // BB 項目
                dt.Rows[dt.Rows.Count - 1]["有給休暇"] = dbNullChange(sheet.Range["BB" + cellNumber, Type.Missing].Value);
                // BC 項目
                dt.Rows[dt.Rows.Count - 1]["有給残日数"] = dbNullChange(sheet.Range["BC" + cellNumber, Type.Missing].Value);
                // BD 項目
                dt.Rows[dt.Rows.Count - 1]["遅刻早退"] = dbNullChange(sheet.Range["BD" + cellNumber, Type.Missing].Value);
                // BI 項目
                dt.Rows[dt.Rows.Count - 1]["法定内残業"] = dbNullChange(sheet.Range["BI" + cellNumber, Type.Missing].Value);
                // AR 項目
                dt.Rows[dt.Rows.Count - 1]["普通残業60h以下"] = dbNullChange(sheet.Range["AR" + cellNumber, Type.Missing].Value);
                // AS 項目
                dt.Rows[dt.Rows.Count - 1]["深夜残業60h以下"] = dbNullChange(sheet.Range["AS" + cellNumber, Type.Missing].Value);
                // AT 項目
                dt.Rows[dt.Rows.Count - 1]["休日出勤60h以下"] = dbNullChange(sheet.Range["AT" + cellNumber, Type.Missing].Value);
                // AU 項目
                dt.Rows[dt.Rows.Count - 1]["休日深夜60h以下"] = dbNullChange(sheet.Range["AU" + cellNumber, Type.Missing].Value);
                // BL 項目
                dt.Rows[dt.Rows.Count - 1]["普通残業60h超"] = dbNullChange(sheet.Range["BL" + cellNumber, Type.Missing].Value);
                // BM 項目
                dt.Rows[dt.Rows.Count - 1]["深夜残業60h超"] = dbNullChange(sheet.Range["BM" + cellNumber, Type.Missing].Value);
                // BN 項目
                dt.Rows[dt.Rows.Count - 1]["休日出勤60h超"] = dbNullChange(sheet.Range["BN" + cellNumber, Type.Missing].Value);
                // BO 項目
                dt.Rows[dt.Rows.Count - 1]["休日深夜60h超"] = dbNullChange(sheet.Range["BO" + cellNumber, Type.Missing].Value);
                // BE 項目
                dt.Rows[dt.Rows.Count - 1]["還付金額"] = dbNullChange(sheet.Range["BE" + cellNumber, Type.Missing].Value);
                // BF 項目
                dt.Rows[dt.Rows.Count - 1]["徴収金額"] = dbNullChange(sheet.Range["BF" + cellNumber, Type.Missing].Value);
                // BG 項目
                dt.Rows[dt.Rows.Count - 1]["備考"] = dbNullChange(sheet.Range["BG" + cellNumber, Type.Missing].Value);
                // BH 項目
                dt.Rows[dt.Rows.Count - 1]["非課税金額計"] = dbNullChange(sheet.Range["BH" + cellNumber, Type.Missing].Value);
            }
        }
    }
}
