/*
 * Wraps one SqlConnection that opens against the address in LocalData.ServerName with fixed SQL
 * Server authentication credentials. SqlOpen rebuilds the connection string on each call and
 * reports any failure as false instead of throwing. SqlClose closes the connection, and isDispose
 * chooses whether the connection object is also released.
 */
using System;
using System.Data.SqlClient;

namespace CommonLib.Database.SQLServer
{
    /// <summary>
    /// CSqlServer
    ///
    /// 機能：SQLサーバへの接続を制御する
    /// </summary>
    public class CSqlServer
    {
        #region "クラス定数宣言"
        /// <summary>
        /// ログインユーザ(SQL Server認証)
        /// </summary>
        private const string SQL_USER = "CHANGEME";

        /// <summary>
        /// ログインパスワード(SQL Server認証)
        /// </summary>
        private const string SQL_PASSWORD = "CHANGEME";
        #endregion "クラス定数宣言"


        #region "フィールド"
        /// <summary>
        /// SQLサーバへの接続
        /// </summary>
        private SqlConnection _Connection = new SqlConnection();
        #endregion "フィールド"


        #region "クラスメソッド"
        /// <summary>
        /// 接続先(LocalData.ServerName)のSQLサーバに接続する
        /// </summary>
        /// <returns>接続できた場合 true、できなかった場合 false</returns>
        public bool SqlOpen()
        {
            try
            {
                SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                // This is read on each call, so the address current at open time is used rather
                // than one captured at construction.
                builder.DataSource = LocalData.ServerName;
                builder.UserID = SQL_USER;
                builder.Password = SQL_PASSWORD;

                _Connection.ConnectionString = builder.ConnectionString;
                // Any exception here, such as an unreachable address, a refused login or Open on a
                // connection that is already open, is caught and reported as false.
                _Connection.Open();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// SQLサーバとの接続を閉じる(接続に失敗した後でも呼べる)
        /// </summary>
        /// <param name="isDispose">true の場合、接続を破棄する</param>
        public void SqlClose(bool isDispose)
        {
            // Close on a connection that never opened does nothing, which is why this may follow a
            // failed SqlOpen.
            _Connection.Close();
            if (isDispose)
            {
                _Connection.Dispose();
            }
        }
        #endregion "クラスメソッド"
    }
}
