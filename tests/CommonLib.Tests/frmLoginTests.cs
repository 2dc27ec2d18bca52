/*
 * UI tests for frmLogin's connection check. ClickLogin shows the dialog and presses btnLogin while
 * a 200 ms WinForms timer closes every other open Form. One test starts SqlServerStandIn.exe on a
 * free loopback port and expects DialogResult.OK with the address copied into
 * LocalData.ServerName. The others use a port with no listener, or an empty address, and expect
 * the dialog not to return OK.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CommonLib.Database.SQLServer;
using CommonLib.Forms;
using Xunit;

namespace CommonLib.Tests
{
    public class frmLoginTests
    {
        /// <summary>
        /// 空いているループバックのポート
        /// </summary>
        private static int FreePort()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped at once so the port is
            // left without a listener.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// ダイアログを表示して接続確認を押す。表示されたメッセージボックスはタイマーで閉じる。
        /// </summary>
        private static frmLogin ClickLogin(string serverName)
        {
            frmLogin form = new frmLogin(serverName);
            form.Show();
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList copies the list first, because closing a form removes it from
                    // Application.OpenForms during the enumeration.
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(open => open != form).ToList())
                    {
                        open.Close();
                    }
                };
                timer.Start();
                ((Button)form.Controls.Find("btnLogin", true)[0]).PerformClick();
            }
            return form;
        }

        [Fact]
        public void ReachableServerClosesWithOkAndKeepsTheAddress()
        {
            int port = FreePort();
            using (Process standIn = Process.Start(new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SqlServerStandIn.exe"), port.ToString())
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            }))
            {
                try
                {
                    standIn.StandardOutput.ReadLine();
                    // "host,port" is the SQL Server address form for a non-default port.
                    string serverName = "127.0.0.1," + port;

                    using (frmLogin form = ClickLogin(serverName))
                    {
                        Assert.Equal(DialogResult.OK, form.DialogResult);
                        Assert.Equal(serverName, LocalData.ServerName);
                    }
                }
                finally
                {
                    standIn.Kill();
                }
            }
        }

        [Fact]
        public void UnreachableServerKeepsTheDialogOpen()
        {
            using (frmLogin form = ClickLogin("127.0.0.1," + FreePort()))
            {
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                // The server field stays enabled after the failure, so the address can still be
                // edited.
                Assert.True(form.Controls.Find("txtServerName", true)[0].Enabled);
            }
        }

        [Fact]
        public void EmptyAddressIsNotAccepted()
        {
            using (frmLogin form = ClickLogin(string.Empty))
            {
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
            }
        }
    }
}
