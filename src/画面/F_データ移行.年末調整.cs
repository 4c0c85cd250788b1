/*
 * Reads dependant data for year-end adjustment from sheet PayT2 and adds one T_年末調整情報 row per
 * employee. Sheet row 5+i belongs to employeeNumber[i]. Each of eight persons takes six columns,
 * which become a name, a birth date and flag codes. The filled DataTable is written back with the
 * same SELECT, and the sheet's COM object is released whether or not the step fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;
using Excel = Microsoft.Office.Interop.Excel;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// 年末調整情報（扶養親族）移行処理
        /// </summary>
        private void adjustmentData(DbAccess db, Excel.Workbook xlBooks, List<int?> employeeNumber)
        {
            Excel.Worksheet xlSheet = xlBooks.Sheets["PayT2"];

            // 配偶者、扶養親族１～７の順に６列ずつ
            string[] persons = { "配偶者", "扶養親族１", "扶養親族２", "扶養親族３", "扶養親族４", "扶養親族５", "扶養親族６", "扶養親族７" };
            try
            {
                string sql = "SELECT * FROM T_年末調整情報";
                DataTable dt = db.executeQueryAdapter(sql);

                // i keeps counting over null entries, so sheet row 5+i stays paired with the same
                // list position; a null entry just adds no row.
                for (int i = 0; i < employeeNumber.Count; i++)
                {
                    if (employeeNumber[i] != null)
                    {
                        dt.Rows.Add();
                        DataRow dr = dt.Rows[dt.Rows.Count - 1];
                        dr["Number"] = employeeNumber[i];
                        for (int p = 0; p < persons.Length; p++)
                        {
                            // p=0 (配偶者) starts at column 1 (A), p=1 at column 7 (G) and p=7 at
                            // column 43.
                            int col = 1 + 6 * p;
                            dr[persons[p] + "氏名"] = dbNullChange(xlSheet.Cells[5 + i, col].Value);
                            dr[persons[p] + "生年月日"] = dbNullChange(dateFormat(xlSheet.Cells[5 + i, col + 1].Value));
                            dr[persons[p] + "障害者"] = dbNullChange(syougaiCode(xlSheet.Cells[5 + i, col + 2].Value));
                            dr[persons[p] + "同居"] = dokyoCode(xlSheet.Cells[5 + i, col + 3].Value);
                            dr[persons[p] + "非居住者"] = hijukyoCode(xlSheet.Cells[5 + i, col + 4].Value);
                            dr[persons[p] + "老人"] = maruCode(xlSheet.Cells[5 + i, col + 5].Value);
                        }
                    }
                }

                // データベースに適用
                db.executeUpdateAdapter(sql, dt);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                releaseComObject(xlSheet);
            }
        }
    }
}
