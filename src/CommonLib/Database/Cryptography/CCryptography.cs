/*
 * Turns strings into DES-encrypted byte arrays and back, with hex helpers for carrying those bytes
 * as text. EncryptString and DecryptBytes both call InitDes, so they share the key, ECB mode and
 * zero padding taken from the DesKey setting. A value only decrypts under the same setting that
 * encrypted it. DecryptBytes reports failure by returning a message string instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Configuration;

namespace VR_Cryptography
{
    /// <summary>
    /// パスワード、共通情報の読み書き用に暗号化を制御する
    /// </summary>
    public class CCryptography
    {
        /// <summary>
        /// リソース暗号化キー（設定 DesKey の英数字8文字、未設定なら既定値）
        /// </summary>
        private static readonly string DES_KEY = ConfigurationManager.AppSettings["DesKey"] ?? "CHANGEME";

        /// <summary>
        /// 暗号化
        /// </summary>
        /// <param name="stringIn">文字列</param>
        /// <returns></returns>
        public static byte[] EncryptString(string stringIn)
        {
            byte[] arrayOut = new byte[] { };

            byte[] stream = Encoding.UTF8.GetBytes(stringIn);
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //キーと初期ベクトルを設定
            //キーは設定 DesKey（既定は固定文字列）から生成し、初期ベクトルはキーと同じにする
            InitDes(ref des);

            using (MemoryStream ms = new MemoryStream())
            {
                // Zero padding fills the last block, so "abc" (3 bytes) is written as one 8-byte
                // block.
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cs.Write(stream, 0, stream.Length);
                    //最後は、きちんと書き込みを完了させるためにこれは必須！
                    cs.FlushFinalBlock();
                }
                //暗号化されたデータ
                arrayOut = ms.ToArray();
            }
            return arrayOut;
        }

        /// <summary>
        /// 復号化
        /// </summary>
        /// <param name="bytesIn">復号化対象データ</param>
        /// <returns></returns>
        public static string DecryptBytes(byte[] bytesIn)
        {
            string stringOut = string.Empty;

            //無効な暗号化データの場合
            if (bytesIn == null || bytesIn.Length == 0 || bytesIn.Length % DES_KEY.Length != 0)
            {
                // Null input, empty input, or a length not divisible by the key string's length (8
                // for an 8-character key) returns an empty string before any decryption, e.g. 12
                // bytes gives "".
                return string.Empty;
            }

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();

            //キーと初期ベクトルを設定
            //キーは設定 DesKey（既定は固定文字列）から生成し、初期ベクトルはキーと同じにする
            InitDes(ref des);

            try
            {
                //メモリストリームに入力用バイト配列を渡す
                using (MemoryStream ms = new MemoryStream(bytesIn))
                {
                    using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        // Zero padding leaves NUL bytes after the text, e.g. "abc" decrypts to
                        // "abc" plus five NULs, so every NUL is removed; a NUL that was part of
                        // the original string is removed too.
                        stringOut = new StreamReader(cs, Encoding.UTF8).ReadToEnd().Replace("\0", "");
                    }
                }
            }
            catch (Exception e)
            {
                // The error text is returned in place of the plaintext, so callers get a string
                // either way.
                return string.Format("パスワードの複合化に失敗しました。パスワードを再設定してください。\n({0})", e.Message);
            }

            return stringOut;
        }

        /// <summary>
        /// 暗号化/復号化共通設定
        /// </summary>
        /// <param name="des"></param>
        private static void InitDes(ref DESCryptoServiceProvider des)
        {
            // DES needs an 8-byte key, so a DesKey whose UTF-8 form is not exactly 8 bytes makes
            // the Key assignment throw, outside both callers' try blocks.
            byte[] pass = System.Text.Encoding.UTF8.GetBytes(DES_KEY);

            //キーと初期ベクトルを設定
            //キーは設定 DesKey（既定は固定文字列）から生成し、初期ベクトルはキーと同じにする
            des.Key = pass;
            des.IV = pass;

            des.Mode = CipherMode.ECB;//- DESで行う暗号化の形式

            des.Padding = PaddingMode.Zeros;
        }

        /// <summary>
        /// バイト配列から16進文字列に変換する
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string ToHexString(byte[] bytes) 
        {
            // bytes: byte列
            StringBuilder sb = new StringBuilder();
            foreach (byte b in bytes)
            {
                sb.AppendFormat("{0:X2}", b);

            }
            return sb.ToString(); // => "0102FF"
        }

        /// <summary>
        /// 16進文字列からbyte配列に変換する
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static byte[] FromHexString(string str) 
        {
         // An odd-length string drops its last character, e.g. "0102F" gives {0x01,0x02}; a
         // non-hex pair makes Convert.ToByte throw.
         int num = str.Length / 2;
         byte[] bytes = new byte[num];
            int j = 0;
         for (int i = 0; i < num; i++) 
         {
          bytes [i] = Convert.ToByte(str.Substring(j, 2), 16);
             j = j + 2;            
         }
         return bytes;

        }

    }
}
