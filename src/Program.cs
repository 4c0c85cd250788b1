/*
 * Starts the migration program: on one STA thread it turns on visual styles, then runs the F_データ移行
 * window until that window closes.
 */
using System;
using System.Windows.Forms;
using PayCalcMigration.画面;

namespace PayCalcMigration
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new F_データ移行());
        }
    }
}
