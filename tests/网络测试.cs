/*
 * Tests Center's network features against servers on the loopback address. It covers file naming
 * on download, uploading an image and reading it back, deciding whether a site may be cloned, and
 * the authorization flow. Requests through the default proxy go to 替身服务器 via 测试辅助.启动替身服务器.
 * Fixed-reply servers supply specific responses such as a given content type or an error page.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Xunit;

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 下载、上传图片、是否允许克隆与授权验证（工作 14-17），经替身服务器与本机的网页服务器。
    /// </summary>
    public class 网络测试
    {
        [Fact]
        public void 下载文件按内容类型命名且不覆盖()
        {
            var 目录 = 测试辅助.新建目录();
            var 图像 = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            // Both servers return the same bytes and differ only in Content-Type, so any
            // difference in the saved name comes from that header.
            var jpeg = 测试辅助.启动固定应答服务器("image/jpeg", 图像);
            var 未知类型 = 测试辅助.启动固定应答服务器("image/x-unknown", 图像);

            // The expected names show the rule. The last URL segment "photo" gets the extension
            // for image/jpeg. A second download into the same directory becomes photo1.jpg instead
            // of overwriting photo.jpg.
            var 第一次 = Center.下载文件(new Uri("http://127.0.0.1:" + jpeg + "/img/photo"), 目录);
            var 第二次 = Center.下载文件(new Uri("http://127.0.0.1:" + jpeg + "/img/photo"), 目录);
            Assert.Equal(Path.Combine(目录, "photo.jpg"), 第一次);
            Assert.Equal(Path.Combine(目录, "photo1.jpg"), 第二次);
            Assert.Equal(图像, File.ReadAllBytes(第二次));
            // For a content type with no known extension, the name from the URL, a.png, is kept as
            // it is.
            Assert.Equal(Path.Combine(目录, "a.png"), Center.下载文件(new Uri("http://127.0.0.1:" + 未知类型 + "/a.png"), 目录));
        }

        [Fact]
        public void 上传图片并获取网址()
        {
            测试辅助.启动替身服务器();
            var 图片 = Path.Combine(测试辅助.新建目录(), "图片.png");
            Center.加载失败时显示的替代图像.Save(图片);

            Center.初始化上传环境();
            // The returned address must serve back exactly the uploaded bytes through the default
            // proxy.
            var 网址 = Center.上传图片并获取网址(图片);
            Assert.StartsWith("http://tinypic.com/", 网址);
            Assert.Equal(File.ReadAllBytes(图片), new WebClient().DownloadData(网址));

            // Points the proxy at a server that answers every request with an HTML page. After
            // 初始化上传环境 is called again, the upload must throw.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + 测试辅助.启动固定应答服务器("text/html", Encoding.UTF8.GetBytes("<html>维护中</html>")));
            Center.初始化上传环境();
            Assert.ThrowsAny<Exception>(() => Center.上传图片并获取网址(图片));
            // Restores the proxy to 替身服务器, because DefaultWebProxy is process-wide and later tests
            // rely on it.
            测试辅助.启动替身服务器();
        }

        [Fact]
        public void 判断网址是否允许克隆()
        {
            测试辅助.启动替身服务器();
            var 目录 = Center.屏蔽主机列表目录;
            // Records whether the directory already existed, so cleanup removes it only if this
            // test created it.
            var 已有目录 = 目录.Exists;
            var 列表文件 = Path.Combine(目录.FullName, "测试" + Guid.NewGuid().ToString("N") + ".txt");
            目录.Create();
            // The entries have surrounding spaces, mixed case and a blank line. The assertion
            // below expects blocked-site.com trimmed and lowercased.
            File.WriteAllText(列表文件, " Blocked-Site.com \n\nstudio-one.example\n");
            try
            {
                Center.加载屏蔽主机数据();
            }
            finally
            {
                // The file is deleted straight after loading, so the assertions check the
                // in-memory list rather than the file.
                File.Delete(列表文件);
                if (!已有目录)
                    目录.Delete();
            }
            // The file has at most three lines, so a count of 6 means 加载屏蔽主机数据 also adds entries
            // from elsewhere.
            Assert.Equal(6, Center.屏蔽主机列表.Count);
            Assert.Contains("blocked-site.com", Center.屏蔽主机列表);

            Assert.Equal("政府或教育网站", Center.判断网址是否允许克隆("http://www.example.gov.cn/"));
            Assert.Equal("禁止克隆的网站", Center.判断网址是否允许克隆("http://www.blocked-site.com/index.html"));
            Assert.Equal("禁止克隆的网站", Center.判断网址是否允许克隆("http://sub.studio-one.example/"));
            Assert.Equal("非中国大陆网站", Center.判断网址是否允许克隆("http://127.0.1.1/"));
            Assert.Null(Center.判断网址是否允许克隆(new Uri("http://127.0.0.2/")));
        }

        [Fact]
        public void 授权验证()
        {
            测试辅助.启动替身服务器();
            bool 结果 = true;
            // Before verification data has been fetched, the call must return false and show
            // exactly one window asking for authorization.
            var 提示 = 测试辅助.关闭弹出的窗口(() => 结果 = Center.验证并提示是否获得授权());
            Assert.False(结果);
            Assert.Contains("需要获得授权才能使用本功能", Assert.Single(提示));

            Center.开始获取验证信息();
            // 已授权 is a non-public static property read by reflection. The loop waits up to 300 ×
            // 100 ms = 30 s for 开始获取验证信息 to make it non-null.
            var 已授权 = typeof(Center).GetProperty("已授权", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            for (int i = 0; i < 300 && 已授权.GetValue(null) == null; i++)
                Thread.Sleep(100);

            提示 = 测试辅助.关闭弹出的窗口(() => 结果 = Center.验证并提示是否获得授权());
            Assert.False(结果);
            // After the data arrives the result is still false, but the single window now shows
            // the premium-feature message.
            Assert.Contains("本功能属于高级功能", Assert.Single(提示));
            Assert.NotEqual(Guid.Empty, App.Default.GID);
            // CID is expected to be the GID string followed directly by the CPU serial number.
            Assert.Equal(App.Default.GID + Core.变量.环境.CPU序列号, Center.CID);
        }
    }
}
