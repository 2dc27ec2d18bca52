namespace CommonLib.Database.SQLServer
{
    /// <summary>
    /// LocalData
    ///
    /// 機能：アプリケーション内で共有する接続情報
    /// </summary>
    public static class LocalData
    {
        #region "プロパティ"
        /// <summary>
        /// 接続先(SQLサーバのアドレス)。接続確認で確定した値を保持する。
        /// </summary>
        public static string ServerName { get; set; } = string.Empty;
        #endregion "プロパティ"
    }
}
