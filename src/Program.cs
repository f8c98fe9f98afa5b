using System;
using System.Windows.Forms;

namespace BinFilter
{
    /// <summary>
    /// アプリケーションの開始
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.Run(new frmMain());
        }
    }
}
