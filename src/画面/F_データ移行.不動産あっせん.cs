using System;
using System.Data;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;
using Excel = Microsoft.Office.Interop.Excel;

namespace PayCalcMigration.画面 {
    public partial class F_データ移行 : Form {
        /// <summary>
        /// Copies the "PayFassen" sheet into T_不動産あっせん情報. The SELECT only supplies the table's
        /// columns and current rows; the new rows are appended to it and saved together.
        /// </summary>
        private void realEstateMediation(DbAccess db, Excel.Workbook xlBooks) {
            Excel.Worksheet xlSheet = (Excel.Worksheet)xlBooks.Sheets["PayFassen"];
            try {
                string sql = "SELECT * FROM T_不動産あっせん情報";
                DataTable sqlDT = db.executeQueryAdapter(sql);
                // Data starts at row 5. The first row whose column A is empty ends the read, so a
                // blank No cell drops every row below it.
                for (int i = 5;; i++) {
                    if (xlSheet.Range["A" + i].Value == null) {
                        break;
                    }

                    sqlDT.Rows.Add();
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["No"] = dbNullChange(xlSheet.Range["A" + i].Value);
                    // Column B becomes "1" only for the text 不要, otherwise "0".
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["不要"] = fuyoTeisyutsu(xlSheet.Range["B" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["名称"] = dbNullChange(xlSheet.Range["C" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["所在地"] = dbNullChange(xlSheet.Range["D" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["区分1"] = dbNullChange(xlSheet.Range["E" + i].Value);
                    // A date cell becomes yyyy/MM/dd text. A DBNull from an empty cell is not a
                    // DateTime, so it passes through unchanged.
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["取得年月日1"] = 
                        dateFormat(dbNullChange(xlSheet.Range["F" + i].Value));
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["支払金額1"] = dbNullChange(xlSheet.Range["G" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["区分2"] = dbNullChange(xlSheet.Range["H" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["取得年月日2"] = 
                        dateFormat(dbNullChange(xlSheet.Range["I" + i].Value));
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["支払金額2"] = dbNullChange(xlSheet.Range["J" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["物件の種類区分1"] = dbNullChange(xlSheet.Range["K" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["物件の所在地1"] = dbNullChange(xlSheet.Range["L" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["数量1"] = dbNullChange(xlSheet.Range["M" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["取得金額1"] = dbNullChange(xlSheet.Range["N" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["物件の種類区分2"] = dbNullChange(xlSheet.Range["O" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["物件の所在地2"] = dbNullChange(xlSheet.Range["P" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["数量2"] = dbNullChange(xlSheet.Range["Q" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["取得金額2"] = dbNullChange(xlSheet.Range["R" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["摘要1"] = dbNullChange(xlSheet.Range["S" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["摘要2"] = dbNullChange(xlSheet.Range["T" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["摘要3"] = dbNullChange(xlSheet.Range["U" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["支払受者区分"] = dbNullChange(xlSheet.Range["V" + i].Value);
                    sqlDT.Rows[sqlDT.Rows.Count - 1]["支払受者番号"] = dbNullChange(xlSheet.Range["W" + i].Value);
                }
                // Nothing reaches the table unless every row was read without an exception.
                db.executeUpdateAdapter(sql, sqlDT);
            } catch (Exception ex) {
                throw ex;
            } finally {
                // The sheet is released even when reading fails. The workbook is left to the
                // caller.
                releaseComObject(xlSheet);
            }
        }
    }
}
