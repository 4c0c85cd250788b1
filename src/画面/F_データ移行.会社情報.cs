/*
 * Copies one company record from an Excel workbook into the M_会社情報 table. The method reads row 2
 * of the "kaisya" sheet and three cells of the "ConsDT" sheet, and writes only when at least one
 * checked kaisya cell holds a value. It loads the table with db.executeQueryAdapter, appends one
 * row with the company number fixed at 1, and fills each column through dbNullChange. It then
 * saves the table with db.executeUpdateAdapter, using the same SQL. Both worksheet objects are
 * released in finally, whether the method succeeds, skips the write or throws.
 */
using Microsoft.Office.Interop.Excel;

using System;

using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when a row was added and the update call returned without throwing.
        /// The workbook passed in is not released here; only the two sheets fetched below are.
        /// </summary>
        private bool companyData (DbAccess db, Workbook xlBooks)
        {
            // Both sheets are looked up by name before the try block, and the finally below
            // releases them.
            Worksheet sheetKaisya = (Worksheet)xlBooks.Sheets["kaisya"];
            Worksheet sheetCons = (Worksheet)xlBooks.Sheets["ConsDT"];
            bool result = false;

            // The condition below tests the same nineteen kaisya cells that are copied afterwards,
            // from AK2 through K2. The ConsDT cells are not part of it, so a workbook with only
            // ConsDT values writes nothing.
            try
            {
                /* 会社情報シートにいずれかの値があれば登録する */
                if ((sheetKaisya.Range["AK2"].Value != null && sheetKaisya.Range["AK2"].Value != "")
                    || (sheetKaisya.Range["A2"].Value != null && sheetKaisya.Range["A2"].Value != "")
                    || (sheetKaisya.Range["B2"].Value != null && sheetKaisya.Range["B2"].Value != "")
                    || (sheetKaisya.Range["AL2"].Value != null && sheetKaisya.Range["AL2"].Value != "")
                    || (sheetKaisya.Range["C2"].Value != null && sheetKaisya.Range["C2"].Value != "")
                    || (sheetKaisya.Range["AO2"].Value != null && sheetKaisya.Range["AO2"].Value != "")
                    || (sheetKaisya.Range["D2"].Value != null && sheetKaisya.Range["D2"].Value != "")
                    || (sheetKaisya.Range["F2"].Value != null && sheetKaisya.Range["F2"].Value != "")
                    || (sheetKaisya.Range["AP2"].Value != null && sheetKaisya.Range["AP2"].Value != "")
                    || (sheetKaisya.Range["E2"].Value != null && sheetKaisya.Range["E2"].Value != "")
                    || (sheetKaisya.Range["G2"].Value != null && sheetKaisya.Range["G2"].Value != "")
                    || (sheetKaisya.Range["AQ2"].Value != null && sheetKaisya.Range["AQ2"].Value != "")
                    || (sheetKaisya.Range["AR2"].Value != null && sheetKaisya.Range["AR2"].Value != "")
                    || (sheetKaisya.Range["H2"].Value != null && sheetKaisya.Range["H2"].Value != "")
                    || (sheetKaisya.Range["AM2"].Value != null && sheetKaisya.Range["AM2"].Value != "")
                    || (sheetKaisya.Range["AN2"].Value != null && sheetKaisya.Range["AN2"].Value != "")
                    || (sheetKaisya.Range["I2"].Value != null && sheetKaisya.Range["I2"].Value != "")
                    || (sheetKaisya.Range["J2"].Value != null && sheetKaisya.Range["J2"].Value != "")
                    || (sheetKaisya.Range["K2"].Value != null && sheetKaisya.Range["K2"].Value != ""))
                {
                    // データセットアダプタ
                    string SQL = @"SELECT * FROM M_会社情報";
                    // Loads the whole table so a new row can be appended to it. The same SQL
                    // string is passed to executeUpdateAdapter below to write the table back.
                    System.Data.DataTable dtKaisya = db.executeQueryAdapter( SQL );

                    /* 会社情報のデータを登録 */
                    dtKaisya.Rows.Add();
                    // Rows.Count-1 is the row just added by Rows.Add(). For example, a table
                    // loaded with 3 rows gets the new row at index 3.
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["会社番号"] = 1; //会社番号＝１で固定
                    // Each cell value passes through dbNullChange before it is stored, one kaisya
                    // cell per column.
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["会社名カナ"] = dbNullChange(sheetKaisya.Range[ "AK2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["会社名"] = dbNullChange(sheetKaisya.Range[ "A2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["事業所名"] = dbNullChange(sheetKaisya.Range[ "B2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["所在地カナ"] = dbNullChange(sheetKaisya.Range[ "AL2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["所在地"] = dbNullChange(sheetKaisya.Range[ "C2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["代表者氏名カナ"] = dbNullChange(sheetKaisya.Range[ "AO2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["代表者名"] = dbNullChange(sheetKaisya.Range[ "D2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["ＴＥＬ"] = dbNullChange(sheetKaisya.Range[ "F2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["連絡者名カナ"] = dbNullChange(sheetKaisya.Range[ "AP2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["連絡者名"] = dbNullChange(sheetKaisya.Range[ "E2" ].Value);
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["事業種目"] = dbNullChange(sheetKaisya.Range[ "G2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["番号区分"] = dbNullChange(sheetKaisya.Range[ "AQ2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["事業所マイナンバー"] = dbNullChange(sheetKaisya.Range[ "AR2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["税務署名"] = dbNullChange(sheetKaisya.Range[ "H2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["署番号"] = dbNullChange(sheetKaisya.Range[ "AM2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["整理番号"] = dbNullChange(sheetKaisya.Range[ "AN2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["支払方法"] = dbNullChange(sheetKaisya.Range[ "I2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["支払金融機関"] = dbNullChange(sheetKaisya.Range[ "J2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["金融機関所在地"] = dbNullChange(sheetKaisya.Range[ "K2" ].Value );
                    // These three columns come from ConsDT cells L2, L6 and L15, which the
                    // emptiness check above does not look at.
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["労働保険適用事業所"] = dbNullChange(sheetCons.Range[ "L2" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["年末調整方法"] = dbNullChange(sheetCons.Range[ "L6" ].Value );
                    dtKaisya.Rows[dtKaisya.Rows.Count-1]["残業手当計算端数処理"] = dbNullChange(sheetCons.Range[ "L15" ].Value );

                    // データセットアダプタ
                    db.executeUpdateAdapter(SQL, dtKaisya);

                    // Reached only after executeUpdateAdapter returns without an exception.
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading cells or from the database calls goes to the caller,
                // so no false result is returned in that case.
                throw ex;
            }
            finally
            {
                // Runs on the success path, the skipped path and the exception path alike.
                releaseComObject( sheetKaisya );
                releaseComObject( sheetCons );
            }
            // Stays false when all nineteen checked kaisya cells are null or empty strings.
            return result;
        }
    }
}
