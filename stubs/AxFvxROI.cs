// ActiveX コントロール AxFvxROI (処理範囲設定ダイアログ) の簡易な代替です。画像の上でドラッグした矩形を返します。
using System;
using System.Drawing;
using System.Windows.Forms;
using AxFVXCOMIMAGELib;

namespace AxFVXCOMROILib
{
    /// <summary>
    /// 処理範囲 (矩形) を設定するダイアログ
    /// </summary>
    public class AxFvxROI : FvxStubs.AxStubControl
    {
        /// <summary>
        /// 保持している矩形 (ドラッグの始点 xs, ys と終点 xe, ye)
        /// </summary>
        private FVDATASLib.FvRectangle m_Rect = new FVDATASLib.FvRectangleClass { xs = -1, ys = -1, xe = -1, ye = -1 };

        /// <summary>
        /// 点指定を使うか (保持するだけ)
        /// </summary>
        public bool UsePoint { get; set; }

        /// <summary>
        /// 矩形を保持していれば 1、なければ 0
        /// </summary>
        public int CheckRectangle
        {
            get { return HasRectangle(m_Rect) ? 1 : 0; }
        }

        /// <summary>
        /// ダイアログの初期矩形を設定する (すべて -1 は矩形なし)
        /// </summary>
        public void SetRectangle(FVDATASLib.FvRectangle rect)
        {
            m_Rect = Copy(rect, new FVDATASLib.FvRectangleClass());
        }

        /// <summary>
        /// 保持している矩形をドラッグ順の角のまま rect に入れる
        /// </summary>
        public void GetRectangle(FVDATASLib.FvRectangle rect)
        {
            Copy(m_Rect, rect);
        }

        /// <summary>
        /// 画像を表示したモーダルダイアログで矩形をドラッグさせる。OK なら SelectOk = 1、キャンセルなら 0
        /// </summary>
        public void MakeROIDialog(object image, ref int SelectOk)
        {
            AxFvxImage img = (AxFvxImage)image;
            FVDATASLib.FvRectangle drag = Copy(m_Rect, new FVDATASLib.FvRectangleClass());
            using (Form dlg = new Form())
            {
                AxFVXCOMDISPLAYEXLib.AxFvxDisplayEx display = new AxFVXCOMDISPLAYEXLib.AxFvxDisplayEx();
                Button btnOk = new Button();
                Button btnCancel = new Button();
                display.Dock = DockStyle.Fill;
                display.CreateDisplay();
                display.DrawImage(img);
                display.PenColor = Color.Lime;
                btnOk.Name = "btnOK";
                btnOk.Text = "OK";
                btnOk.Dock = DockStyle.Bottom;
                btnOk.DialogResult = DialogResult.OK;
                btnCancel.Name = "btnCancel";
                btnCancel.Text = "キャンセル";
                btnCancel.Dock = DockStyle.Bottom;
                btnCancel.DialogResult = DialogResult.Cancel;
                dlg.Text = "処理範囲設定";
                dlg.ClientSize = new Size(Math.Max(img.ImageWidth, 240), img.ImageHeight + btnOk.Height + btnCancel.Height);
                dlg.Controls.Add(display);
                dlg.Controls.Add(btnOk);
                dlg.Controls.Add(btnCancel);
                dlg.AcceptButton = btnOk;
                dlg.CancelButton = btnCancel;
                Action redraw = () =>
                {
                    display.ClearOverlay();
                    if (HasRectangle(drag))
                    {
                        display.DrawData(FVXCOMDISPLAYEXLib.FVXCOMDISPLAYEXLib_GEOMETRY.FVDISP_RECT, drag);
                    }
                };
                redraw();
                display.MouseDown += (s, e) =>
                {
                    drag.xs = drag.xe = e.X;
                    drag.ys = drag.ye = e.Y;
                    redraw();
                };
                display.MouseMove += (s, e) =>
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        drag.xe = e.X;
                        drag.ye = e.Y;
                        redraw();
                    }
                };
                SelectOk = 0;
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    m_Rect = drag;
                    SelectOk = 1;
                }
            }
        }

        /// <summary>
        /// 矩形が設定されているか (すべて -1 でない)
        /// </summary>
        private static bool HasRectangle(FVDATASLib.FvRectangle r)
        {
            return !(r.xs == -1 && r.ys == -1 && r.xe == -1 && r.ye == -1);
        }

        /// <summary>
        /// 矩形の角を dst にコピーする
        /// </summary>
        private static FVDATASLib.FvRectangle Copy(FVDATASLib.FvRectangle src, FVDATASLib.FvRectangle dst)
        {
            dst.xs = src.xs;
            dst.ys = src.ys;
            dst.xe = src.xe;
            dst.ye = src.ye;
            return dst;
        }
    }
}
