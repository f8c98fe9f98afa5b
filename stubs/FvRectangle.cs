// ActiveX ライブラリの矩形データ (FvRectangle) の代替です。
namespace FVDATASLib
{
    /// <summary>
    /// 矩形 (始点 xs, ys と終点 xe, ye)
    /// </summary>
    public interface FvRectangle
    {
        /// <summary>始点 X</summary>
        double xs { get; set; }
        /// <summary>始点 Y</summary>
        double ys { get; set; }
        /// <summary>終点 X</summary>
        double xe { get; set; }
        /// <summary>終点 Y</summary>
        double ye { get; set; }
    }

    /// <summary>
    /// FvRectangle の実装
    /// </summary>
    public class FvRectangleClass : FvRectangle
    {
        /// <summary>始点 X</summary>
        public double xs { get; set; }
        /// <summary>始点 Y</summary>
        public double ys { get; set; }
        /// <summary>終点 X</summary>
        public double xe { get; set; }
        /// <summary>終点 Y</summary>
        public double ye { get; set; }
    }
}
