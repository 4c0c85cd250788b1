using System.IO;

namespace PayCalcMigration.標準モジュール
{
    /// <summary>
    /// 定数を定義します。
    /// </summary>
    class MConst
    {
        /// <summary>
        /// 復号したDBの作業フォルダ（末尾に区切り文字を含む）
        /// </summary>
        public static readonly string DATABASE_DECRYPT_PATH = Path.GetTempPath();
    }
}
