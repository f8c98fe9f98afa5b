/*
 * Takes a grayscale image from a video device or a BMP file, turns it into a binary image at a
 * chosen threshold, shows it, and applies binary filters to it one after another. axFvxImageOrg
 * holds the gray source and axFvxImageOrgBin holds the current binary image. Each filter copies
 * axFvxImageOrgBin into axFvxImageDstBin, filters from the first into the second, then copies the
 * result back, so repeated clicks build on each other. Changing the threshold rebuilds
 * axFvxImageOrgBin from axFvxImageOrg, which drops all filter results. A rectangle picked in the
 * ROI dialog is handed only to the filter control, and the device opened at load is closed when
 * the form closes.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

namespace BinFilter
{
    /// <summary>
    /// FvxBinFilterの使用法を示したサンプルです。
    /// GrabまたはBMPファイルをもとにFvxImageオブジェクトを作成し、2値化を行います。
    /// 2値化された画像は各種のBinFilterで演算を行うことができます。
    /// 演算は画像全体に対して行うこともできますが、ROIにより範囲を限定して行うこともできます。
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
    {
        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 画像を表示するDisplayコントロール
        /// </summary>
        private AxFVXCOMDISPLAYEXLib.AxFvxDisplayEx axFvxDisplayEx1;
        /// <summary>
        /// ビデオ制御コントロール
        /// </summary>
        private AxFVXCOMVIDEOLib.AxFvxVideo axFvxVideo1;
        /// <summary>
        /// 処理範囲設定用ROIコントロール
        /// </summary>
        private AxFVXCOMROILib.AxFvxROI axFvxROI1;
        /// <summary>
        /// 画像オブジェクト
        /// </summary>
        private AxFVXCOMIMAGELib.AxFvxImage axFvxImageTemp;
        /// <summary>
        /// 2値化画像作成先画像オブジェクト
        /// </summary>
        private AxFVXCOMIMAGELib.AxFvxImage axFvxImageDstBin;
        /// <summary>
        /// 画像ファイルアクセスコントロール
        /// </summary>
        private AxFVXCOMFILEACCESSLib.AxFvxFileAccess axFvxFileAccess1;
        /// <summary>
        /// 2値化画像演算コントロール
        /// </summary>
        private AxFVXCOMBINFILTERLib.AxFvxBinFilter axFvxBinFilter1;
        /// <summary>
        /// 取込みボタン
        /// </summary>
        private System.Windows.Forms.Button btnGrab;
        /// <summary>
        /// 画像ファイル読込ボタン
        /// </summary>
        private System.Windows.Forms.Button btnLoadImage;
        /// <summary>
        /// GroupBox1
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Label1
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// 2値化閾値(0～255)TextBox
        /// </summary>
        private System.Windows.Forms.TextBox txtBinLevel;
        /// <summary>
        /// 膨張ボタン
        /// </summary>
        private System.Windows.Forms.Button btnExpand;
        /// <summary>
        /// 近傍収縮ボタン
        /// </summary>
        private System.Windows.Forms.Button btnContrct;
        /// <summary>
        /// 4近傍膨張ボタン
        /// </summary>
        private System.Windows.Forms.Button btnExpand4;
        /// <summary>
        /// 4近傍収縮ボタン
        /// </summary>
        private System.Windows.Forms.Button btnContrct4;
        /// <summary>
        /// 孤立点除去ボタン
        /// </summary>
        private System.Windows.Forms.Button btnSolodel;
        /// <summary>
        /// 反転ボタン
        /// </summary>
        private System.Windows.Forms.Button btnNot;
        /// <summary>
        /// 2値フィルタ１GroupBox
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// 2値フィルタ２GroupBox
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Label2
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// 方向ComboBox
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDirection1;
        /// <summary>
        /// 方向つき近傍収縮ボタン
        /// </summary>
        private System.Windows.Forms.Button btnContrctDir;
        /// <summary>
        /// 方向つき近傍膨張ボタン
        /// </summary>
        private System.Windows.Forms.Button btnExpandDir;
        /// <summary>
        /// 2値フィルタ３GroupBox
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// ノイズ除去ボタン
        /// </summary>
        private System.Windows.Forms.Button btnBfilter;
        /// <summary>
        /// Label3
        /// </summary>
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// 方向ComboBox
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDirection2;
        /// <summary>
        /// 水平除去画素数(1～50)TextBox
        /// </summary>
        private System.Windows.Forms.TextBox txtHPix;
        /// <summary>
        /// 垂直除去画素数(1～50)TextBox
        /// </summary>
        private System.Windows.Forms.TextBox txtVPix;
        /// <summary>
        /// 処理範囲設定ボタン
        /// </summary>
        private System.Windows.Forms.Button btnExeRegion;
        /// <summary>
        /// 画像ファイル保存ボタン
        /// </summary>
        private System.Windows.Forms.Button btnSaveImage;
        /// <summary>
        /// Label4
        /// </summary>
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Label5
        /// </summary>
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// 2値化制御オブジェクト
        /// </summary>
        private AxFVXCOMCHANGEIMAGELib.AxFvxChangeImage axFvxChangeImage1;
        /// <summary>
        /// 2値化表示用画像
        /// </summary>
        private AxFVXCOMIMAGELib.AxFvxImage axFvxImageOrgBin;
        /// <summary>
        /// 取込み画像、ファイルから読み込んだ画像の格納先
        /// </summary>
        private AxFVXCOMIMAGELib.AxFvxImage axFvxImageOrg;
        /// <summary>
        /// 画像ファイルパス取得用コントロール
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// 保存先取得コントロール
        /// </summary>
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// ビデオオープン済みかのフラグ
        /// </summary>
        private bool m_blnVideoOpened;
        /// <summary>
        /// データファイルの格納場所
        /// </summary>
        private string m_strDirectory;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here, and only on an explicit dispose; the
            // base call runs in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btnGrab = new System.Windows.Forms.Button();
            this.btnLoadImage = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBinLevel = new System.Windows.Forms.TextBox();
            this.btnExpand = new System.Windows.Forms.Button();
            this.btnContrct = new System.Windows.Forms.Button();
            this.btnExpand4 = new System.Windows.Forms.Button();
            this.btnContrct4 = new System.Windows.Forms.Button();
            this.btnSolodel = new System.Windows.Forms.Button();
            this.btnNot = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbDirection1 = new System.Windows.Forms.ComboBox();
            this.btnContrctDir = new System.Windows.Forms.Button();
            this.btnExpandDir = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnBfilter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbDirection2 = new System.Windows.Forms.ComboBox();
            this.txtHPix = new System.Windows.Forms.TextBox();
            this.txtVPix = new System.Windows.Forms.TextBox();
            this.btnExeRegion = new System.Windows.Forms.Button();
            this.btnSaveImage = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.axFvxImageOrg = new AxFVXCOMIMAGELib.AxFvxImage();
            this.axFvxImageOrgBin = new AxFVXCOMIMAGELib.AxFvxImage();
            this.axFvxChangeImage1 = new AxFVXCOMCHANGEIMAGELib.AxFvxChangeImage();
            this.axFvxBinFilter1 = new AxFVXCOMBINFILTERLib.AxFvxBinFilter();
            this.axFvxFileAccess1 = new AxFVXCOMFILEACCESSLib.AxFvxFileAccess();
            this.axFvxImageDstBin = new AxFVXCOMIMAGELib.AxFvxImage();
            this.axFvxImageTemp = new AxFVXCOMIMAGELib.AxFvxImage();
            this.axFvxROI1 = new AxFVXCOMROILib.AxFvxROI();
            this.axFvxVideo1 = new AxFVXCOMVIDEOLib.AxFvxVideo();
            this.axFvxDisplayEx1 = new AxFVXCOMDISPLAYEXLib.AxFvxDisplayEx();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageOrg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageOrgBin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxChangeImage1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxBinFilter1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxFileAccess1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageDstBin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxROI1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxVideo1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxDisplayEx1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnGrab
            // 
            this.btnGrab.Location = new System.Drawing.Point(12, 12);
            this.btnGrab.Name = "btnGrab";
            this.btnGrab.Size = new System.Drawing.Size(96, 43);
            this.btnGrab.TabIndex = 7;
            this.btnGrab.Text = "Grab";
            this.btnGrab.UseVisualStyleBackColor = true;
            this.btnGrab.Click += new System.EventHandler(this.btnGrab_Click);
            // 
            // btnLoadImage
            // 
            this.btnLoadImage.Location = new System.Drawing.Point(114, 12);
            this.btnLoadImage.Name = "btnLoadImage";
            this.btnLoadImage.Size = new System.Drawing.Size(96, 43);
            this.btnLoadImage.TabIndex = 8;
            this.btnLoadImage.Text = "画像ファイル読込";
            this.btnLoadImage.UseVisualStyleBackColor = true;
            this.btnLoadImage.Click += new System.EventHandler(this.btnLoadImage_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtBinLevel);
            this.groupBox1.Location = new System.Drawing.Point(8, 61);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(215, 54);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "2値化";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(103, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "2値化閾値(0～255)";
            // 
            // txtBinLevel
            // 
            this.txtBinLevel.Location = new System.Drawing.Point(141, 22);
            this.txtBinLevel.Name = "txtBinLevel";
            this.txtBinLevel.Size = new System.Drawing.Size(57, 19);
            this.txtBinLevel.TabIndex = 0;
            this.txtBinLevel.Text = "128";
            this.txtBinLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBinLevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBinLevel_KeyPress);
            this.txtBinLevel.TextChanged += new System.EventHandler(this.txtBinLevel_TextChanged);
            // 
            // btnExpand
            // 
            this.btnExpand.Location = new System.Drawing.Point(10, 18);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(94, 23);
            this.btnExpand.TabIndex = 10;
            this.btnExpand.Text = "膨張";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // btnContrct
            // 
            this.btnContrct.Location = new System.Drawing.Point(110, 18);
            this.btnContrct.Name = "btnContrct";
            this.btnContrct.Size = new System.Drawing.Size(92, 23);
            this.btnContrct.TabIndex = 11;
            this.btnContrct.Text = "収縮";
            this.btnContrct.UseVisualStyleBackColor = true;
            this.btnContrct.Click += new System.EventHandler(this.btnContrct_Click);
            // 
            // btnExpand4
            // 
            this.btnExpand4.Location = new System.Drawing.Point(10, 47);
            this.btnExpand4.Name = "btnExpand4";
            this.btnExpand4.Size = new System.Drawing.Size(94, 23);
            this.btnExpand4.TabIndex = 12;
            this.btnExpand4.Text = "4近傍膨張";
            this.btnExpand4.UseVisualStyleBackColor = true;
            this.btnExpand4.Click += new System.EventHandler(this.btnExpand4_Click);
            // 
            // btnContrct4
            // 
            this.btnContrct4.Location = new System.Drawing.Point(110, 47);
            this.btnContrct4.Name = "btnContrct4";
            this.btnContrct4.Size = new System.Drawing.Size(92, 23);
            this.btnContrct4.TabIndex = 13;
            this.btnContrct4.Text = "4近傍収縮";
            this.btnContrct4.UseVisualStyleBackColor = true;
            this.btnContrct4.Click += new System.EventHandler(this.btnContrct4_Click);
            // 
            // btnSolodel
            // 
            this.btnSolodel.Location = new System.Drawing.Point(10, 76);
            this.btnSolodel.Name = "btnSolodel";
            this.btnSolodel.Size = new System.Drawing.Size(94, 23);
            this.btnSolodel.TabIndex = 14;
            this.btnSolodel.Text = "孤立点除去";
            this.btnSolodel.UseVisualStyleBackColor = true;
            this.btnSolodel.Click += new System.EventHandler(this.btnSolodel_Click);
            // 
            // btnNot
            // 
            this.btnNot.Location = new System.Drawing.Point(110, 76);
            this.btnNot.Name = "btnNot";
            this.btnNot.Size = new System.Drawing.Size(92, 23);
            this.btnNot.TabIndex = 15;
            this.btnNot.Text = "反転";
            this.btnNot.UseVisualStyleBackColor = true;
            this.btnNot.Click += new System.EventHandler(this.btnNot_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnNot);
            this.groupBox2.Controls.Add(this.btnSolodel);
            this.groupBox2.Controls.Add(this.btnContrct4);
            this.groupBox2.Controls.Add(this.btnExpand4);
            this.groupBox2.Controls.Add(this.btnContrct);
            this.groupBox2.Controls.Add(this.btnExpand);
            this.groupBox2.Location = new System.Drawing.Point(8, 121);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(215, 110);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "2値フィルタ 1";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.cmbDirection1);
            this.groupBox3.Controls.Add(this.btnContrctDir);
            this.groupBox3.Controls.Add(this.btnExpandDir);
            this.groupBox3.Location = new System.Drawing.Point(8, 237);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(214, 104);
            this.groupBox3.TabIndex = 17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "2値フィルタ 2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(64, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "方向";
            // 
            // cmbDirection1
            // 
            this.cmbDirection1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDirection1.FormattingEnabled = true;
            this.cmbDirection1.Location = new System.Drawing.Point(101, 75);
            this.cmbDirection1.Name = "cmbDirection1";
            this.cmbDirection1.Size = new System.Drawing.Size(101, 20);
            this.cmbDirection1.TabIndex = 2;
            // 
            // btnContrctDir
            // 
            this.btnContrctDir.Location = new System.Drawing.Point(12, 46);
            this.btnContrctDir.Name = "btnContrctDir";
            this.btnContrctDir.Size = new System.Drawing.Size(190, 22);
            this.btnContrctDir.TabIndex = 1;
            this.btnContrctDir.Text = "方向つき近傍収縮";
            this.btnContrctDir.UseVisualStyleBackColor = true;
            this.btnContrctDir.Click += new System.EventHandler(this.btnContrctDir_Click);
            // 
            // btnExpandDir
            // 
            this.btnExpandDir.Location = new System.Drawing.Point(12, 18);
            this.btnExpandDir.Name = "btnExpandDir";
            this.btnExpandDir.Size = new System.Drawing.Size(190, 22);
            this.btnExpandDir.TabIndex = 0;
            this.btnExpandDir.Text = "方向つき近傍膨張";
            this.btnExpandDir.UseVisualStyleBackColor = true;
            this.btnExpandDir.Click += new System.EventHandler(this.btnExpandDir_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.btnBfilter);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.cmbDirection2);
            this.groupBox4.Controls.Add(this.txtHPix);
            this.groupBox4.Controls.Add(this.txtVPix);
            this.groupBox4.Location = new System.Drawing.Point(8, 347);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(214, 129);
            this.groupBox4.TabIndex = 18;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "2値フィルタ 3";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(21, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "水平除去画素数(1～50)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(127, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "垂直除去画素数(1～50)";
            // 
            // btnBfilter
            // 
            this.btnBfilter.Location = new System.Drawing.Point(105, 91);
            this.btnBfilter.Name = "btnBfilter";
            this.btnBfilter.Size = new System.Drawing.Size(97, 27);
            this.btnBfilter.TabIndex = 5;
            this.btnBfilter.Text = "ノイズ除去";
            this.btnBfilter.UseVisualStyleBackColor = true;
            this.btnBfilter.Click += new System.EventHandler(this.btnBfilter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(32, 68);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "方向";
            // 
            // cmbDirection2
            // 
            this.cmbDirection2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDirection2.FormattingEnabled = true;
            this.cmbDirection2.Location = new System.Drawing.Point(69, 65);
            this.cmbDirection2.Name = "cmbDirection2";
            this.cmbDirection2.Size = new System.Drawing.Size(133, 20);
            this.cmbDirection2.TabIndex = 2;
            // 
            // txtHPix
            // 
            this.txtHPix.Location = new System.Drawing.Point(148, 40);
            this.txtHPix.Name = "txtHPix";
            this.txtHPix.Size = new System.Drawing.Size(54, 19);
            this.txtHPix.TabIndex = 1;
            this.txtHPix.Text = "5";
            this.txtHPix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtHPix.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtHPix_KeyPress);
            // 
            // txtVPix
            // 
            this.txtVPix.Location = new System.Drawing.Point(148, 15);
            this.txtVPix.Name = "txtVPix";
            this.txtVPix.Size = new System.Drawing.Size(54, 19);
            this.txtVPix.TabIndex = 0;
            this.txtVPix.Text = "5";
            this.txtVPix.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVPix.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVPix_KeyPress);
            // 
            // btnExeRegion
            // 
            this.btnExeRegion.Location = new System.Drawing.Point(12, 490);
            this.btnExeRegion.Name = "btnExeRegion";
            this.btnExeRegion.Size = new System.Drawing.Size(95, 43);
            this.btnExeRegion.TabIndex = 19;
            this.btnExeRegion.Text = "処理範囲設定";
            this.btnExeRegion.UseVisualStyleBackColor = true;
            this.btnExeRegion.Click += new System.EventHandler(this.btnExeRegion_Click);
            // 
            // btnSaveImage
            // 
            this.btnSaveImage.Location = new System.Drawing.Point(114, 490);
            this.btnSaveImage.Name = "btnSaveImage";
            this.btnSaveImage.Size = new System.Drawing.Size(96, 43);
            this.btnSaveImage.TabIndex = 20;
            this.btnSaveImage.Text = "画像ファイル保存";
            this.btnSaveImage.UseVisualStyleBackColor = true;
            this.btnSaveImage.Click += new System.EventHandler(this.btnSaveImage_Click);
            // 
            // axFvxImageOrg
            // 
            this.axFvxImageOrg.Enabled = true;
            this.axFvxImageOrg.Location = new System.Drawing.Point(520, 558);
            this.axFvxImageOrg.Name = "axFvxImageOrg";
            this.axFvxImageOrg.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxImageOrg.OcxState")));
            this.axFvxImageOrg.Size = new System.Drawing.Size(32, 32);
            this.axFvxImageOrg.TabIndex = 23;
            // 
            // axFvxImageOrgBin
            // 
            this.axFvxImageOrgBin.Enabled = true;
            this.axFvxImageOrgBin.Location = new System.Drawing.Point(558, 558);
            this.axFvxImageOrgBin.Name = "axFvxImageOrgBin";
            this.axFvxImageOrgBin.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxImageOrgBin.OcxState")));
            this.axFvxImageOrgBin.Size = new System.Drawing.Size(32, 32);
            this.axFvxImageOrgBin.TabIndex = 22;
            // 
            // axFvxChangeImage1
            // 
            this.axFvxChangeImage1.Enabled = true;
            this.axFvxChangeImage1.Location = new System.Drawing.Point(672, 558);
            this.axFvxChangeImage1.Name = "axFvxChangeImage1";
            this.axFvxChangeImage1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxChangeImage1.OcxState")));
            this.axFvxChangeImage1.Size = new System.Drawing.Size(32, 32);
            this.axFvxChangeImage1.TabIndex = 21;
            // 
            // axFvxBinFilter1
            // 
            this.axFvxBinFilter1.Enabled = true;
            this.axFvxBinFilter1.Location = new System.Drawing.Point(824, 558);
            this.axFvxBinFilter1.Name = "axFvxBinFilter1";
            this.axFvxBinFilter1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxBinFilter1.OcxState")));
            this.axFvxBinFilter1.Size = new System.Drawing.Size(32, 32);
            this.axFvxBinFilter1.TabIndex = 6;
            // 
            // axFvxFileAccess1
            // 
            this.axFvxFileAccess1.Enabled = true;
            this.axFvxFileAccess1.Location = new System.Drawing.Point(710, 558);
            this.axFvxFileAccess1.Name = "axFvxFileAccess1";
            this.axFvxFileAccess1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxFileAccess1.OcxState")));
            this.axFvxFileAccess1.Size = new System.Drawing.Size(32, 32);
            this.axFvxFileAccess1.TabIndex = 5;
            // 
            // axFvxImageDstBin
            // 
            this.axFvxImageDstBin.Enabled = true;
            this.axFvxImageDstBin.Location = new System.Drawing.Point(596, 558);
            this.axFvxImageDstBin.Name = "axFvxImageDstBin";
            this.axFvxImageDstBin.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxImageDstBin.OcxState")));
            this.axFvxImageDstBin.Size = new System.Drawing.Size(32, 32);
            this.axFvxImageDstBin.TabIndex = 4;
            // 
            // axFvxImageTemp
            // 
            this.axFvxImageTemp.Enabled = true;
            this.axFvxImageTemp.Location = new System.Drawing.Point(634, 558);
            this.axFvxImageTemp.Name = "axFvxImageTemp";
            this.axFvxImageTemp.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxImageTemp.OcxState")));
            this.axFvxImageTemp.Size = new System.Drawing.Size(32, 32);
            this.axFvxImageTemp.TabIndex = 3;
            // 
            // axFvxROI1
            // 
            this.axFvxROI1.Enabled = true;
            this.axFvxROI1.Location = new System.Drawing.Point(748, 558);
            this.axFvxROI1.Name = "axFvxROI1";
            this.axFvxROI1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxROI1.OcxState")));
            this.axFvxROI1.Size = new System.Drawing.Size(32, 32);
            this.axFvxROI1.TabIndex = 2;
            // 
            // axFvxVideo1
            // 
            this.axFvxVideo1.Enabled = true;
            this.axFvxVideo1.Location = new System.Drawing.Point(786, 558);
            this.axFvxVideo1.Name = "axFvxVideo1";
            this.axFvxVideo1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxVideo1.OcxState")));
            this.axFvxVideo1.Size = new System.Drawing.Size(32, 32);
            this.axFvxVideo1.TabIndex = 1;
            // 
            // axFvxDisplayEx1
            // 
            this.axFvxDisplayEx1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.axFvxDisplayEx1.Enabled = true;
            this.axFvxDisplayEx1.Location = new System.Drawing.Point(229, 11);
            this.axFvxDisplayEx1.Name = "axFvxDisplayEx1";
            this.axFvxDisplayEx1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFvxDisplayEx1.OcxState")));
            this.axFvxDisplayEx1.Size = new System.Drawing.Size(627, 541);
            this.axFvxDisplayEx1.TabIndex = 0;
            // 
            // frmMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(868, 596);
            this.Controls.Add(this.axFvxImageOrg);
            this.Controls.Add(this.axFvxImageOrgBin);
            this.Controls.Add(this.axFvxChangeImage1);
            this.Controls.Add(this.btnSaveImage);
            this.Controls.Add(this.btnExeRegion);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnLoadImage);
            this.Controls.Add(this.btnGrab);
            this.Controls.Add(this.axFvxBinFilter1);
            this.Controls.Add(this.axFvxFileAccess1);
            this.Controls.Add(this.axFvxImageDstBin);
            this.Controls.Add(this.axFvxImageTemp);
            this.Controls.Add(this.axFvxROI1);
            this.Controls.Add(this.axFvxVideo1);
            this.Controls.Add(this.axFvxDisplayEx1);
            this.Name = "frmMain";
            this.Text = "FvxSample - BinFilter";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageOrg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageOrgBin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxChangeImage1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxBinFilter1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxFileAccess1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageDstBin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxImageTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxROI1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxVideo1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axFvxDisplayEx1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// ビデオ制御オブジェクトに設定する設定ファイルのパス
        /// </summary>
        private string m_strVideoConfFilePath = "";

        /// <summary>
        /// 取込みボタン押下の際の処理領域を格納する領域
        /// </summary>
        private FVDATASLib.FvRectangle m_ExeRegion = new FVDATASLib.FvRectangleClass();
        /// <summary>
        /// 2値化を行う際のレベルを格納する格納領域
        /// </summary>
        private int m_BinLevel = 128;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public frmMain()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// フォームロード時に実行される処理
        /// ビデオをオープンし、画像を取り込む
        /// </summary>

        private void frmMain_Load(object sender, System.EventArgs e)
        {
            // Receives the device error code from GetErrReport after a failed open or grab, so it
            // can be shown in the message.
            int Err = 0;

            // Two dialogs are shown in turn at load: the license dialog first, then the video
            // configuration file picker, whose checkbox decides whether a camera is used.
            frmSelectvideoConfFile frmSelectConfFile = new frmSelectvideoConfFile();
            frmLicense frmLicConf = new frmLicense();
            // Stays false until OpenDevice succeeds, so FormClosed never closes a device that was
            // never opened.
            m_blnVideoOpened = false;

            // ボタンを初期化する
            btnGrab.Enabled = false;

            // 方向指定
            this.cmbDirection1.Items.Insert(0, "垂直方向");
            // Item positions are cast directly to DIRECTION_BIN_TYPE by the directional filter
            // buttons, so inserting, removing or reordering an entry changes which direction is
            // sent.
            this.cmbDirection1.Items.Insert(1, "水平方向");
            this.cmbDirection1.Items.Insert(2, "上方向");
            this.cmbDirection1.Items.Insert(3, "下方向");
            this.cmbDirection1.Items.Insert(4, "左方向");
            this.cmbDirection1.Items.Insert(5, "右方向");
            // A preset index means the cast in the directional handlers always gets a value from 0
            // to 5, and the DropDownList style keeps the user from typing a value outside the
            // list.
            this.cmbDirection1.SelectedIndex = 0;	// 垂直方向
            // As with the first list, each position is cast to BFILTER_TYPE in btnBfilter_Click,
            // so this order must match that type's values.
            this.cmbDirection2.Items.Insert(0, "YX_DIRECTION");
            this.cmbDirection2.Items.Insert(1, "XY_DIRECTION");
            this.cmbDirection2.Items.Insert(2, "Y_ONLY_DIRECTION");
            this.cmbDirection2.Items.Insert(3, "X_ONLY_DIRECTION");
            this.cmbDirection2.SelectedIndex = 0;	

            // The display is created before any DrawImage call, including the Binarize call made
            // later in this method.
            this.axFvxDisplayEx1.CreateDisplay();

            // 指定なし入力
            this.m_ExeRegion.xs = -1;
            // All four corners start at -1, meaning no region has been chosen yet; this rectangle
            // is the starting one handed to the ROI dialog.
            this.m_ExeRegion.xe = -1;
            this.m_ExeRegion.ys = -1;
            this.m_ExeRegion.ye = -1;

            // Read once at load and used as the starting folder for both the open and save
            // dialogs.
            m_strDirectory = Directory.GetCurrentDirectory();
			
			// Any result other than OK from the license dialog skips the whole device setup and
			// exits the application.
			if (frmLicConf.ShowDialog() == DialogResult.OK)  //  License Key Create
			{
				// If this dialog is cancelled, the path stays the empty string set in its field
				// initializer.
				if (frmSelectConfFile.ShowDialog() == DialogResult.OK) 
				{
					m_strVideoConfFilePath = frmSelectConfFile.strVideoConfFilePath;
				}

				// Every failure path below returns with btnGrab disabled, which leaves the form
				// usable with files only.
				if (!frmSelectConfFile.chkNotUseCamera.Checked) 
                {
					// ビデオをオープンする。
					axFvxVideo1.VideoConfFile = m_strVideoConfFilePath;
					// The configuration file is set before OpenDevice, so the open uses the path
					// chosen above.
					try 
                    {
						axFvxVideo1.OpenDevice();
					}
					catch(System.Exception) 
                    {
						// The exception carries no code of its own; the code is read from the
						// control afterwards.
						axFvxVideo1.GetErrReport(ref Err);
						MessageBox.Show("ビデオデバイスのオープンに失敗しました｡ ErrCode= " + Err + "\r\n画像ファイルのみの利用になります。");
						return;
					}
					// オープンできたデバイスは、取込みに失敗してもフォームクローズ時にクローズする
					m_blnVideoOpened = true;

					// カメラ立上がり待ち
					Thread.Sleep(350);

					// grab画像サイズを変更し、画像を取り込む。
					this.axFvxVideo1.ChangeImageSize(this.axFvxImageOrg.GetOcx());
					// ChangeImageSize has already sized axFvxImageOrg for the device, so the grab
					// lands in an image of matching size.
					try 
                    {
						// A successful grab makes axFvxImageOrg the gray source for every later
						// threshold change.
						this.axFvxVideo1.GrabSync(this.axFvxImageOrg.GetOcx());
					}
					catch(System.Exception) 
                    {
						this.axFvxVideo1.GetErrReport(ref Err);
						MessageBox.Show("ビデオの取込に失敗しました｡ ErrCode= " + Err + "\r\n画像ファイルのみの利用になります。");
						return;
					}
					// ボタンを有効にする
					btnGrab.Enabled = true;
					// 2値化処理
					Binarize();
				}
			}
			else
			{
                // Reached only when the license dialog is not confirmed.
                Application.Exit(); 
            }
		}

		/// <summary>
		/// フォームクローズ時の処理 ビデオクローズ
		/// </summary>
		private void frmMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// ビデオをクローズする。
			if( m_blnVideoOpened ) 
            {
				// The device is closed whenever the open succeeded, even if the first grab failed.
				axFvxVideo1.CloseDevice();
			}
		}
		
		/// <summary>
		///  "Grab"ボタンクリック時処理
		/// </summary>
		private void btnGrab_Click(object sender, System.EventArgs e)
		{
			// grab画像サイズを変更し、画像を取り込む。
			axFvxVideo1.ChangeImageSize(axFvxImageOrg.GetOcx());
			// Filled by GetErrReport only when the grab or binarization throws.
			int Err = 0;
			try 
            {
				axFvxVideo1.GrabSync(axFvxImageOrg.GetOcx());
				// An empty threshold box would leave m_BinLevel at its last value, so 128 is
				// restored first. Setting Text raises TextChanged, which binarizes once, and the
				// Binarize call below then runs again with the same level.
				if( txtBinLevel.Text.Length == 0 ) 
                {
					txtBinLevel.Text = "128";
					m_BinLevel = 128;
				}
				Binarize();
			}
			catch(System.Exception) 
            {
				// This catch also covers exceptions from Binarize, yet the code is always read
				// from the video control.
				axFvxVideo1.GetErrReport(ref Err);
				MessageBox.Show("ビデオの取込に失敗しました｡ ErrCode= " + Err);
			}
		}

		/// <summary>
		///  BMPファイルを指定し、画像を作成するための処理を行う。
		/// </summary>
		private void btnLoadImage_Click(object sender, System.EventArgs e)
		{
			// 画像ファイルのパスを取得する。
    		openFileDialog1.InitialDirectory = m_strDirectory;
			// The filter lists only .bmp files, which matches LoadBitmap below.
			openFileDialog1.Filter = "bitmap file(*.bmp)|*.bmp" ;
			openFileDialog1.DefaultExt = "*.bmp";
			DialogResult result = openFileDialog1.ShowDialog();

			// The empty threshold is reset even when the dialog is cancelled, because this check
			// comes before the result is tested.
			if( txtBinLevel.Text.Length == 0 ) 
            {
				txtBinLevel.Text = "128";
				m_BinLevel = 128;
			}

			// セットされた場合の処理 (キャンセル時は読み込まない)
			if( result == DialogResult.OK && openFileDialog1.FileName.Length > 0 ) 
            {
				// FvxFileAccessにパスをセットする。
				axFvxFileAccess1.FilePath = openFileDialog1.FileName;
				// ファイルから取り込む
				try 
                {
					// Loading into axFvxImageTemp first keeps a failed load from touching
					// axFvxImageOrg or axFvxImageOrgBin.
					axFvxFileAccess1.LoadBitmap(axFvxImageTemp.GetOcx());
				}
				catch(System.Exception) 
                {
					int Err = 0;
					axFvxFileAccess1.GetErrReport(ref Err);
					MessageBox.Show("読込みに失敗しました｡ ErrCode= " + Err);
					return;
				}

				// 規定外の画像である場合
				if( ( axFvxImageTemp.ImageType != FVXCOMIMAGELib.FVXIMAGE_IMAGE_TYPE.FVXIMAGE_BITMAP )
					|| ( axFvxImageTemp.ImageWidth != 512 )
					|| ( axFvxImageTemp.ImageHeight != 480 ) ) 
                {
					// After the warning, the image's type, depth and size properties are set to an
					// 8-bit 512×480 bitmap. For example, a 640×480 file passes this block with
					// BitPerPixel set to 8, so it takes the 8-bit branch below.
					MessageBox.Show("512*480 1/8bitグレイの画像ではありません｡", "error",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					axFvxImageTemp.BitPerPixel = 8;
					axFvxImageTemp.ImageType = FVXCOMIMAGELib.FVXIMAGE_IMAGE_TYPE.FVXIMAGE_BITMAP;
					axFvxImageTemp.ImageWidth = 512;
					axFvxImageTemp.ImageHeight = 480;
				}

				// A 1-bit file is already binary, so it goes straight into axFvxImageOrgBin
				// without a threshold. axFvxImageOrg keeps its earlier gray image, and a later
				// threshold edit rebuilds the binary image from that one.
				if( axFvxImageTemp.BitPerPixel == 1 ) 
                {
					axFvxImageTemp.CopyTo(axFvxImageOrgBin.GetOcx());
					this.axFvxDisplayEx1.DrawImage(axFvxImageOrgBin.GetOcx());
				}
                else if( axFvxImageTemp.BitPerPixel == 8 ) 
                {
					// An 8-bit file replaces the gray source and is binarized at the current
					// m_BinLevel.
					axFvxImageTemp.CopyTo(axFvxImageOrg.GetOcx());
					Binarize();
				}
                else 
                {
					// For any other depth nothing is copied, so the working images keep their
					// previous contents.
					MessageBox.Show("8bit以外のbmpです", "error",
						MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}
		}

		/// <summary>
		/// 2値化操作を行い、処理用の画像を作成する。
		/// </summary>
		private void Binarize()
		{
			// 2値化を行う
			axFvxChangeImage1.FixedLevel(axFvxImageOrg.GetOcx(), axFvxImageOrgBin.GetOcx(), m_BinLevel);

			//2値データの表示
			this.axFvxDisplayEx1.DrawImage(axFvxImageOrgBin.GetOcx());
		}

		/// <summary>
		/// "処理範囲設定"ボタン押下時の処理
		/// </summary>
		private void btnExeRegion_Click(object sender, System.EventArgs e)
		{
			// Set to 1 by MakeROIDialog when the user confirms the dialog.
			int SelectOk = 0;
			// A double, because the rectangle corners are swapped through it.
			double SaveVal = 0;

			// ROI画像を読込んでおく
			axFvxROI1.SetRectangle(this.m_ExeRegion);
			// Only a rectangle is wanted from the dialog, not a point.
			axFvxROI1.UsePoint = false;

			// ROI設定有効
			axFvxROI1.MakeROIDialog(axFvxImageOrgBin.GetOcx(), ref SelectOk);
			// When the dialog is cancelled, m_ExeRegion and the filter's inspect area keep their
			// earlier values.
			if(SelectOk == 1) 
            {
				// A confirmed dialog still needs a valid rectangle before anything is read back.
				if( axFvxROI1.CheckRectangle == 1 ) 
                {
					// This overwrites the stored region, which becomes the starting rectangle the
					// next time the dialog opens.
					axFvxROI1.GetRectangle(this.m_ExeRegion);

					// Corners are put in order so the start is never right of the end. For
					// example, a rectangle dragged from x 300 to 100 gives xs=300 and xe=100,
					// which are swapped to 100 and 300.
					if( this.m_ExeRegion.xe < this.m_ExeRegion.xs ) 
                    {
						SaveVal = this.m_ExeRegion.xs;
						this.m_ExeRegion.xs = this.m_ExeRegion.xe;
						this.m_ExeRegion.xe = SaveVal;
					}

					// The same ordering is applied vertically, so ys is never below ye.
					if( this.m_ExeRegion.ye < this.m_ExeRegion.ys ) 
                    {
						SaveVal = this.m_ExeRegion.ys;
						this.m_ExeRegion.ys = this.m_ExeRegion.ye;
						this.m_ExeRegion.ye = SaveVal;
					}

					// ROI情報をセット
					this.axFvxBinFilter1.SetInspectArea(this.m_ExeRegion);

					// 表示を行う。
					this.axFvxDisplayEx1.ClearOverlay();
					// The old overlay is cleared first, so only the newest region outline stays
					// drawn, in lime.
					this.axFvxDisplayEx1.PenColor = Color.Lime;
					// The outline is drawn on the overlay, so the image underneath is not changed.
					this.axFvxDisplayEx1.DrawData(FVXCOMDISPLAYEXLib.FVXCOMDISPLAYEXLib_GEOMETRY.FVDISP_RECT, this.m_ExeRegion);
				}
			}
		}

		/// <summary>
		/// "画像ファイル保存"ボタン押下時の処理
		/// </summary>
		private void btnSaveImage_Click(object sender, System.EventArgs e)
		{
			// ファイルダイアログを表示する。
			saveFileDialog1.InitialDirectory = m_strDirectory;
			// Only .bmp is offered, which matches SaveBitmap below.
			saveFileDialog1.Filter = "bitmap file(*.bmp)|*.bmp" ;
			saveFileDialog1.DefaultExt = "*.bmp";
			// Cancelling, or returning an empty name, skips the save entirely.
			DialogResult result = saveFileDialog1.ShowDialog();
			
			// ファイル名がセットされた場合の処理 (キャンセル時は保存しない)
			if( result == DialogResult.OK && saveFileDialog1.FileName.Length > 0 ) 
            {
				// FvxFileAccessにパスをセットする。
				axFvxFileAccess1.FilePath = saveFileDialog1.FileName;

				// ファイルに保存する
				try 
                {
					// What gets written is axFvxImageOrg, the gray source, not the binary or
					// filtered image in axFvxImageOrgBin.
					axFvxFileAccess1.SaveBitmap(axFvxImageOrg.GetOcx());
				}
				catch(System.Exception) 
                {
					// The error code is read from the file control because the exception carries
					// none.
					int Err = 0;
					axFvxFileAccess1.GetErrReport(ref Err);
					MessageBox.Show("保存に失敗しました。　ErrCode= " + Err);
				}
			}
		}

		/// <summary>
		/// 2値化閾値textchange時の処理
		/// </summary>
		private void txtBinLevel_TextChanged(object sender, System.EventArgs e)
		{
			// Empty text does nothing, so m_BinLevel keeps its last value until Grab or file load
			// resets the box to 128.
			if( this.txtBinLevel.Text.Length > 0 ) 
            {
				// 貼り付けた数字以外の文字や桁あふれする数字は、使用中の閾値に書き戻す
				int level;
				// Text that fails to parse is replaced with the current level. That replacement
				// raises TextChanged again with valid text, and the image is rebinarized at the
				// unchanged level.
				if( !int.TryParse(this.txtBinLevel.Text, out level) ) 
                {
					txtBinLevel.Text = m_BinLevel.ToString();
					return;
				}
				//比較用に変数へ値をコピー
				m_BinLevel = level;

				// Only the upper bound needs clamping: the KeyPress handler admits digits and
				// backspace alone, so a parsed value cannot be negative. Text over 255, such as
				// "300", is cut to 255 and written back, which raises TextChanged once more with
				// "255".
				if( m_BinLevel > 255 ) 
                {
					// The clamped value is stored before Text is set, so the nested TextChanged
					// call sees "255" and the same level.
					m_BinLevel = 255;
					txtBinLevel.Text = "255";
				}

				// 2値化を行う
				this.axFvxChangeImage1.FixedLevel(this.axFvxImageOrg.GetOcx(), this.axFvxImageOrgBin.GetOcx(), m_BinLevel);
				//2値データの表示
				this.axFvxDisplayEx1.DrawImage(this.axFvxImageOrgBin.GetOcx());
			}
		}

		/// <summary>
		/// 膨張ボタン押下時処理
		/// </summary>
		private void btnExpand_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 膨張処理
			axFvxBinFilter1.Expand(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 近傍収縮ボタン押下時の処理
		/// </summary>
		private void btnContrct_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 近傍収縮処理
			axFvxBinFilter1.Contrct(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}
		
		/// <summary>
		/// 4近傍膨張ボタン押下時の処理
		/// </summary>
		private void btnExpand4_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 4近傍膨張処理
			axFvxBinFilter1.Expand4(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 4近傍収縮ボタン押下時処理
		/// </summary>
		private void btnContrct4_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 4近傍収縮処理
			axFvxBinFilter1.Contrct4(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
            
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 孤立点除去ボタン押下時の処理
		/// </summary>
		private void btnSolodel_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 孤立点除去処理
			axFvxBinFilter1.Solodel(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 反転ボタン押下時の処理
		/// </summary>
		private void btnNot_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 反転処理
			axFvxBinFilter1.Not(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx());

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 方向つき近傍膨張ボタン押下時の処理
		/// </summary>
		private void btnExpandDir_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 方向つき近傍膨張処理
			axFvxBinFilter1.ExpandDir(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx(), (FVXCOMBINFILTERLib.DIRECTION_BIN_TYPE)(this.cmbDirection1.SelectedIndex));

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// 方向つき近傍収縮ボタン押下時の処理
		/// </summary>
		private void btnContrctDir_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// 方向つき近傍収縮処理
			axFvxBinFilter1.ContrctDir(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx(), (FVXCOMBINFILTERLib.DIRECTION_BIN_TYPE)(this.cmbDirection1.SelectedIndex));

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		///  ノイズ除去ボタンクリック時
		/// </summary>
		private void btnBfilter_Click(object sender, System.EventArgs e)
		{
			// 比較用に画像を作成する
			short HPix, VPix;
			// A short is used, so text such as "70000" overflows, fails to parse, and becomes -1
			// like empty text.
			if (!short.TryParse(txtHPix.Text, out HPix)) HPix = -1;
			if (!short.TryParse(txtVPix.Text, out VPix)) VPix = -1;

			// HPix and VPix are -1 when the text is empty or not a short, so the same range check
			// rejects both bad text and out-of-range values, like 0 below the labels' 1～50.
			if ( HPix < 1 || 50 < HPix) 
            {
				// The method returns before any copy, so axFvxImageOrgBin is left as it was.
				MessageBox.Show("水平除去画素数は 1～50 の範囲で入力してください", "パラメータエラー",MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			if( VPix < 1 || 50 < VPix) 
            {
				// The vertical count is checked only after the horizontal one passes, so at most
				// one message appears per click.
				MessageBox.Show("垂直除去画素数は 1～50 の範囲で入力してください", "パラメータエラー", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// Copying first gives axFvxImageDstBin the same contents and form as the source before
			// Bfilter writes into it. The result is copied back into axFvxImageOrgBin afterwards
			// so the next filter starts from it.
			this.axFvxImageOrgBin.CopyTo(this.axFvxImageDstBin.GetOcx());

			// ノイズ除去処理
			axFvxBinFilter1.Bfilter(this.axFvxImageOrgBin.GetOcx(), this.axFvxImageDstBin.GetOcx(),
				HPix, VPix, (FVXCOMBINFILTERLib.BFILTER_TYPE)(this.cmbDirection2.SelectedIndex));

			// 処理結果を表示用バッファにコピーする
			this.axFvxImageDstBin.CopyTo(this.axFvxImageOrgBin.GetOcx());

			// 表示
			this.axFvxDisplayEx1.DrawImage(this.axFvxImageDstBin.GetOcx());
		}

		/// <summary>
		/// Only the digits 0 to 9 and backspace are let through; setting Handled drops any other
		/// key. Pasted text skips this check, which is why TextChanged parses the text again.
		/// </summary>
		private void txtBinLevel_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// 2値化レベルがnumberだったら入力
			if((e.KeyChar < '0' || '9' < e.KeyChar) && (e.KeyChar != '\b')) 
            {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Uses the same digit-and-backspace rule as the threshold box. Pasted text is not filtered
		/// here and is checked by TryParse in btnBfilter_Click instead.
		/// </summary>
		private void txtVPix_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// 垂直除去画素数がnumberだったら入力

			if((e.KeyChar < '0' || '9' < e.KeyChar) && (e.KeyChar != '\b')) 
            {
				e.Handled = true;
			}
		}

		/// <summary>
		/// Same rule as the vertical count box; out-of-range values such as 0 or 99 pass here and
		/// are rejected when the filter button is clicked.
		/// </summary>
		private void txtHPix_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// 水平除去画素数がnumberだったら入力
			if((e.KeyChar < '0' || '9' < e.KeyChar) && (e.KeyChar != '\b')) 
            {
				e.Handled = true;
			}
		}

	}
}
