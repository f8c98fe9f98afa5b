// ActiveX コントロール AxFvxVideo (カメラ) の簡易な代替です。実機の代わりに、取り込むたびに変わる合成のグレイ画像を返します。
using System.IO;
using AxFVXCOMIMAGELib;

namespace AxFVXCOMVIDEOLib
{
    /// <summary>
    /// ビデオ (カメラ) 制御コントロール
    /// </summary>
    public class AxFvxVideo : FvxStubs.AxStubControl
    {
        /// <summary>設定ファイルが無い</summary>
        private const int ERR_CONF_FILE = 1;
        /// <summary>デバイスがオープンされていない</summary>
        private const int ERR_NOT_OPEN = 2;

        /// <summary>
        /// 直前の処理のエラーコード (0: 正常)
        /// </summary>
        private int m_ErrCode;

        /// <summary>
        /// デバイスがオープンされているか
        /// </summary>
        private bool m_Opened;

        /// <summary>
        /// 取り込んだ枚数
        /// </summary>
        private int m_Frame;

        /// <summary>
        /// ビデオ設定ファイルのパス
        /// </summary>
        public string VideoConfFile { get; set; }

        /// <summary>
        /// デバイスをオープンする (設定ファイルが無ければ例外)
        /// </summary>
        public void OpenDevice()
        {
            // The error code is set before the check, so a failed open leaves ERR_CONF_FILE for
            // GetErrReport.
            m_ErrCode = ERR_CONF_FILE;
            if (!File.Exists(VideoConfFile))
            {
                throw new IOException("ビデオ設定ファイルがありません: " + VideoConfFile);
            }
            m_Opened = true;
            m_ErrCode = 0;
        }

        /// <summary>
        /// デバイスをクローズする
        /// </summary>
        public void CloseDevice()
        {
            m_Opened = false;
        }

        /// <summary>
        /// 画像をカメラの画像サイズ (512*480 8bit) にする
        /// </summary>
        public void ChangeImageSize(object image)
        {
            AxFvxImage img = (AxFvxImage)image;
            img.ImageType = FVXCOMIMAGELib.FVXIMAGE_IMAGE_TYPE.FVXIMAGE_BITMAP;
            img.SetFormat(512, 480, 8);
        }

        /// <summary>
        /// 1 枚取り込む (取り込むたびに斜めの濃淡が流れる合成画像)
        /// </summary>
        public void GrabSync(object image)
        {
            // The code stays ERR_NOT_OPEN when the grab throws and is cleared only after a full
            // frame is written.
            m_ErrCode = ERR_NOT_OPEN;
            if (!m_Opened)
            {
                throw new IOException("ビデオデバイスがオープンされていません");
            }
            AxFvxImage img = (AxFvxImage)image;
            ChangeImageSize(img);
            m_Frame++;
            for (int y = 0; y < img.ImageHeight; y++)
            {
                for (int x = 0; x < img.ImageWidth; x++)
                {
                    img.Pixels[y * img.ImageWidth + x] = (byte)((x + y + m_Frame * 32) & 0xFF);
                }
            }
            m_ErrCode = 0;
        }

        /// <summary>
        /// 直前の処理のエラーコードを返す
        /// </summary>
        public void GetErrReport(ref int err)
        {
            err = m_ErrCode;
        }
    }
}
