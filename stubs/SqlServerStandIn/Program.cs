// スタンドイン：SQL Server の代わり(本物の SQL Server ではない)。
// SQL Server を動かせない環境で、frmLogin の接続確認の相手になる。
// 127.0.0.1 で待ち受け、TDS の PRELOGIN(暗号化なし) と LOGIN7 に応答して接続を受け付け、
// クライアントが閉じるまで接続を保つ。SQL は実行しない。
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// SQL Server のスタンドイン
    /// </summary>
    internal static class Program
    {
        #region "定数定義"
        /// <summary>
        /// TDSパケット種別：応答
        /// </summary>
        private const byte TDS_REPLY = 0x04;

        /// <summary>
        /// TDSパケット種別：LOGIN7
        /// </summary>
        private const byte TDS_LOGIN7 = 0x10;

        /// <summary>
        /// TDSパケット種別：PRELOGIN
        /// </summary>
        private const byte TDS_PRELOGIN = 0x12;

        /// <summary>
        /// TDSパケット状態：メッセージの終わり
        /// </summary>
        private const byte TDS_EOM = 0x01;

        /// <summary>
        /// LOGINACK で名乗るプログラム名
        /// </summary>
        private const string PROGRAM_NAME = "SqlServerStandIn";
        #endregion "定数定義"


        #region "クラスメソッド"
        /// <summary>
        /// 引数のポート(既定 1433)で待ち受け、クライアントごとにスレッドで応答する
        /// </summary>
        /// <param name="args">[0] ポート番号</param>
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SqlServerStandIn: 127.0.0.1,{0}", port);

            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// 1クライアントに応答する(クライアントが閉じるまで)
        /// </summary>
        /// <param name="client">クライアント</param>
        private static void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                try
                {
                    int type;
                    // Messages other than PRELOGIN and LOGIN7, such as SQL batches, are read and
                    // discarded with no reply, unlike SQL Server, which runs them and answers.
                    while ((type = ReadMessage(stream)) >= 0)
                    {
                        if (type == TDS_PRELOGIN)
                        {
                            // The client's PRELOGIN options are ignored and encryption is always
                            // refused, whereas SQL Server negotiates from what the client sends.
                            SendReply(stream, PreloginReply());
                        }
                        else if (type == TDS_LOGIN7)
                        {
                            // Any credentials in LOGIN7 are accepted without checking, unlike SQL
                            // Server, which answers a failed login with an error instead of
                            // LOGINACK.
                            SendReply(stream, LoginReply());
                        }
                    }
                }
                catch (IOException)
                {
                    // クライアントが接続を切った
                }
            }
        }

        /// <summary>
        /// 1メッセージ(EOM までのパケット)を読み捨て、その種別を返す
        /// </summary>
        /// <param name="stream">接続</param>
        /// <returns>パケット種別。接続が閉じられた場合は -1</returns>
        private static int ReadMessage(NetworkStream stream)
        {
            byte[] packet = new byte[0x10000];
            do
            {
                if (!ReadFully(stream, packet, 0, 8))
                {
                    return -1;
                }
                if (!ReadFully(stream, packet, 8, ((packet[2] << 8) | packet[3]) - 8))
                {
                    return -1;
                }
            }
            while ((packet[1] & TDS_EOM) == 0);
            return packet[0];
        }

        /// <summary>
        /// 指定の長さを読み切る
        /// </summary>
        /// <returns>接続が閉じられた場合 false</returns>
        private static bool ReadFully(NetworkStream stream, byte[] buffer, int offset, int count)
        {
            for (int n; count > 0; offset += n, count -= n)
            {
                if ((n = stream.Read(buffer, offset, count)) == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// PRELOGIN 応答：VERSION と ENCRYPTION(0x02 = 暗号化非対応)
        /// </summary>
        private static byte[] PreloginReply()
        {
            return new byte[]
            {
                0x00, 0, 11, 0, 6,   // VERSION：オフセット 11、長さ 6
                0x01, 0, 17, 0, 1,   // ENCRYPTION：オフセット 17、長さ 1
                0xFF,                // 終端
                16, 0, 0, 0, 0, 0,   // バージョン 16.0.0.0
                0x02                 // 暗号化非対応
            };
        }

        /// <summary>
        /// LOGIN7 応答：LOGINACK と DONE トークン
        /// </summary>
        private static byte[] LoginReply()
        {
            byte[] name = Encoding.Unicode.GetBytes(PROGRAM_NAME);
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(ms))
            {
                writer.Write((byte)0xAD);                       // LOGINACK
                writer.Write((ushort)(1 + 4 + 1 + name.Length + 4));
                writer.Write((byte)1);                          // インターフェース
                writer.Write(new byte[] { 0x74, 0, 0, 0x04 });  // TDSバージョン
                writer.Write((byte)PROGRAM_NAME.Length);
                writer.Write(name);
                writer.Write(new byte[] { 16, 0, 0, 0 });       // プログラムバージョン
                writer.Write((byte)0xFD);                       // DONE
                writer.Write((ushort)0);                        // 状態
                writer.Write((ushort)0);                        // curcmd
                writer.Write(0L);                               // 行数
                writer.Flush();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 応答パケット(8バイトのヘッダ + 内容)を送る
        /// </summary>
        /// <param name="stream">接続</param>
        /// <param name="payload">内容</param>
        private static void SendReply(NetworkStream stream, byte[] payload)
        {
            int length = 8 + payload.Length;
            byte[] packet = new byte[length];
            packet[0] = TDS_REPLY;
            packet[1] = TDS_EOM;
            packet[2] = (byte)(length >> 8);
            packet[3] = (byte)length;
            packet[6] = 1;                                      // パケットID
            payload.CopyTo(packet, 8);
            stream.Write(packet, 0, length);
        }
        #endregion "クラスメソッド"
    }
}
