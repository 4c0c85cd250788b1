/*
 * Shows an exception's message text in a modal box with an OK button and the Hand icon; the caller
 * continues once the box is dismissed.
 */
using System;
using System.Windows.Forms;

namespace PayCalcMigration.標準モジュール
{
    /// <summary>
    /// 共通の機能を提供します。
    /// </summary>
    class MFunction
    {
        /// <summary>
        /// システムエラーのメッセージを表示します。
        /// </summary>
        /// <param name="ex">発生した例外</param>
        public void systemError( Exception ex )
        {
            MessageBox.Show( ex.Message, "メッセージ", MessageBoxButtons.OK, MessageBoxIcon.Hand );
        }
    }
}
