/*
 * Copies real-estate usage-fee rows from the workbook's "PayFudousan" sheet into the T_不動産情報
 * table. The method loads the table through the data adapter and appends one DataRow for each
 * sheet row. Columns A to AL map to fixed fields. The filled table is then handed back to the
 * adapter in a single write call. The worksheet COM object is released in the finally block.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        private void realEstateData(DbAccess db, Microsoft.Office.Interop.Excel.Workbook xlBooks)
        {
            // This lookup sits outside the try, so a missing sheet throws before there is anything
            // to release.
            Worksheet sheet = (Worksheet)xlBooks.Sheets["PayFudousan"];

            try
            {
                // The same query text is used for the read and for the write, so both calls work
                // against the same table and column set.
                string sql = "SELECT * FROM T_不動産情報";
                var dt = db.executeQueryAdapter(sql);

                // Data starts at sheet row 5. The loop ends at the first row whose column A is
                // empty (Value null). For example, if rows 5–7 are filled and A8 is blank, three
                // rows are added. A blank A in the middle stops the import, and the rows below it
                // are never read.
                for (int i = 5; sheet.Range["A"+i.ToString()].Value != null; i++)
                {
                    // New rows are appended after whatever the SELECT already loaded. Each
                    // following line writes to the last row, which is the one just added.
                    dt.Rows.Add();

                    dt.Rows[dt.Rows.Count - 1]["No"] = dbNullChange(sheet.Range["A" + i.ToString()].Value);
                    // Column B goes through fuyoTeisyutsu instead of dbNullChange, unlike the
                    // other cells.
                    dt.Rows[dt.Rows.Count - 1]["不要"] = fuyoTeisyutsu(sheet.Range["B" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["名称"] = dbNullChange(sheet.Range["C" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["所在地"] = dbNullChange(sheet.Range["D" + i.ToString()].Value);
                    // Columns E–AC hold five repeated groups of five fields: 区分, 物件の所在地, 細目, 計算の基礎
                    // and 支払金額. They sit at E–I, J–N, O–S, T–X and Y–AC, so group n starts five
                    // columns after group n−1.
                    dt.Rows[dt.Rows.Count - 1]["区分1"] = dbNullChange(sheet.Range["E" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["物件の所在地1"] = dbNullChange(sheet.Range["F" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目1"] = dbNullChange(sheet.Range["G" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["計算の基礎1"] = dbNullChange(sheet.Range["H" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額1"] = dbNullChange(sheet.Range["I" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分2"] = dbNullChange(sheet.Range["J" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["物件の所在地2"] = dbNullChange(sheet.Range["K" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目2"] = dbNullChange(sheet.Range["L" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["計算の基礎2"] = dbNullChange(sheet.Range["M" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額2"] = dbNullChange(sheet.Range["N" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分3"] = dbNullChange(sheet.Range["O" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["物件の所在地3"] = dbNullChange(sheet.Range["P" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目3"] = dbNullChange(sheet.Range["Q" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["計算の基礎3"] = dbNullChange(sheet.Range["R" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額3"] = dbNullChange(sheet.Range["S" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分4"] = dbNullChange(sheet.Range["T" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["物件の所在地4"] = dbNullChange(sheet.Range["U" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目4"] = dbNullChange(sheet.Range["V" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["計算の基礎4"] = dbNullChange(sheet.Range["W" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額4"] = dbNullChange(sheet.Range["X" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["区分5"] = dbNullChange(sheet.Range["Y" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["物件の所在地5"] = dbNullChange(sheet.Range["Z" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["細目5"] = dbNullChange(sheet.Range["AA" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["計算の基礎5"] = dbNullChange(sheet.Range["AB" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払金額5"] = dbNullChange(sheet.Range["AC" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["摘要"] = dbNullChange(sheet.Range["AD" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["あっせん名称"] = dbNullChange(sheet.Range["AE" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["あっせん所在地"] = dbNullChange(sheet.Range["AF" + i.ToString()].Value);
                    // The AG value passes through dateFormat first, and that result then goes
                    // through dbNullChange.
                    dt.Rows[dt.Rows.Count - 1]["支払確定年月日"] = dbNullChange(dateFormat(sheet.Range["AG" + i.ToString()].Value));
                    dt.Rows[dt.Rows.Count - 1]["あっせん手数料"] = dbNullChange(sheet.Range["AH" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払受者区分"] = dbNullChange(sheet.Range["AI" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["支払受者番号"] = dbNullChange(sheet.Range["AJ" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["あっせん者区分"] = dbNullChange(sheet.Range["AK" + i.ToString()].Value);
                    dt.Rows[dt.Rows.Count - 1]["あっせん者番号"] = dbNullChange(sheet.Range["AL" + i.ToString()].Value);
                }

                // The write runs only after every sheet row has been read. If any cell read throws
                // first, this method writes nothing.
                db.executeUpdateAdapter(sql, dt);

            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The finally block runs on both success and failure, so the sheet reference is
                // released either way.
                releaseComObject(sheet);
            }
        }
    }
}
