// ActiveX コントロール AxFvxFileAccess (画像ファイルの読み書き) の代替です。
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using AxFVXCOMIMAGELib;

namespace AxFVXCOMFILEACCESSLib
{
    /// <summary>
    /// BMP ファイルの読み書き。失敗すると例外を投げ、GetErrReport が 0 以外を返す
    /// </summary>
    public class AxFvxFileAccess : FvxStubs.AxStubControl
    {
        /// <summary>ファイルを開けない</summary>
        private const int ERR_OPEN = 1;
        /// <summary>BMP ではない</summary>
        private const int ERR_FORMAT = 2;
        /// <summary>保存する画像が無い (空または 1/8bit 以外)</summary>
        private const int ERR_IMAGE = 3;
        /// <summary>書き込めない</summary>
        private const int ERR_WRITE = 4;

        /// <summary>
        /// 直前の処理のエラーコード (0: 正常)
        /// </summary>
        private int m_ErrCode;

        /// <summary>
        /// 読み書きするファイルのパス
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// 直前の処理のエラーコードを返す
        /// </summary>
        public void GetErrReport(ref int err)
        {
            err = m_ErrCode;
        }

        /// <summary>
        /// FilePath の BMP を画像に読み込む (1bit は 0/1、それ以外は濃淡値。ビット数はファイルのもの)
        /// </summary>
        public void LoadBitmap(object image)
        {
            AxFvxImage img = (AxFvxImage)image;
            m_ErrCode = ERR_OPEN;
            using (Bitmap bmp = new Bitmap(FilePath))
            {
                m_ErrCode = ERR_FORMAT;
                if (!bmp.RawFormat.Equals(ImageFormat.Bmp))
                {
                    throw new IOException("BMP ファイルではありません: " + FilePath);
                }
                int bpp = Image.GetPixelFormatSize(bmp.PixelFormat);
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                int[] argb = new int[bmp.Width * bmp.Height];
                for (int y = 0; y < bmp.Height; y++)
                {
                    Marshal.Copy(data.Scan0 + y * data.Stride, argb, y * bmp.Width, bmp.Width);
                }
                bmp.UnlockBits(data);
                img.ImageType = FVXCOMIMAGELib.FVXIMAGE_IMAGE_TYPE.FVXIMAGE_BITMAP;
                img.SetFormat(bmp.Width, bmp.Height, bpp);
                for (int i = 0; i < argb.Length; i++)
                {
                    Color c = Color.FromArgb(argb[i]);
                    int grey = (c.R + c.G + c.B) / 3;
                    img.Pixels[i] = (byte)(bpp == 1 ? (grey >= 128 ? 1 : 0) : grey);
                }
            }
            m_ErrCode = 0;
        }

        /// <summary>
        /// 画像を FilePath にグレイパレットの BMP (1bit または 8bit) で書き込む
        /// </summary>
        public void SaveBitmap(object image)
        {
            AxFvxImage img = (AxFvxImage)image;
            int bpp = img.BitPerPixel;
            m_ErrCode = ERR_IMAGE;
            if (img.Pixels.Length == 0 || (bpp != 1 && bpp != 8))
            {
                throw new IOException("保存できる画像がありません");
            }
            m_ErrCode = ERR_WRITE;
            int colors = 1 << bpp;
            int stride = (img.ImageWidth * bpp + 31) / 32 * 4;
            int offset = 14 + 40 + colors * 4;
            using (BinaryWriter w = new BinaryWriter(File.Create(FilePath)))
            {
                // ファイルヘッダ
                w.Write((byte)'B');
                w.Write((byte)'M');
                w.Write(offset + stride * img.ImageHeight);
                w.Write(0);
                w.Write(offset);
                // 情報ヘッダ (下から上への行順、無圧縮)
                w.Write(40);
                w.Write(img.ImageWidth);
                w.Write(img.ImageHeight);
                w.Write((short)1);
                w.Write((short)bpp);
                w.Write(0);
                w.Write(stride * img.ImageHeight);
                w.Write(2835);
                w.Write(2835);
                w.Write(colors);
                w.Write(0);
                for (int i = 0; i < colors; i++)
                {
                    byte g = (byte)(i * 255 / (colors - 1));
                    w.Write(new byte[] { g, g, g, 0 });
                }
                for (int y = img.ImageHeight - 1; y >= 0; y--)
                {
                    byte[] row = new byte[stride];
                    for (int x = 0; x < img.ImageWidth; x++)
                    {
                        byte v = img.Pixels[y * img.ImageWidth + x];
                        if (bpp == 8)
                        {
                            row[x] = v;
                        }
                        else if (v != 0)
                        {
                            row[x / 8] |= (byte)(0x80 >> (x % 8));
                        }
                    }
                    w.Write(row);
                }
            }
            m_ErrCode = 0;
        }
    }
}
