// ActiveX コントロール AxFvxDisplayEx (画像表示) の簡易な代替です。画像を等倍で左上から描き、矩形を重ねて描きます。
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxFVXCOMIMAGELib;

namespace FVXCOMDISPLAYEXLib
{
    /// <summary>
    /// 重ね描きする図形の種類
    /// </summary>
    public enum FVXCOMDISPLAYEXLib_GEOMETRY
    {
        /// <summary>矩形</summary>
        FVDISP_RECT = 0
    }
}

namespace AxFVXCOMDISPLAYEXLib
{
    /// <summary>
    /// 画像表示コントロール
    /// </summary>
    public class AxFvxDisplayEx : FvxStubs.AxStubControl
    {
        /// <summary>
        /// 表示中の画像
        /// </summary>
        private Bitmap m_Bitmap;

        /// <summary>
        /// 重ね描きする矩形と色
        /// </summary>
        internal List<KeyValuePair<Rectangle, Color>> Overlay = new List<KeyValuePair<Rectangle, Color>>();

        /// <summary>
        /// 重ね描きの色
        /// </summary>
        public Color PenColor { get; set; }

        /// <summary>
        /// 表示を準備する
        /// </summary>
        public void CreateDisplay()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        /// <summary>
        /// 画像を表示する (8bit はグレイ、1bit は白黒)
        /// </summary>
        public void DrawImage(object image)
        {
            AxFvxImage img = (AxFvxImage)image;
            int[] argb = new int[img.Pixels.Length];
            for (int i = 0; i < argb.Length; i++)
            {
                int v = img.BitPerPixel == 1 ? img.Pixels[i] * 255 : img.Pixels[i];
                argb[i] = Color.FromArgb(v, v, v).ToArgb();
            }
            Bitmap bmp = null;
            if (argb.Length > 0)
            {
                bmp = new Bitmap(img.ImageWidth, img.ImageHeight, PixelFormat.Format32bppArgb);
                BitmapData data = bmp.LockBits(new Rectangle(Point.Empty, bmp.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < bmp.Height; y++)
                {
                    Marshal.Copy(argb, y * bmp.Width, data.Scan0 + y * data.Stride, bmp.Width);
                }
                bmp.UnlockBits(data);
            }
            if (m_Bitmap != null)
            {
                m_Bitmap.Dispose();
            }
            m_Bitmap = bmp;
            Invalidate();
        }

        /// <summary>
        /// 図形を PenColor で重ね描きする
        /// </summary>
        public void DrawData(FVXCOMDISPLAYEXLib.FVXCOMDISPLAYEXLib_GEOMETRY type, FVDATASLib.FvRectangle rect)
        {
            Rectangle r = Rectangle.FromLTRB((int)Math.Min(rect.xs, rect.xe), (int)Math.Min(rect.ys, rect.ye),
                (int)Math.Max(rect.xs, rect.xe), (int)Math.Max(rect.ys, rect.ye));
            Overlay.Add(new KeyValuePair<Rectangle, Color>(r, PenColor));
            Invalidate();
        }

        /// <summary>
        /// 重ね描きを消す
        /// </summary>
        public void ClearOverlay()
        {
            Overlay.Clear();
            Invalidate();
        }

        /// <summary>
        /// 画像と重ね描きを描く
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Bitmap != null)
            {
                e.Graphics.DrawImageUnscaled(m_Bitmap, 0, 0);
            }
            foreach (KeyValuePair<Rectangle, Color> item in Overlay)
            {
                using (Pen pen = new Pen(item.Value))
                {
                    e.Graphics.DrawRectangle(pen, item.Key);
                }
            }
        }
    }
}
