using System;
using System.Windows.Forms;

namespace BinFilter
{
    /// <summary>
    /// ライセンスキー入力ダイアログ。キーが確認された場合だけ DialogResult.OK で閉じる
    /// </summary>
    public class frmLicense : System.Windows.Forms.Form
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Label1
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// ライセンスキーTextBox
        /// </summary>
        private System.Windows.Forms.TextBox txtLicenseKey;
        /// <summary>
        /// OKボタン
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ライセンスキー";
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(107, 12);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Size = new System.Drawing.Size(220, 19);
            this.txtLicenseKey.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(171, 45);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(252, 45);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmLicense
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(339, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtLicenseKey);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ライセンス";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmLicense()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OKボタン押下時の処理 キーを確認し、確認できた場合だけ閉じる
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (FvxStubs.LicenseServer.Check(txtLicenseKey.Text))
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show("ライセンスキーが正しくありません。", "ライセンス", MessageBoxButtons.OK, MessageBoxIcon.Stop);
        }
    }
}
