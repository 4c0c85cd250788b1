/*
 * Copies name and number pairs from row 8 of the workbook's "kaisya" sheet into M_報告書提出先情報 after a
 * fixed first entry, only when cmpFlg is true, and releases the worksheet afterwards.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;

using Microsoft.Office.Interop.Excel;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        private void reportData(DbAccess db, Workbook xlBooks, bool cmpFlg)
        {

            Worksheet xlWorksheet = (Worksheet)xlBooks.Sheets["kaisya"];

            try
            {
                // Number 1 goes to the fixed "特別徴収対象外" row, so sheet entries are numbered from 2.
                int num = 1;
                if (cmpFlg)
                {

                    string strSQLM = "SELECT * FROM M_報告書提出先情報";
                    // Rows already in the table stay; new rows are appended and written back with
                    // the same query.
                    DataTable dtM = db.executeQueryAdapter(strSQLM);

                    dtM.Rows.Add();
                    dtM.Rows[dtM.Rows.Count - 1]["提出先番号"] = num;
                    dtM.Rows[dtM.Rows.Count - 1]["市区町村名"] = "特別徴収対象外";
                    // Columns are read in pairs covering 2 through 101; for example, i=4 takes the
                    // name from column 4 and the number from column 5.
                    for (int i = 2; i <= 100; i += 2)
                    {
                        // A pair is skipped only when both cells are null or empty, so numbers
                        // stay gapless.
                        if ((xlWorksheet.Cells[8, i].Value != null && xlWorksheet.Cells[8, i].Value != "") || (xlWorksheet.Cells[8, i + 1].Value != null && xlWorksheet.Cells[8, i + 1].Value != ""))
                        {

                            dtM.Rows.Add();

                            num +=1;

                            dtM.Rows[dtM.Rows.Count - 1]["提出先番号"] = num;
                            dtM.Rows[dtM.Rows.Count - 1]["市区町村名"] = dbNullChange(xlWorksheet.Cells[8, i].Value);
                            dtM.Rows[dtM.Rows.Count - 1]["徴収義務者番号"] = dbNullChange(xlWorksheet.Cells[8, (i + 1)].Value);

                        }
                    }
                    db.executeUpdateAdapter(strSQLM, dtM);


                }



            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs even when the update throws.
                releaseComObject(xlWorksheet);
            }

        }
    }
}
