/*
 * Helpers the migration steps share: converters that turn Excel cell values into column values, a
 * step that empties the destination tables before rows are added, and release of Excel COM
 * wrappers once they are used.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PayCalcMigration.標準モジュール;

namespace PayCalcMigration.画面
{
    public partial class F_データ移行 : Form
    {
        /// <summary>
        /// 未入力（null）をDBNullに変換します。
        /// </summary>
        private object dbNullChange(object value)
        {
            // A blank Excel cell reads as null; it is stored as DBNull so the column holds a
            // database NULL.
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// 日付をyyyy/MM/dd形式の文字列にします。日付以外はそのまま返します。
        /// </summary>
        private object dateFormat(object value)
        {
            if (value is DateTime date)
            {
                return date.ToString("yyyy/MM/dd");
            }

            return value;
        }

        /// <summary>
        /// 提出「不要」を区分に変換します。
        /// </summary>
        private string fuyoTeisyutsu(object fuyo)
        {
            // Only the exact text 不要 gives "1"; null, an empty cell or any other text such as 要
            // gives "0".
            if ((fuyo == null) || (fuyo.ToString() != "不要"))
            {
                return "0";
            }

            return "1";
        }

        /// <summary>
        /// 移行先テーブルのデータを削除します。
        /// </summary>
        private void dataClere(DbAccess db)
        {
            string[] tables =
            {
                "M_バージョン管理", "M_会社情報", "M_部門情報", "M_役職情報", "M_銀行情報", "M_報告書提出先情報",
                "M_支給控除項目設定", "M_セキュリティアカウント設定", "M_自動バックアップ設定", "M_支給日情報",
                "T_従業員情報", "T_年末調整情報", "T_マイナンバー情報", "T_給与トラン", "T_賞与トラン",
                "T_退職源泉情報", "T_年調報酬情報", "T_不動産情報", "T_不動産譲受", "T_不動産あっせん情報"
            };

            // Each table is emptied with a plain DELETE and no WHERE, so rows already in the
            // template database do not survive the import.
            foreach (string table in tables)
            {
                db.executeNoneQuery("DELETE FROM " + table);
            }
        }

        /// <summary>
        /// COMオブジェクトを解放します。（COMオブジェクト以外は何もしない）
        /// </summary>
        private static void releaseComObject(object obj)
        {
            if (Marshal.IsComObject(obj))
            {
                Marshal.ReleaseComObject(obj);
            }
        }
    }
}
