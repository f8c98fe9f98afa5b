using System;
using System.Windows.Forms;

namespace BinFilter
{
    /// <summary>
    /// ビデオ設定ファイル選択ダイアログ
    /// OKで設定ファイルのパスを strVideoConfFilePath に格納します。
    /// </summary>
    public class frmSelectvideoConfFile : System.Windows.Forms.Form
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// Label1
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// 設定ファイルパスTextBox
        /// </summary>
        private System.Windows.Forms.TextBox txtConfFilePath;
        /// <summary>
        /// 参照ボタン
        /// </summary>
        private System.Windows.Forms.Button btnBrowse;
        /// <summary>
        /// カメラを使用しないCheckBox (ファイルのみ利用)
        /// </summary>
        public System.Windows.Forms.CheckBox chkNotUseCamera;
        /// <summary>
        /// OKボタン
        /// </summary>
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// キャンセルボタン
        /// </summary>
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// 設定ファイルパス取得用コントロール
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtConfFilePath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.chkNotUseCamera = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ビデオ設定ファイル";
            // 
            // txtConfFilePath
            // 
            this.txtConfFilePath.Location = new System.Drawing.Point(12, 33);
            this.txtConfFilePath.Name = "txtConfFilePath";
            this.txtConfFilePath.Size = new System.Drawing.Size(300, 19);
            this.txtConfFilePath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(318, 31);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(60, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "参照";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // chkNotUseCamera
            // 
            this.chkNotUseCamera.AutoSize = true;
            this.chkNotUseCamera.Location = new System.Drawing.Point(12, 62);
            this.chkNotUseCamera.Name = "chkNotUseCamera";
            this.chkNotUseCamera.Size = new System.Drawing.Size(130, 16);
            this.chkNotUseCamera.TabIndex = 3;
            this.chkNotUseCamera.Text = "カメラを使用しない";
            this.chkNotUseCamera.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(222, 88);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(303, 88);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "すべてのファイル(*.*)|*.*";
            // 
            // frmSelectvideoConfFile
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(390, 123);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtConfFilePath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkNotUseCamera);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectvideoConfFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ビデオ設定ファイルの選択";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// 選択されたビデオ設定ファイルのパス (OK の場合だけ設定される)
        /// </summary>
        public string strVideoConfFilePath = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmSelectvideoConfFile()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 参照ボタン押下時の処理 設定ファイルを選択する
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                txtConfFilePath.Text = openFileDialog1.FileName;
            }
        }

        /// <summary>
        /// OKボタン押下時の処理 パスを格納して閉じる
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            strVideoConfFilePath = txtConfFilePath.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
