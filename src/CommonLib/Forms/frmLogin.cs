/*
 * Dialog that asks for a server address, stores it in LocalData.ServerName and closes with OK only
 * after a test connection through CSqlServer opens. The constructor clears the stored name and
 * keeps the suggested value, which Load copies into the text box.
 */
using CommonLib.Database.SQLServer;
using System;
using System.Windows.Forms;

namespace CommonLib.Forms
{
    /// <summary>
    /// ログインフォーム
    /// </summary>
    public partial class frmLogin : CDialogForm
    {
        string _ServerName = string.Empty;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmLogin(string serverName)
        {
            InitializeComponent();
            LocalData.ServerName = string.Empty;
            _ServerName = serverName;
        }

        /// <summary>
        /// 画面ロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmLogin_Load(object sender, EventArgs e)
        {
            txtServerName.Text = _ServerName;
        }

        /// <summary>
        /// ログイン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The text is stored before it is checked, so an empty or unreachable entry stays in
            // LocalData.ServerName after a failed click.
            LocalData.ServerName = txtServerName.Text;

            txtServerName.Enabled = btnLogin.Enabled = false;
            this.Cursor = Cursors.WaitCursor;

            //SQLサーバのチェック
            bool isEnable = true;
            if (string.IsNullOrEmpty(LocalData.ServerName))
            {
                MessageBox.Show("接続先が入力されていません。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                isEnable = false;
            }
            if (isEnable)
            {
                CSqlServer SQLServer = new CSqlServer();
                if (!SQLServer.SqlOpen())
                {
                    MessageBox.Show("サーバに接続できません。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    isEnable = false;
                }
                // Closed whether or not SqlOpen succeeded.
                SQLServer.SqlClose(true);
            }

            //OK応答
            if (isEnable)
            {
                // Setting DialogResult on a modally shown form closes it; on failure the form
                // stays open with its controls re-enabled for another try.
                this.DialogResult = DialogResult.OK;
            }
            txtServerName.Enabled = btnLogin.Enabled = true;
            txtServerName.Focus();
            this.Cursor = Cursors.Default;
        }
    }
}
