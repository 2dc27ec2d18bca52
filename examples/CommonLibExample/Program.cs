/*
 * Command-line demo that branches on the first argument. login shows frmLogin seeded with an
 * optional server address and, once the dialog returns OK, prints the shared LocalData.ServerName.
 * encrypt prints CCryptography ciphertext as hex, and decrypt turns that hex back into text. Exit
 * codes are 0 on success, 1 when the dialog is not confirmed and 2 for an unknown command.
 */
using System;
using System.Windows.Forms;
using CommonLib.Database.SQLServer;
using CommonLib.Forms;
using VR_Cryptography;

namespace CommonLibExample
{
    /// <summary>
    /// CommonLib の使用例
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// login [server]：接続先設定ダイアログ、encrypt TEXT：暗号化、decrypt HEX：復号化
        /// </summary>
        /// <param name="args">コマンドと引数</param>
        /// <returns>終了コード</returns>
        [STAThread]
        private static int Main(string[] args)
        {
            // With no arguments the empty string falls through to the usage branch.
            switch (args.Length > 0 ? args[0] : string.Empty)
            {
                case "login":
                    using (frmLogin form = new frmLogin(args.Length > 1 ? args[1] : string.Empty))
                    {
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return 1;
                        }
                    }
                    // This is read after the using block has disposed the form; the value lives in
                    // the static LocalData, not in the form.
                    Console.WriteLine(LocalData.ServerName);
                    return 0;

                case "encrypt":
                    Console.WriteLine(CCryptography.ToHexString(CCryptography.EncryptString(args[1])));
                    return 0;

                case "decrypt":
                    // Feeding encrypt's output back in here gives the original text, the round
                    // trip the tests check.
                    Console.WriteLine(CCryptography.DecryptBytes(CCryptography.FromHexString(args[1])));
                    return 0;

                default:
                    Console.Error.WriteLine("usage: CommonLibExample login [server] | encrypt TEXT | decrypt HEX");
                    return 2;
            }
        }
    }
}
