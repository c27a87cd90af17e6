/*
 * Shared helpers for the tests. They create temp site directories, read and write files in GB2312
 * by default, start 替身服务器 and aim the default proxy at it, run a loopback HTTP server with a fixed
 * reply, and close and record every window opened while an action runs. Test parallelization is
 * disabled for the whole assembly because these helpers change process-wide state. That state
 * includes WebRequest.DefaultWebProxy, Application.OpenForms and, in other tests, environment
 * variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 测试共用的辅助方法。
    /// </summary>
    static class 测试辅助
    {
        /// <summary>
        /// Set after the first 启动替身服务器 call, so the server on port 8731 starts at most once per
        /// process. Later calls only reassign the proxy.
        /// </summary>
        static bool 替身服务器已启动;

        /// <summary>
        /// 新建一个空的临时目录。
        /// </summary>
        public static string 新建目录()
        {
            // The GUID in "N" form (32 hex digits, no hyphens) gives each call its own directory,
            // so tests never see each other's files.
            var 目录 = Path.Combine(Path.GetTempPath(), "站点" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(目录);
            return 目录;
        }

        /// <summary>
        /// 以指定编码（默认 GB2312）在目录中写入文件，返回其路径。
        /// </summary>
        public static string 写入(string 目录, string 文件名, string 内容, string 编码 = "GB2312")
        {
            var 路径 = Path.Combine(目录, 文件名);
            // WriteAllText replaces any existing file. An encoding name that GetEncoding does not
            // know throws before anything is written.
            File.WriteAllText(路径, 内容, Encoding.GetEncoding(编码));
            return 路径;
        }

        /// <summary>
        /// 以 GB2312 读出文件。
        /// </summary>
        public static string 读出(string 路径)
        {
            // Counterpart of 写入 with its default encoding. A file written in another encoding,
            // such as the UTF-8 page in 链接测试, must be read with File.ReadAllText and that encoding
            // instead.
            return File.ReadAllText(路径, Encoding.GetEncoding("GB2312"));
        }

        /// <summary>
        /// 启动替身服务器（端口 8731，授权服务地址的设置指向它），并把默认网络代理指向它。
        /// </summary>
        public static void 启动替身服务器()
        {
            if (!替身服务器已启动)
                替身服务.替身服务器.启动(8731);
            替身服务器已启动 = true;
            // The proxy is reassigned on every call, even when the server is already running, so a
            // test that pointed it elsewhere can restore it. The true argument bypasses the proxy
            // for local addresses, so the loopback fixed-reply servers are reached directly.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:8731", true);
        }

        /// <summary>
        /// 在本机回环地址上启动一个网页服务器，对每个请求都以同样的内容类型和内容应答，返回其端口。
        /// </summary>
        public static int 启动固定应答服务器(string 内容类型, byte[] 内容)
        {
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint after Start.
            var 监听器 = new TcpListener(IPAddress.Loopback, 0);
            监听器.Start();
            new Thread(() =>
            {
                // Handles one connection at a time on a background thread, so the loop does not
                // keep the process alive.
                while (true)
                    using (var 客户端 = 监听器.AcceptTcpClient())
                    {
                        var 流 = 客户端.GetStream();
                        var 读取器 = new StreamReader(流);
                        // Reads lines until the blank line (or end of stream) that ends the
                        // request headers. Any body is ignored, and the reply is the same whatever
                        // the method or path.
                        while (!string.IsNullOrEmpty(读取器.ReadLine())) { }
                        // Content-Length is the byte length of 内容, so a 7-byte body gives
                        // Content-Length: 7. Connection: close, together with disposing the
                        // client, tells the caller where the response ends.
                        var 头 = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: " + 内容类型 + "\r\nContent-Length: " + 内容.Length + "\r\nConnection: close\r\n\r\n");
                        流.Write(头, 0, 头.Length);
                        流.Write(内容, 0, 内容.Length);
                    }
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)监听器.LocalEndpoint).Port;
        }

        /// <summary>
        /// 执行操作；其间弹出的每个窗口都像用户那样关掉，返回这些窗口的标题与显示的文字。
        /// </summary>
        public static List<string> 关闭弹出的窗口(Action 操作)
        {
            var 记录 = new List<string>();
            // A WinForms Timer raises Tick on the UI thread's message loop, so it fires every 200
            // ms only while 操作 is pumping messages, for example inside a modal dialog.
            var 定时器 = new System.Windows.Forms.Timer { Interval = 200 };
            定时器.Tick += (s, e) =>
            {
                // The forms are copied to a list first, because Close removes a form from
                // Application.OpenForms while it is being enumerated.
                foreach (Form 窗口 in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Reads every non-public instance string field declared on the form's own type
                    // by reflection. This is how the window's message text reaches the record.
                    // Private fields of base classes are not returned.
                    var 文字 = 窗口.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Select(f => f.GetValue(窗口) as string).Where(f => f != null);
                    // Each record is the title followed by the field values, all joined by '|'.
                    // Callers take element 0 after splitting for the title, or search the whole
                    // string for message text.
                    记录.Add(窗口.Text + "|" + string.Join("|", 文字));
                    窗口.Close();
                }
            };
            定时器.Start();
            try
            {
                操作();
            }
            finally
            {
                // Disposing in finally stops polling even if 操作 throws, so no later test has its
                // windows closed.
                定时器.Dispose();
            }
            return 记录;
        }
    }
}
