// ライセンスサーバの代替です。ここではライセンスサーバを利用できないため、どのキーも常に拒否します。
namespace FvxStubs
{
    /// <summary>
    /// ライセンスキーの確認 (代替: 常に拒否)
    /// </summary>
    public static class LicenseServer
    {
        /// <summary>
        /// キーを確認する。常に false を返す
        /// </summary>
        public static bool Check(string key)
        {
            return false;
        }
    }
}
