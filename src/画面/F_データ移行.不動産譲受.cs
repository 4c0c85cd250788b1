using System;
using System.Data;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {

        /// <summary>
        /// 不動産譲受
        /// </summary>
        private void transferRealEstate(DbAccess db, Excel.Workbook xlBooks)
        {

            // Copies the "PayFukeire" sheet into T_不動産譲受, one table row per sheet row. Each row
            // has up to three property entries (E to V), then notes, intermediary and recipient
            // columns up to AF.
            Excel.Worksheet xlWSheet = (Excel.Worksheet)xlBooks.Sheets["PayFukeire"];

            try
            {

                string sql = "SELECT * FROM T_不動産譲受";
                DataTable table = db.executeQueryAdapter(sql);

                var row = 5;
                // Rows are read from 5 until column A is empty. A blank No cell ends the import
                // there.
                while (xlWSheet.Range["A" + row].Value != null)
                {

                    table.Rows.Add();
                    // Holding the appended row keeps every column assignment on that same new row.
                    var dr = table.Rows[table.Rows.Count - 1];

                    dr["No"] = dbNullChange(xlWSheet.Range["A" + row].Value);
                    dr["不要"] = fuyoTeisyutsu(xlWSheet.Range["B" + row].Value);
                    dr["名称"] = dbNullChange(xlWSheet.Range["C" + row].Value);
                    dr["所在地"] = dbNullChange(xlWSheet.Range["D" + row].Value);
                    dr["物件の種類1"] = dbNullChange(xlWSheet.Range["E" + row].Value);
                    dr["物件の所在地1"] = dbNullChange(xlWSheet.Range["F" + row].Value);
                    dr["細目1"] = dbNullChange(xlWSheet.Range["G" + row].Value);
                    dr["数量1"] = dbNullChange(xlWSheet.Range["H" + row].Value);
                    // Date cells are stored as yyyy/MM/dd text. Other values, including empty
                    // cells, pass through as is.
                    dr["取得年月日1"] = dbNullChange(dateFormat(xlWSheet.Range["I" + row].Value));
                    dr["支払金額1"] = dbNullChange(xlWSheet.Range["J" + row].Value);
                    dr["物件の種類2"] = dbNullChange(xlWSheet.Range["K" + row].Value);
                    dr["物件の所在地2"] = dbNullChange(xlWSheet.Range["L" + row].Value);
                    dr["細目2"] = dbNullChange(xlWSheet.Range["M" + row].Value);
                    dr["数量2"] = dbNullChange(xlWSheet.Range["N" + row].Value);
                    dr["取得年月日2"] = dbNullChange(dateFormat(xlWSheet.Range["O" + row].Value));
                    dr["支払金額2"] = dbNullChange(xlWSheet.Range["P" + row].Value);
                    dr["物件の種類3"] = dbNullChange(xlWSheet.Range["Q" + row].Value);
                    dr["物件の所在地3"] = dbNullChange(xlWSheet.Range["R" + row].Value);
                    dr["細目3"] = dbNullChange(xlWSheet.Range["S" + row].Value);
                    dr["数量3"] = dbNullChange(xlWSheet.Range["T" + row].Value);
                    dr["取得年月日3"] = dbNullChange(dateFormat(xlWSheet.Range["U" + row].Value));
                    dr["支払金額3"] = dbNullChange(xlWSheet.Range["V" + row].Value);
                    dr["摘要1"] = dbNullChange(xlWSheet.Range["W" + row].Value);
                    dr["摘要2"] = dbNullChange(xlWSheet.Range["X" + row].Value);
                    dr["あっせん名称"] = dbNullChange(xlWSheet.Range["Y" + row].Value);
                    dr["あっせん所在地"] = dbNullChange(xlWSheet.Range["Z" + row].Value);
                    dr["支払確定年月日"] = dbNullChange(dateFormat(xlWSheet.Range["AA" + row].Value));
                    dr["あっせん手数料"] = dbNullChange(xlWSheet.Range["AB" + row].Value);
                    dr["支払受者区分"] = dbNullChange(xlWSheet.Range["AC" + row].Value);
                    dr["支払受者番号"] = dbNullChange(xlWSheet.Range["AD" + row].Value);
                    dr["あっせん者区分"] = dbNullChange(xlWSheet.Range["AE" + row].Value);
                    dr["あっせん者番号"] = dbNullChange(xlWSheet.Range["AF" + row].Value);

                    // Must stay at the end of the loop body. Without it the same row is read
                    // forever.
                    row++;

                }

                // Rows are saved only after the whole sheet has been read.
                db.executeUpdateAdapter(sql, table);

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            finally
            {
                // Released even when reading or saving throws.
                releaseComObject(xlWSheet);
            }

        }


    }
}
