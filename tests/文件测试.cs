/*
 * Tests Center's file handling against fixed expectations: format detection by extension, sort
 * order, a directory's page lists, temporary and backup directories, directory size, reads and
 * writes that keep each file's encoding, the XML index, and the fallback image. Most tests create
 * files in a fresh directory through 测试辅助, then compare Center's results with literal lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Core;
using Core.项目;
using Xunit;

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 文件的格式、排序、列表、临时与备份目录、编码、索引与替代图像（工作 1-5、22）。
    /// </summary>
    public class 文件测试
    {
        [Fact]
        public void 文件格式与排序()
        {
            // Detection ignores the case of the extension (INDEX.HTML, a.Jpeg).
            Assert.Equal(Center.文件格式.静态网页, Center.检验文件格式(@"site/INDEX.HTML"));
            Assert.Equal(Center.文件格式.附属, Center.检验文件格式("a.js"));
            Assert.Equal(Center.文件格式.图像, Center.检验文件格式("a.Jpeg"));
            Assert.Equal(Center.文件格式.Flash动画, Center.检验文件格式("a.swf"));
            Assert.Equal(Center.文件格式.动态网页, Center.检验文件格式("a.php"));
            // a.html.bak counts as unknown, so the final extension decides the format.
            Assert.Equal(Center.文件格式.未知, Center.检验文件格式("a.html.bak"));

            // Sort indexes group the formats: images and Flash share 0, static and dynamic pages
            // share 1, attachments get 2 and unknown files get 99.
            Assert.Equal(new[] { 0, 0, 1, 1, 2, 99 }, new[] { Center.文件格式.图像, Center.文件格式.Flash动画, Center.文件格式.静态网页, Center.文件格式.动态网页, Center.文件格式.附属, Center.文件格式.未知 }.Select(f => f.转换为排序索引位置()));

            // The expected order has the images first, in input order (z.jpg before a.gif). After
            // them come a.css, then the pages by name, and the extensionless x last.
            var 名称 = new[] { "b.html", "a.css", "x", "z.jpg", "a.gif", "a.html" };
            var 次序 = new[] { "z.jpg", "a.gif", "a.css", "a.html", "b.html", "x" };
            Assert.Equal(次序, Center.排序文件列表(名称));
            // ResourcesFile objects sorted through their Name must come out in the same order as
            // the plain names.
            Assert.Equal(次序, Center.排序文件列表(名称.Select(f => new ResourcesFile { Name = f })).Select(f => f.Name));

            // Homepage detection ignores case and accepts .HTM, but a dynamic index.php is not a
            // homepage file.
            Assert.True(Center.判定是否为首页文件("Default.HTM"));
            Assert.False(Center.判定是否为首页文件("index.php"));
        }

        [Fact]
        public void 网页列表以首页开头其余按大小()
        {
            var 目录 = 测试辅助.新建目录();
            测试辅助.写入(目录, "long.html", new string('x', 300));
            测试辅助.写入(目录, "short.htm", "x");
            测试辅助.写入(目录, "default.html", "x");
            测试辅助.写入(目录, "index.htm", new string('x', 500));
            测试辅助.写入(目录, "news.php", "x");
            测试辅助.写入(目录, "a.css", "x");
            测试辅助.写入(目录, "a.gif", "x");

            // index.htm comes first although it is the largest file (500 bytes), then
            // default.html. The remaining pages follow smallest first, so short.htm (1 byte) comes
            // before long.html (300 bytes).
            Assert.Equal(new[] { "index.htm", "default.html", "short.htm", "long.html" }, Center.获取网页文件信息列表(目录).Select(f => f.Name));
            // news.php appears only when the second argument is true.
            Assert.Contains("news.php", Center.获取网页文件信息列表(目录, true).Select(f => f.Name));
            // With attachments included, a.css sits after the two homepage files and before the
            // other pages, and a.gif is still left out.
            Assert.Equal(new[] { "index.htm", "default.html", "a.css", "short.htm", "long.html" }, Center.获取网页及附属文件信息列表(目录).Select(f => f.Name));
            // When both index.htm and default.html exist, index.htm is the homepage name.
            Assert.Equal("index.htm", Center.获取首页文件名(目录));
        }

        [Fact]
        public void 临时与备份目录及目录占用空间()
        {
            Center.创建临时文件目录();
            Assert.True(Directory.Exists(Center.临时文件目录));
            // Every call must return a new path that lies inside 临时文件目录.
            Assert.StartsWith(Center.临时文件目录, Center.获取临时文件路径());
            Assert.NotEqual(Center.获取临时文件路径(), Center.获取临时文件路径());
            Center.删除临时文件目录();
            Assert.False(Directory.Exists(Center.临时文件目录));

            var 目录 = 测试辅助.新建目录();
            var 文件 = 测试辅助.写入(目录, "页面.html", "备份的内容");
            // The backup is named after the source, with an underscore suffix and the same
            // extension. The newest copy by write time is read, because the pattern can also match
            // backups left by earlier runs.
            Center.备份文件(文件);
            var 备份 = Directory.GetFiles(Center.文件备份目录, "页面_*.html").OrderBy(f => File.GetLastWriteTimeUtc(f)).Last();
            Assert.Equal("备份的内容", 测试辅助.读出(备份));

            Directory.CreateDirectory(Path.Combine(目录, "子目录"));
            File.WriteAllBytes(Path.Combine(目录, "子目录", "a.bin"), new byte[100]);
            // The size includes files in subdirectories: the 100-byte a.bin plus the length of
            // 页面.html.
            Assert.Equal(100 + new FileInfo(文件).Length, Center.统计目录占用存储空间(目录));
        }

        [Fact]
        public void 文件按原编码读写()
        {
            var 目录 = 测试辅助.新建目录();
            var 正文 = "<html><body><p>本地静态网站的图片调整，中文网页的内容。</p></body></html>";
            // The same text is stored once as GB2312 and once as UTF-8, and reading must return
            // the identical string from both.
            var gb = 测试辅助.写入(目录, "gb.html", 正文, "GB2312");
            var utf = 测试辅助.写入(目录, "utf.html", 正文, "UTF-8");

            Assert.Equal(正文, Center.读取文件内容(gb));
            Assert.Equal(正文, Center.读取文件内容(utf));

            Center.写入文件内容(正文.Replace("图片", "图像"), gb);
            Center.写入文件内容(正文.Replace("图片", "图像"), utf);
            // The GB2312 file must hold exactly the GB2312 bytes of the new text, so a write keeps
            // the file's existing encoding.
            Assert.Equal(Encoding.GetEncoding("GB2312").GetBytes(正文.Replace("图片", "图像")), File.ReadAllBytes(gb));
            Assert.Contains("图像调整", File.ReadAllText(utf, Encoding.UTF8));
        }

        [Fact]
        public void 英文文件写入中文时不丢字()
        {
            // This file starts with ASCII text only, yet Chinese written into it later must read
            // back unchanged.
            var 文件 = 测试辅助.写入(测试辅助.新建目录(), "en.html", "<p>Hello</p>");
            Center.写入文件内容("<p>你好</p>", 文件);
            Assert.Equal("<p>你好</p>", 测试辅助.读出(文件));
        }

        [Fact]
        public void 文件映射列表与首页信息存于XML()
        {
            var 目录 = 测试辅助.新建目录();
            var 索引 = Path.Combine(目录, "index.xml");
            测试辅助.写入(目录, "a.html", "a");
            测试辅助.写入(目录, "b.gif", "b");

            // The homepage and the mapping list share one index.xml. Reading both back proves that
            // storing the list did not erase the homepage.
            Center.存储首页信息(索引, "http://www.example.com/");
            Center.存储文件映射列表(new List<ResourcesFile> { new ResourcesFile { Name = "a.html" }, new ResourcesFile { Name = "b.gif" } }, 索引);
            Assert.Equal(new[] { "a.html", "b.gif" }, Center.读取文件映射列表(索引).Select(f => f.Name));
            Assert.Equal("http://www.example.com/", Center.读取首页信息(索引));

            // Once b.gif is deleted, reading the index returns only a.html, so entries whose files
            // no longer exist are dropped. The second 存储首页信息 replaces the stored homepage.
            File.Delete(Path.Combine(目录, "b.gif"));
            Center.存储首页信息(索引, "http://www.example.com/index.html");
            ResourcesFileIndex 读出 = Center.读取文件索引(索引);
            Assert.Equal(new[] { "a.html" }, 读出.ResourcesFileList.Select(f => f.Name));
            Assert.Equal("http://www.example.com/index.html", 读出.Homepage);
        }

        [Fact]
        public void 加载失败时显示的替代图像是空白图像()
        {
            var 图像 = Center.加载失败时显示的替代图像;
            Assert.True(图像.Width > 0 && 图像.Height > 0);
            // The fallback image's top-left pixel must be opaque white.
            Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 255, 255), 图像.GetPixel(0, 0));
        }
    }
}
