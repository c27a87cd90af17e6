/*
 * Tests Center's link handling on small sites written to temp directories. It covers rewriting
 * references to a renamed file, redirecting links away from duplicate pages, replacing absolute
 * URLs in place, fixing and cleaning downloaded pages, and collecting URLs, hyperlinks and mailto
 * links. It also checks finding the page that uses a resource and moving unreferenced files into
 * the backup directory. Most tests write GB2312 files through 测试辅助 and compare the exact text
 * afterwards. The expected strings therefore spell out the matching rules: whole-name matches,
 * case handling and encoding preservation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 链接地址的更新、修正、查找与未被引用文件的迁移（工作 6、7、10、11、13）。
    /// </summary>
    public class 链接测试
    {
        [Fact]
        public void 更新文件内引用链接地址()
        {
            var 目录 = 测试辅助.新建目录();
            // The page names old.jpg both in a CSS url(...) and in an img src. It also contains
            // bold.jpg, which has old.jpg as a substring and must stay unchanged.
            var 页面 = 测试辅助.写入(目录, "首页.html", "<style>body{background:url(old.jpg)}</style><img src=\"old.jpg\" alt=\"旧图\"><img src=\"bold.jpg\">");
            var 样式 = 测试辅助.写入(目录, "a.css", "p{background:url(old.jpg)} i{background:url(bold.jpg)}");
            // This .txt file also mentions old.jpg but is not rewritten or counted, so only page
            // and style files are scanned.
            测试辅助.写入(目录, "其他.txt", "old.jpg");
            // Written as UTF-8 to check that rewriting keeps the file's own encoding. It is read
            // back with UTF-8 below.
            var UTF8页 = 测试辅助.写入(目录, "u.html", "<p>中文说明</p><img src=\"old.jpg\">", "UTF-8");

            // 3 counts changed files (首页.html, a.css, u.html), not replacements, since 首页.html
            // alone has two.
            Assert.Equal(3, Center.更新文件内引用链接地址(目录, "old.jpg", "新图.jpg"));
            Assert.Equal("<style>body{background:url(新图.jpg)}</style><img src=\"新图.jpg\" alt=\"旧图\"><img src=\"bold.jpg\">", 测试辅助.读出(页面));
            Assert.Equal("<p>中文说明</p><img src=\"新图.jpg\">", File.ReadAllText(UTF8页, System.Text.Encoding.UTF8));
            Assert.Equal("p{background:url(新图.jpg)} i{background:url(bold.jpg)}", 测试辅助.读出(样式));
            // A second run returns 0 because no old.jpg reference remains.
            Assert.Equal(0, Center.更新文件内引用链接地址(目录, "old.jpg", "新图.jpg"));
        }

        [Fact]
        public void 更新文件转向链接()
        {
            var 目录 = 测试辅助.新建目录();
            var 保留 = 测试辅助.写入(目录, "a.html", "<a href=\"copy.html\">副本</a><a href=\"b.html\">乙</a>");
            var 副本 = 测试辅助.写入(目录, "copy.html", "副本");
            var 原页 = 测试辅助.写入(目录, "orig.html", "原页");

            // The dictionary maps a duplicate page to the page that replaces it. Links to
            // copy.html in the kept pages must now point to orig.html, and the single changed link
            // yields 1.
            var n = Center.更新文件转向链接(new List<FileInfo> { new FileInfo(保留) }, new Dictionary<FileInfo, FileInfo> { { new FileInfo(副本), new FileInfo(原页) } });
            Assert.Equal(1, n);
            Assert.Equal("<a href=\"orig.html\">副本</a><a href=\"b.html\">乙</a>", 测试辅助.读出(保留));
        }

        [Fact]
        public void 替换文件中的超链接地址按位置替换()
        {
            var 目录 = 测试辅助.新建目录();
            var 页面 = 测试辅助.写入(目录, "a.html", "<script>var u = 'http://www.example.com/a.js';</script><a href=\"http://www.example.com/b.html\">乙</a>");
            var 替换字典 = new Dictionary<string, string> { { "http://www.example.com/a.js", "a.js" }, { "http://www.example.com/b.html", "b.html" } };

            // The same URLs are replaced both inside a script string and in an href. The second
            // call returns false because nothing is left to replace.
            Assert.True(Center.替换文件中的超链接地址(new FileInfo(页面), 替换字典));
            Assert.Equal("<script>var u = 'a.js';</script><a href=\"b.html\">乙</a>", 测试辅助.读出(页面));
            Assert.False(Center.替换文件中的超链接地址(new FileInfo(页面), 替换字典));
        }

        [Fact]
        public void 规范化与修正下载的网页()
        {
            // Unquoted attribute values gain double quotes, while the single-quoted alt is left as
            // written.
            Assert.Equal("<img src=\"a.jpg\" width=\"10\" alt='x'>", Center.规范化HTML内容("<img src=a.jpg width=10 alt='x'>"));

            var 目录 = 测试辅助.新建目录();
            var 页面 = 测试辅助.写入(目录, "a.html", "<img src=/images/logo.gif><link href=\"css/a.css?ver=3\"><a href=\"news/today.html\">今日</a>");
            // Root-relative /images/logo.gif and relative news/today.html become absolute against
            // the base URL, and ?ver=3 is cut from the stylesheet link. The return value of 1 is
            // smaller than these three edits.
            Assert.Equal(1, Center.对下载网页的代码进行修正(new Uri("http://www.example.com/"), 页面));
            Assert.Equal("<img src=\"http://www.example.com/images/logo.gif\"><link href=\"css/a.css\"><a href=\"http://www.example.com/news/today.html\">今日</a>", 测试辅助.读出(页面));

            // The keywords meta tag and the saved-from comment are removed completely, leaving
            // only the body text.
            var 下载页 = 测试辅助.写入(目录, "b.html", "<meta content=\"克隆\" name=\"keywords\"><!-- saved from url --><p>正文</p>");
            Center.清理下载网页的无意义附加代码(下载页);
            Assert.Equal("<p>正文</p>", 测试辅助.读出(下载页));
        }

        [Fact]
        public void 生成Url列表去重并略去屏蔽网址()
        {
            var 目录 = 测试辅助.新建目录();
            测试辅助.写入(目录, "index.html", "<a href=\"http://www.Example.com/about.html\">关于我们</a><img src=\"http://www.w3c.org/logo.gif\"><script>load('http://cdn.example.com/x.js')</script>");
            测试辅助.写入(目录, "a.css", "i{background:url(http://www.example.com/about.html)} b{background:url(http://img.example.com/bg.png)}");

            var 列表 = Center.生成Url列表(目录);
            Assert.Equal(new[] { "http://www.example.com/about.html", "http://cdn.example.com/x.js", "http://img.example.com/bg.png" }, 列表.Select(f => f.Url));
            Assert.Equal("关于我们", 列表[0].链接文字);
        }

        [Fact]
        public void 内容Url索引字典()
        {
            var 内容 = "<img src=\"http://a.example.com/1.gif\"><embed flashvars=\"file=http://b.example.com/2.swf&amp;x=1\"><a href=\"c.html\">";
            // Keys are character offsets into 内容, and values are the URLs starting there;
            // Assert.All checks each pair with Substring. The flashvars URL ends before &amp;, and
            // the relative c.html is not collected.
            var 字典 = Center.获取内容Url索引字典(内容, true);
            Assert.Equal(new[] { "http://a.example.com/1.gif", "http://b.example.com/2.swf" }, 字典.Values);
            Assert.All(字典, f => Assert.Equal(f.Value, 内容.Substring(f.Key, f.Value.Length)));
            // A URL inside markup that a script writes out is still found.
            Assert.Equal(new[] { "http://a.example.com/3.gif" }, Center.获取内容Url索引字典("<script>document.write('<img src=\"http://a.example.com/3.gif\">');</script>", true).Values);
            Assert.Equal(new[] { "http://a.example.com/1.gif\"><embed" }, Center.获取内容Url索引字典("x http://a.example.com/1.gif\"><embed", false).Values.Select(f => f + "\"><embed"));
        }

        [Fact]
        public void 屏蔽网址与网络地址()
        {
            // Matching ignores case and any path or fragment, and text that is not a URL counts as
            // blocked.
            Assert.True(Center.检测是否为屏蔽网址("http://WWW.W3C.ORG/TR/html4"));
            Assert.True(Center.检测是否为屏蔽网址("http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6"));
            Assert.True(Center.检测是否为屏蔽网址("不是网址"));
            Assert.False(Center.检测是否为屏蔽网址("http://www.example.com/"));

            // Finds an http or https address anywhere in the text. A relative path does not count.
            Assert.True(Center.判断是否为网络地址("见 https://www.example.com/a.html"));
            Assert.False(Center.判断是否为网络地址("images/a.html"));
            // Relative paths resolve against the page's directory: img/a.png stays under /dir/,
            // and ../b.png goes up to the root.
            Assert.Equal("http://www.example.com/dir/img/a.png", Center.获取绝对网址("img/a.png", "http://www.example.com/dir/page.html"));
            Assert.Equal("http://www.example.com/b.png", Center.获取绝对网址("../b.png", "http://www.example.com/dir/page.html"));
        }

        [Fact]
        public void 超链接与Email地址链接()
        {
            var 目录 = 测试辅助.新建目录();
            var 页面 = 测试辅助.写入(目录, "a.html", "<a href=\"b.html\">乙页</a> <A HREF='mailto:web@example.com'>来信</A>");
            测试辅助.写入(目录, "b.html", "<a class=\"x\" href=\"http://www.example.com/\">外站</a>");

            var 链接 = Center.获取超链接列表(目录);
            // Links come from every page in the directory, whatever the tag case, quote style or
            // attributes before href. The results are sorted ordinally because the returned order
            // is not part of the expectation.
            Assert.Equal(new[] { "b.html 乙页", "http://www.example.com/ 外站", "mailto:web@example.com 来信" }, 链接.Select(f => f.Url + " " + f.链接文字).OrderBy(f => f, StringComparer.Ordinal));
            // Group 1 of each match holds the full mailto: address.
            Assert.Equal(new[] { "mailto:web@example.com" }, Center.获取文件内Email地址链接匹配项(new[] { 页面 }).Select(f => f.Groups[1].Value));
        }

        [Fact]
        public void 获取资源所属页面()
        {
            var 目录 = 测试辅助.新建目录();
            var 页面 = 测试辅助.写入(目录, "index.html", "<link href=\"Site.css\" rel=\"stylesheet\"><img src=\"logo.gif\">");
            测试辅助.写入(目录, "site.css", "body{background:url(bg.png)}");
            测试辅助.写入(目录, "other.html", "<p>logo.gif</p>");

            // logo.gif is found through the img tag and bg.png through site.css. index.html links
            // to site.css as Site.css, so the stylesheet lookup ignores case. A file nobody
            // references gives null.
            Assert.Equal(页面, Center.获取资源所属页面(Path.Combine(目录, "logo.gif")));
            Assert.Equal(页面, Center.获取资源所属页面(Path.Combine(目录, "bg.png")));
            Assert.Null(Center.获取资源所属页面(Path.Combine(目录, "none.png")));

            Assert.True(Center.检验内容中是否引用文件("<img src=\"LOGO.GIF\">", "logo.gif", true));
            // With true, plain paragraph text naming the file does not count, while an src
            // reference in another case does. With false, a url(...) with a folder prefix and
            // different case still matches.
            Assert.False(Center.检验内容中是否引用文件("<p>logo.gif</p>", "logo.gif", true));
            Assert.True(Center.检验内容中是否引用文件("url(images/logo.gif)", "Logo.gif", false));
        }

        [Fact]
        public void 迁移未被引用的附属文件()
        {
            var 目录 = 测试辅助.新建目录();
            测试辅助.写入(目录, "index.html", "<link href=\"a.css\"><img src=\"used.png\">");
            测试辅助.写入(目录, "a.css", "body{background:url(bg.gif)}");
            foreach (var 名称 in new[] { "used.png", "bg.gif", "unused.png", "unused.js", "readme.txt" })
                测试辅助.写入(目录, 名称, "x");

            // The first call moves only png files, so unused.png goes and the count is 1. The
            // second call, with the default extensions, moves unused.js. readme.txt is never
            // moved, and bg.gif stays because a.css references it.
            Assert.Equal(1, Center.迁移未被引用的附属文件(目录, new List<string> { "png" }));
            Assert.Equal(1, Center.迁移未被引用的附属文件(目录));
            Assert.Equal(new[] { "a.css", "bg.gif", "index.html", "readme.txt", "used.png" }, Directory.GetFiles(目录).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // The moved file lands in the backup directory under a name starting with unused_ and
            // keeps its .js extension.
            Assert.NotEmpty(Directory.GetFiles(Center.文件备份目录, "unused_*.js"));
        }
    }
}
