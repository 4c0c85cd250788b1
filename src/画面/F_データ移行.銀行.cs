/*
 * Reads bank name and branch pairs from row 10 of the "kaisya" worksheet and appends them as new
 * rows to the M_銀行情報 table, then saves the table through DbAccess. Nothing is read or written
 * unless cmpFlg is true, and the worksheet is released afterwards even when an error occurs.
 */
using System;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
namespace PayCalcMigration.画面
{
    /// <summary>
    /// F_データ移行 の概要の説明です
    /// </summary>
    public partial class F_データ移行 : Form
    {
        private void bankData(DbAccess db, Workbook xlBooks , bool cmpFlg) {
            Excel.Worksheet _ws = (Excel.Worksheet)xlBooks.Sheets["kaisya"];
            try {
                // Number 1 is taken by the cash-payment row, so sheet banks are numbered from 2
                // upward.
                int bank = 1;
                if (cmpFlg) {
                    string sql = "SELECT * FROM M_銀行情報";
                    System.Data.DataTable dt = db.executeQueryAdapter(sql);
                    dt.Rows.Add();
                    dt.Rows[dt.Rows.Count - 1]["銀行番号"] = bank;
                    dt.Rows[dt.Rows.Count - 1]["銀行名"] = "現金支給";
                    // Columns 2 to 101 are read two at a time: i holds the bank name and i+1 the
                    // branch, so i=2 reads columns 2 and 3.
                    for (int i = 2; i <= 100; i += 2) {
                        // A pair is kept if either cell has a value; fully empty pairs are skipped
                        // and use no number.
                        if (_ws.Cells[10, i + 0].Value != null && _ws.Cells[10, i + 0].Value != "" ||
                            _ws.Cells[10, i + 1].Value != null && _ws.Cells[10, i + 1].Value != "") {
                                //銀行番号
                                dt.Rows.Add();
                                bank++;
                                dt.Rows[dt.Rows.Count - 1]["銀行番号"] = bank;
                                dt.Rows[dt.Rows.Count - 1]["銀行名"] = dbNullChange(_ws.Cells[10, i + 0].Value);
                                dt.Rows[dt.Rows.Count - 1]["支店名"] = dbNullChange(_ws.Cells[10, i + 1].Value);
                        }
                    }
                    //データベースに登録または更新をする
                    db.executeUpdateAdapter(sql, dt);
                }
            } catch (Exception ex) {
                throw ex;
            } finally {
                //Excelオブジェクトの解放
                releaseComObject(_ws);
            }
        }
    }
}
