/*
 * Copies bonus figures from sheet "B" of an Excel workbook into T_賞与トラン. The whole table is loaded
 * once, and each listed employee is passed with it to bonus for four bonus kinds. The changed
 * table is then written back in one update, and the sheet's COM object is released whatever
 * happens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        private void bonusData(DbAccess db, Microsoft.Office.Interop.Excel.Workbook xlBooks, List<int?> employeeNumber)
        {   
            Microsoft.Office.Interop.Excel.Worksheet sht_data = (Microsoft.Office.Interop.Excel.Worksheet)xlBooks.Sheets["B"];
            try
            {
                string sql = @"SELECT * FROM T_賞与トラン";

                System.Data.DataTable dataTable = db.executeQueryAdapter(sql);

                // The passed value is tied to the list index i, in four blocks 54 apart; for i = 2
                // that gives 7, 61, 115 and 169. Null entries are skipped but still use up their
                // index.
                for (int i = 0; i < employeeNumber.Count; i++)
                {
                    if (employeeNumber[i] != null)
                    {
                        // 賞与１
                        bonus(sht_data, employeeNumber[i], 5 + i, 1, ref dataTable);
                        // 賞与２
                        bonus(sht_data, employeeNumber[i], 59 + i, 2, ref dataTable);
                        // 賞与３
                        bonus(sht_data, employeeNumber[i], 113 + i, 3, ref dataTable);
                        // 賞与４
                        bonus(sht_data, employeeNumber[i], 167 + i, 4, ref dataTable);
                    }
                }

                // The same SELECT is reused so the adapter update writes the changes back to the
                // table they were loaded from.
                db.executeUpdateAdapter(sql, dataTable);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
               // This sits in finally so the worksheet is released even when loading or saving
               // throws.
               releaseComObject(sht_data);
            }
        }
    }
}
