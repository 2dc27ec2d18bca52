namespace CommonLib.Forms
{
    partial class frmLogin
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            btnLogin = new System.Windows.Forms.Button();
            lblServerName = new System.Windows.Forms.Label();
            lblMessage = new System.Windows.Forms.Label();
            txtServerName = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // btnLogin
            // 
            btnLogin.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnLogin.Location = new System.Drawing.Point(120, 131);
            btnLogin.Name = "btnLogin";
            btnLogin.Size = new System.Drawing.Size(80, 24);
            btnLogin.TabIndex = 3;
            btnLogin.Text = "接続確認";
            btnLogin.UseVisualStyleBackColor = true;
            btnLogin.Click += btnLogin_Click;
            // 
            // lblServerName
            // 
            lblServerName.AutoSize = true;
            lblServerName.Location = new System.Drawing.Point(24, 69);
            lblServerName.Name = "lblServerName";
            lblServerName.Size = new System.Drawing.Size(41, 12);
            lblServerName.TabIndex = 1;
            lblServerName.Text = "接続先";
            // 
            // lblMessage
            // 
            lblMessage.AutoSize = true;
            lblMessage.Location = new System.Drawing.Point(12, 34);
            lblMessage.Name = "lblMessage";
            lblMessage.Size = new System.Drawing.Size(230, 12);
            lblMessage.TabIndex = 0;
            lblMessage.Text = "VR-TR900CESのIPアドレスを入力してください。";
            // 
            // txtServerName
            // 
            txtServerName.Location = new System.Drawing.Point(88, 64);
            txtServerName.Name = "txtServerName";
            txtServerName.Size = new System.Drawing.Size(212, 19);
            txtServerName.TabIndex = 2;
            // 
            // frmLogin
            // 
            AcceptButton = btnLogin;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(318, 167);
            ControlBox = true;
            Controls.Add(txtServerName);
            Controls.Add(lblMessage);
            Controls.Add(btnLogin);
            Controls.Add(lblServerName);
            Name = "frmLogin";
            ShowIcon = false;
            Text = "接続先設定";
            Load += frmLogin_Load;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label lblServerName;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtServerName;
    }
}
