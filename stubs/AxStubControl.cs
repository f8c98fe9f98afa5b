// ActiveX コントロールの代替に共通の土台です (Mono には COM が無いため AxHost ではなく Control から派生します)。
using System.ComponentModel;
using System.Windows.Forms;

namespace FvxStubs
{
    /// <summary>
    /// フォームに配置される ActiveX コントロールの代替の基底クラス
    /// </summary>
    public class AxStubControl : Control, ISupportInitialize
    {
        /// <summary>
        /// 保存された状態 (リソースから設定される。null を許す)
        /// </summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// 初期化開始
        /// </summary>
        public void BeginInit()
        {
        }

        /// <summary>
        /// 初期化終了
        /// </summary>
        public void EndInit()
        {
        }
    }
}
