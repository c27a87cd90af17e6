// 替身：这些机器上没有的三个外部服务器的替代品，只监听本机回环地址的一个端口，按请求的主机名应答：
//   tinypic.com        —— 图片空间：首页的上传表单、上传、图片页与图片地址；
//   iplocation.example —— IP地址查询服务器：/location/?ip=A 在内置的地址段表中查出 A 的所在地；
//   其他主机           —— 授权验证服务（SOAP 1.1 的 InspectionAuthorizationStatus），无论收到什么，一律拒绝授权。
// 程序里写明的外部主机地址经代理设置（http_proxy 或默认网络代理）指向本服务器。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace 替身服务
{
    /// <summary>
    /// 替身服务器。
    /// </summary>
    public static class 替身服务器
    {
        static readonly Encoding 单字节编码 = Encoding.GetEncoding(28591);
        static readonly ConcurrentDictionary<string, bool> 已发放的upk = new ConcurrentDictionary<string, bool>();
        static readonly ConcurrentDictionary<string, byte[]> 已保存的图片 = new ConcurrentDictionary<string, byte[]>();

        /// <summary>
        /// IP地址段表：起始地址、结束地址、所在地。
        /// </summary>
        static readonly string[][] 地址段表 =
        {
            new[] { "1.0.1.0", "1.0.3.255", "中国 福建" },
            new[] { "1.0.8.0", "1.0.15.255", "中国 广东" },
            new[] { "8.8.8.0", "8.8.8.255", "美国" },
            new[] { "114.114.114.0", "114.114.114.255", "中国 江苏" },
            new[] { "127.0.0.0", "127.0.0.255", "中国 本机测试段" },
            new[] { "127.0.1.0", "127.255.255.255", "美国 本机测试段" },
        };

        /// <summary>
        /// 启动服务器：参数为端口号，默认 8731。
        /// </summary>
        static void Main(string[] args)
        {
            int 端口 = args.Length > 0 ? int.Parse(args[0]) : 8731;
            启动(端口);
            Console.WriteLine("替身服务器已在 127.0.0.1:{0} 上监听。", 端口);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// 在本机回环地址的指定端口上开始监听，并在后台线程中应答请求。
        /// </summary>
        /// <param name="端口">端口号。</param>
        public static void 启动(int 端口)
        {
            var 监听器 = new TcpListener(IPAddress.Loopback, 端口);
            监听器.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var 客户端 = 监听器.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => 处理连接(客户端));
                }
            }) { IsBackground = true }.Start();
        }

        static void 处理连接(TcpClient 客户端)
        {
            using (客户端)
            {
                var 流 = 客户端.GetStream();
                var 请求行 = 读取行(流).Split(' ');
                var 头 = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (var 行 = 读取行(流); 行.Length > 0; 行 = 读取行(流))
                    头[行.Substring(0, 行.IndexOf(':')).Trim()] = 行.Substring(行.IndexOf(':') + 1).Trim();
                string 值;
                if (头.TryGetValue("Expect", out 值) && 值.ToLower() == "100-continue")
                    写入(流, "HTTP/1.1 100 Continue\r\n\r\n");
                // Only a Content-Length header gives a body here. A chunked request body, which an
                // HTTP/1.1 server must accept, is read as empty.
                var 请求体 = 头.TryGetValue("Content-Length", out 值) ? 读取(流, int.Parse(值)) : new byte[0];
                var 地址 = 请求行[1].StartsWith("http") ? new Uri(请求行[1]) : new Uri("http://" + 头["Host"] + 请求行[1]);

                string 状态 = "200 OK", 类型 = "text/html; charset=utf-8";
                byte[] 内容;
                try
                {
                    内容 = 应答(请求行[0], 地址, 头, 请求体, ref 类型);
                }
                catch (Exception ex)
                {
                    状态 = ex is UnauthorizedAccessException ? "403 Forbidden" : "404 Not Found";
                    内容 = Encoding.UTF8.GetBytes(ex.Message);
                }
                // Each connection serves one request and is then closed, whereas HTTP/1.1 keeps
                // connections open by default. The Connection: close header tells the client not
                // to reuse the connection.
                写入(流, "HTTP/1.1 {0}\r\nContent-Type: {1}\r\nContent-Length: {2}\r\nConnection: close\r\n\r\n", 状态, 类型, 内容.Length);
                流.Write(内容, 0, 内容.Length);
            }
        }

        static byte[] 应答(string 方法, Uri 地址, Dictionary<string, string> 头, byte[] 请求体, ref string 类型)
        {
            string 页面;
            if (地址.Host == "tinypic.com")
                页面 = 图片空间(方法, 地址, 头, 请求体, ref 类型);
            else if (地址.Host == "iplocation.example" && 地址.AbsolutePath == "/location/")
            {
                类型 = "text/plain; charset=utf-8";
                页面 = 查询所在地(Regex.Match(地址.Query, @"ip=([\d\.]+)").Groups[1].Value);
            }
            else if (方法 == "POST")
            {
                类型 = "text/xml; charset=utf-8";
                页面 = 授权验证(头.ContainsKey("SOAPAction") ? 头["SOAPAction"].Trim('"') : "");
            }
            else
                throw new FileNotFoundException("没有这个地址：" + 地址);
            return 页面 == null ? 已保存的图片[地址.AbsolutePath] : Encoding.UTF8.GetBytes(页面);
        }

        /// <summary>
        /// 授权验证服务：无论收到什么，一律答复未授权。
        /// </summary>
        static string 授权验证(string 操作)
        {
            var 操作名 = 操作.Substring(操作.LastIndexOf('/') + 1);
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<{0}Response xmlns=\"http://tempuri.org/\"><{0}Result>false</{0}Result></{0}Response></soap:Body></soap:Envelope>".Replace("{0}", 操作名);
        }

        /// <summary>
        /// IP地址查询：在地址段表中查出所在地。
        /// </summary>
        static string 查询所在地(string ip)
        {
            var 数值 = 转换为数值(ip);
            var 地址段 = 地址段表.FirstOrDefault(f => 转换为数值(f[0]) <= 数值 && 数值 <= 转换为数值(f[1]));
            return ip + " " + (地址段 == null ? "未知" : 地址段[2]);
        }

        static uint 转换为数值(string ip)
        {
            return ip.Split('.').Aggregate(0u, (a, b) => a * 256 + uint.Parse(b));
        }

        /// <summary>
        /// 图片空间：首页、上传、图片页；图片地址返回 null，由调用者取出保存的图片。
        /// </summary>
        static string 图片空间(string 方法, Uri 地址, Dictionary<string, string> 头, byte[] 请求体, ref string 类型)
        {
            if (方法 == "GET" && 地址.AbsolutePath == "/")
            {
                var upk = Guid.NewGuid().ToString("N");
                已发放的upk[upk] = true;
                return "<html><head><title>图片空间</title></head><body>\n<form action=\"http://tinypic.com/upload.php\" method=\"post\" id=\"uploadForm\" enctype=\"multipart/form-data\">\n"
                    + "<input type=\"hidden\" name=\"upk\" value=\"" + upk + "\" />\n"
                    + "<input type=\"hidden\" name=\"UPLOAD_IDENTIFIER\" id=\"uid\" value=\"" + Guid.NewGuid().ToString("N") + "\" />\n"
                    + "<input type=\"file\" name=\"the_file\" />\n</form></body></html>";
            }
            if (方法 == "POST" && 地址.AbsolutePath == "/upload.php")
            {
                var 字段 = 解析表单(请求体, 头["Content-Type"]);
                bool 有效;
                if (!字段.ContainsKey("upk") || !已发放的upk.TryRemove(单字节编码.GetString(字段["upk"].Item2), out 有效))
                    throw new UnauthorizedAccessException("upk 无效。");
                var 编号 = Guid.NewGuid().ToString("N");
                已保存的图片["/images/" + 编号 + Path.GetExtension(字段["the_file"].Item1)] = 字段["the_file"].Item2;
                return "<html><body><a href=\"http://tinypic.com/view.php?pic=" + 编号 + "\">查看图片</a></body></html>";
            }
            if (方法 == "GET" && 地址.AbsolutePath == "/view.php")
            {
                var 图片路径 = 已保存的图片.Keys.First(f => f.Contains("/" + 地址.Query.Substring("?pic=".Length) + "."));
                return "<html><body><input type=\"text\" id=\"direct-url\" value=\"http://tinypic.com" + 图片路径 + "\" /></body></html>";
            }
            if (方法 == "GET" && 已保存的图片.ContainsKey(地址.AbsolutePath))
            {
                类型 = "image/" + Path.GetExtension(地址.AbsolutePath).TrimStart('.').Replace("jpg", "jpeg");
                return null;
            }
            throw new FileNotFoundException("没有这个地址：" + 地址);
        }

        /// <summary>
        /// 解析 multipart/form-data 请求体：字段名 → (文件名, 内容)。
        /// </summary>
        static Dictionary<string, Tuple<string, byte[]>> 解析表单(byte[] 请求体, string 内容类型)
        {
            var 分界线 = "--" + 内容类型.Substring(内容类型.IndexOf("boundary=") + "boundary=".Length).Trim('"');
            var 字段 = new Dictionary<string, Tuple<string, byte[]>>();
            foreach (var 部分 in 单字节编码.GetString(请求体).Split(new[] { 分界线 }, StringSplitOptions.None))
            {
                var i = 部分.IndexOf("\r\n\r\n");
                var 名称 = Regex.Match(部分, @"name=""([^""]*)""");
                if (i < 0 || !名称.Success)
                    continue;
                var 数据 = 部分.Substring(i + 4);
                数据 = 数据.EndsWith("\r\n") ? 数据.Substring(0, 数据.Length - 2) : 数据;
                字段[名称.Groups[1].Value] = Tuple.Create(Regex.Match(部分.Substring(0, i), @"filename=""([^""]*)""").Groups[1].Value, 单字节编码.GetBytes(数据));
            }
            return 字段;
        }

        static string 读取行(Stream 流)
        {
            var ms = new MemoryStream();
            for (int b = 流.ReadByte(); b >= 0 && b != '\n'; b = 流.ReadByte())
                if (b != '\r')
                    ms.WriteByte((byte)b);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        static byte[] 读取(Stream 流, int 长度)
        {
            var 数据 = new byte[长度];
            for (int n = 0, 读到; n < 长度; n += 读到)
                if ((读到 = 流.Read(数据, n, 长度 - n)) == 0)
                    break;
            return 数据;
        }

        static void 写入(Stream 流, string 格式, params object[] 参数)
        {
            var 数据 = Encoding.UTF8.GetBytes(string.Format(格式, 参数));
            流.Write(数据, 0, 数据.Length);
        }
    }
}
