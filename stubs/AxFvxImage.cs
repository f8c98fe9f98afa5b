// ActiveX コントロール AxFvxImage (画像オブジェクト) の代替です。
using System;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BinFilter.Tests")]

namespace FVXCOMIMAGELib
{
    /// <summary>
    /// 画像の種類
    /// </summary>
    public enum FVXIMAGE_IMAGE_TYPE
    {
        /// <summary>ビットマップ画像</summary>
        FVXIMAGE_BITMAP = 0
    }
}

namespace AxFVXCOMIMAGELib
{
    /// <summary>
    /// 1 枚の画像 (1 画素 1 バイト: 1bit 画像は 0/1、8bit 画像は濃淡値)
    /// </summary>
    public class AxFvxImage : FvxStubs.AxStubControl
    {
        private int m_Width;
        private int m_Height;
        private int m_BitPerPixel = 8;

        /// <summary>
        /// 画素データ (左上から行順)
        /// </summary>
        internal byte[] Pixels = new byte[0];

        /// <summary>
        /// 画像の種類
        /// </summary>
        public FVXCOMIMAGELib.FVXIMAGE_IMAGE_TYPE ImageType { get; set; }

        /// <summary>
        /// 幅 (設定すると画素データを作り直す)
        /// </summary>
        public int ImageWidth
        {
            get { return m_Width; }
            set { m_Width = value; Reshape(); }
        }

        /// <summary>
        /// 高さ (設定すると画素データを作り直す)
        /// </summary>
        public int ImageHeight
        {
            get { return m_Height; }
            set { m_Height = value; Reshape(); }
        }

        /// <summary>
        /// 1 画素のビット数 (設定すると画素データを作り直す)
        /// </summary>
        public int BitPerPixel
        {
            get { return m_BitPerPixel; }
            set { m_BitPerPixel = value; Reshape(); }
        }

        /// <summary>
        /// 他のコントロールに渡す画像 (このコントロール自身)
        /// </summary>
        public object GetOcx()
        {
            return this;
        }

        /// <summary>
        /// 種類・サイズ・ビット数・画素を dst にコピーする
        /// </summary>
        public void CopyTo(object dst)
        {
            AxFvxImage img = (AxFvxImage)dst;
            img.ImageType = ImageType;
            img.m_Width = m_Width;
            img.m_Height = m_Height;
            img.m_BitPerPixel = m_BitPerPixel;
            img.Pixels = (byte[])Pixels.Clone();
        }

        /// <summary>
        /// サイズとビット数を設定し、画素を 0 で作り直す
        /// </summary>
        internal void SetFormat(int width, int height, int bitPerPixel)
        {
            m_Width = width;
            m_Height = height;
            m_BitPerPixel = bitPerPixel;
            Reshape();
        }

        /// <summary>
        /// 画素データを現在のサイズで 0 から作り直す
        /// </summary>
        private void Reshape()
        {
            Pixels = new byte[Math.Max(0, m_Width) * Math.Max(0, m_Height)];
        }
    }
}
