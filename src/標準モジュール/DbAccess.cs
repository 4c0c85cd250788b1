/*
 * Wraps one SQLite connection for reading, writing and transactions. openFilePath must run first,
 * since every other method uses the stored connection. A typical sequence is openFilePath, then
 * optionally biginTrans, then the query and update methods, then commit or rollback, and finally
 * close. The connection and the current transaction are kept as fields and shared by all methods
 * of the instance.
 */
using System.Data;
using System.IO;
using System.Data.SQLite;

namespace PayCalcMigration.標準モジュール
{
    /// <summary>
    /// DB接続関係の機能を提供します。
    /// </summary>
    class DbAccess
    {
        /// <summary>
        /// SQLite接続オブジェクト
        /// </summary>
        private SQLiteConnection conn;

        /// <summary>
        /// トランザクション
        /// </summary>
        private SQLiteTransaction transaction;

        /// <summary>
        /// ファイルパスに関連付けて、DB接続を開きます。
        /// </summary>
        /// <param name="filePath"></param>
        public void openFilePath( string filePath )
        {
            // Backslashes become the platform separator, so "data\pay.db" turns into "data/pay.db"
            // where the separator is '/', and stays unchanged on Windows.
            string connStr = "Data Source=" + filePath.Replace('\\', Path.DirectorySeparatorChar) + ";";

            this.conn = new SQLiteConnection( connStr );

            this.conn.Open();
        }
     
        /// <summary>
        /// 接続を閉じます。
        /// </summary>
        public void close()
        {
            // 未接続の場合は無効
            if ( this.conn == null )
            {
                // Calling close twice, or before openFilePath, does nothing.
                return;
            }

            this.conn.Close();
            this.conn.Dispose();
            // Clearing the field lets biginTrans and close treat the object as unopened again.
            this.conn = null;
        }

        /// <summary>
        /// SELECT文を実行し、データを取得します。
        /// </summary>
        /// <param name="sql">SQL</param>
        /// <returns>取得データ</returns>
        public DataTable executeQueryAdapter( string sql )
        {
            SQLiteDataAdapter adapter = new SQLiteDataAdapter( sql, this.conn );

            DataTable result = new DataTable();

            // Fill loads every row of the result into the new table; an empty result gives a table
            // with columns but no rows.
            adapter.Fill( result );
            adapter.Dispose();
            return result;
        }

        /// <summary>
        /// INSERT / UPDATE文を実行し、データを登録・更新します。
        /// </summary>
        /// <param name="sql">SQL</param>
        public void executeUpdateAdapter(string sql, DataTable datTbl )
        {
            var dba = new SQLiteDataAdapter( sql, this.conn );
            // The command builder derives INSERT, UPDATE and DELETE statements from the SELECT in
            // sql, so that SELECT must cover the key columns of a single table.
            var bldr = new SQLiteCommandBuilder( dba );
            // OverwriteChanges makes the generated UPDATE and DELETE match rows by key only, so
            // values changed in the database since loading are overwritten.
            bldr.ConflictOption = System.Data.ConflictOption.OverwriteChanges;
            // Only rows whose RowState is Added, Modified or Deleted are sent to the database.
            dba.Update( datTbl );
            bldr.Dispose();
            dba.Dispose();
        }



        /// <summary>
        /// Insert SQLを実行します。
        /// </summary>
        /// <param name="sql"></param>
        public void executeNoneQuery( string sql )
        {
            var cmd = new SQLiteCommand( sql, this.conn );
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        /// <summary>
        /// 自動コミットモードを解除し、トランザクション状態を開始する
        /// </summary>
        public void biginTrans()
        {
            // With no open connection the call is ignored and no transaction is started.
            if ( this.conn == null ) return;

            this.transaction = this.conn.BeginTransaction();
        }


        /// <summary>
        /// コミット
        /// </summary>
        public void commit()
        {
            if ( this.transaction == null ) return;

            this.transaction.Commit();
            // Resetting the field makes a repeated commit or rollback a no-op until biginTrans
            // runs again.
            this.transaction = null;
        }

        /// <summary>
        /// ロールバック
        /// </summary>
        public void rollback()
        {
            if ( this.transaction == null ) return;

            this.transaction.Rollback();
            this.transaction = null;
        }
    }
}
