// ActiveX コントロール AxFvxChangeImage (画像変換・2値化) の代替です。
using AxFVXCOMIMAGELib;

namespace AxFVXCOMCHANGEIMAGELib
{
    /// <summary>
    /// 画像変換コントロール
    /// </summary>
    public class AxFvxChangeImage : FvxStubs.AxStubControl
    {
        /// <summary>
        /// 固定閾値の2値化: 濃淡値が level 以上なら 1、それ以外は 0 の 1bit 画像を dst に作る
        /// </summary>
        public void FixedLevel(object src, object dst, int level)
        {
            AxFvxImage s = (AxFvxImage)src;
            AxFvxImage d = (AxFvxImage)dst;
            d.ImageType = s.ImageType;
            d.SetFormat(s.ImageWidth, s.ImageHeight, 1);
            for (int i = 0; i < s.Pixels.Length; i++)
            {
                d.Pixels[i] = (byte)(s.Pixels[i] >= level ? 1 : 0);
            }
        }
    }
}
