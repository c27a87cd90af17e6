/*
 * Tests Center's text handling on HTML strings and on page files. It covers finding surface text,
 * trimming whitespace and placeholders, replacing matched spans by position or by value, writing
 * filler text, reading titles, measuring English coverage, classifying pages and finding duplicate
 * pages.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 网页表面文字的查找与替换、无意义文字、网页性质与重复网页（工作 8、9、12）。
    /// </summary>
    public class 文字测试
    {
        /// <summary>
        /// The style and script hold &gt; and &lt; characters that are not tags. There is also a
        /// paragraph made only of &amp;nbsp; and a bold a, so the expected matches show what the
        /// text search skips.
        /// </summary>
        const string 网页 = "<html><head><title>公司简介</title><style>p>b{color:red}</style><script>if (a>b && c<d) x();</script></head>"
            + "<body><p> &nbsp;欢迎光临 </p><p>&nbsp; &nbsp;</p><b>a</b><p>联系我们</p></body></html>";

        [Fact]
        public void 获取网页表面文字()
        {
            var 匹配项 = Center.获取网页表面文字匹配项(网页);
            // Only the title and the two paragraphs count as surface text; the script, the style,
            // the &nbsp; paragraph and the a in b give nothing.
            Assert.Equal(new[] { "公司简介", "欢迎光临", "联系我们" }, 匹配项.Select(f => f.Groups[1].Value.去除首尾空白及占位符()));
            // Each group 1 index and length must point back into the original string, since later
            // replacements work by position.
            Assert.All(匹配项, f => Assert.Equal(f.Groups[1].Value, 网页.Substring(f.Groups[1].Index, f.Groups[1].Length)));

            // A block is replaced case-insensitively by a comment of the same length. <SCRIPT>var
            // a=1;</SCRIPT> has 25 characters, and <!-- plus 18 stars plus --> is 4+18+3=25, so
            // later offsets stay valid.
            Assert.Equal("<p>x</p><!--" + new string('*', 18) + "-->", Center.替换代码块为占位符("<p>x</p><SCRIPT>var a=1;</SCRIPT>", "script"));
            // Only leading and trailing spaces and &nbsp; are removed, so the inner " &nbsp; "
            // stays. Text made only of those becomes empty.
            Assert.Equal("甲 &nbsp; 乙", " &nbsp; &nbsp;甲 &nbsp; 乙&nbsp; ".去除首尾空白及占位符());
            Assert.Equal("", "&nbsp; &nbsp;".去除首尾空白及占位符());
        }

        [Fact]
        public void 替换内容与内容片段()
        {
            var 内容 = "<p>甲</p><p>乙乙</p><p>丙</p>";
            var 匹配项 = Regex.Matches(内容, ">([^<>]+?)<").Cast<Match>().ToList();
            // A replacement is trimmed before use, so " 一一一 " gives 一一一. An empty replacement
            // leaves that text unchanged, so 乙乙 stays.
            Assert.Equal("<p>一一一</p><p>乙乙</p><p>三</p>", Center.替换内容(内容, new Dictionary<Match, string> { { 匹配项[0], " 一一一 " }, { 匹配项[1], "" }, { 匹配项[2], "三" } }));

            int 修正值 = 0;
            var s = "abcabc";
            // Positions are given in the original string plus the running correction. "a"→"xyz" at
            // 0 gives xyzbcabc, and the correction becomes 2. Position 3 plus 2 is 5, where the
            // second a now sits. Removing it gives xyzbcbc, and the correction becomes 2−1=1.
            Center.替换内容片段(ref s, "a", "xyz", 0, ref 修正值);
            Center.替换内容片段(ref s, "a", "", 3, ref 修正值);
            Assert.Equal("xyzbcbc", s);
            Assert.Equal(1, 修正值);
        }

        [Fact]
        public void 替换网页文件表面文字内容()
        {
            var 目录 = 测试辅助.新建目录();
            var 甲 = 测试辅助.写入(目录, "a.html", 网页);
            var 乙 = 测试辅助.写入(目录, "b.html", "<html><body><div>联系我们</div><div>欢迎光临</div></body></html>");
            var 匹配项 = Center.获取网页表面文字匹配项(网页);
            var 替换字典 = new Dictionary<Match, string> { { 匹配项[1], "欢迎您" }, { 匹配项[2], "联系方式" } };

            // With true, 甲 is changed by position, including the spaces and &nbsp; inside group 1.
            // The result counts the changed files.
            Assert.Equal(1, Center.替换网页文件表面文字内容(替换字典, true, new FileInfo(甲)));
            Assert.Equal(网页.Replace(" &nbsp;欢迎光临 ", "欢迎您").Replace("联系我们", "联系方式"), 测试辅助.读出(甲));

            // With false, the match is by text, so 乙's different markup is changed as well. 甲
            // already holds the new text, so only 1 file is counted.
            Assert.Equal(1, Center.替换网页文件表面文字内容(替换字典, false, new FileInfo(甲), new FileInfo(乙)));
            Assert.Equal("<html><body><div>联系方式</div><div>欢迎您</div></body></html>", 测试辅助.读出(乙));

            // The spaces around 联系方式 do not stop it matching 乙's unpadded text, and both files
            // change, giving 2.
            Assert.Equal(2, Center.替换网页文件源代码(" 联系方式 ", "联系", new FileInfo(甲), new FileInfo(乙)));
            Assert.Equal("<html><body><div>联系</div><div>欢迎您</div></body></html>", 测试辅助.读出(乙));
        }

        [Fact]
        public void 替换为无意义的文字()
        {
            // Chinese characters become 做 and digits become 1; the full-width ！ and &nbsp; stay as
            // they are.
            Assert.Equal("做1！&nbsp;", Center.替换为无意义的文字("阿2！&nbsp;"));

            var 文件 = 测试辅助.写入(测试辅助.新建目录(), "a.html", "<title>阿阿</title><p>&nbsp;&nbsp;</p><p> 2阿 </p>");
            Assert.Equal(1, Center.替换网页文件表面文字内容为无意义字符(new FileInfo(文件)));
            // The &nbsp;-only paragraph is left alone, and " 2阿 " loses its padding to become 1做.
            Assert.Equal("<title>做做</title><p>&nbsp;&nbsp;</p><p>1做</p>", 测试辅助.读出(文件));
        }

        [Fact]
        public void 网页标题英文覆盖率与网页性质()
        {
            Assert.Equal("公司简介", Center.获取Html标题("<TITLE>\r\n 公司简介 </TITLE>"));
            // Abc中 has 3 English characters out of 4, giving 0.75. An empty string gives 0.
            Assert.Equal(0.75, Center.计算英文覆盖率("Abc中"));
            Assert.Equal(0, Center.计算英文覆盖率(""));

            var 目录 = 测试辅助.新建目录();
            // An .asp file is dynamic whatever it contains, and a not-found title marks a page
            // invalid. A page counts as English only when both its title and its body are English;
            // a Chinese body or a Chinese title keeps it regular.
            Assert.Equal(Center.网页内容性质.动态页, Center.检验网页性质(测试辅助.写入(目录, "a.asp", "<title>公司简介</title>")));
            Assert.Equal(Center.网页内容性质.无效页, Center.检验网页性质(测试辅助.写入(目录, "b.html", "<title>无法找到该页</title>")));
            Assert.Equal(Center.网页内容性质.英文页, Center.检验网页性质(测试辅助.写入(目录, "c.html", "<title>Home</title><p>Welcome to our company</p>")));
            Assert.Equal(Center.网页内容性质.常规, Center.检验网页性质(测试辅助.写入(目录, "d.html", "<title>Home</title><p>欢迎光临本公司的网站</p>")));
            Assert.Equal(Center.网页内容性质.常规, Center.检验网页性质(测试辅助.写入(目录, "e.html", "<title>公司简介</title><p>Welcome to our company</p>")));
        }

        [Fact]
        public void 获取重复的网页文件列表()
        {
            var 目录 = 测试辅助.新建目录();
            var 原页 = new FileInfo(测试辅助.写入(目录, "a.html", "<title>产品</title><p>产品一</p><p>产品二</p>"));
            var 副本 = new FileInfo(测试辅助.写入(目录, "a_1.html", "<title>产品</title><p>产品一</p><p>产品二</p><p>新品</p>"));
            var 别页 = new FileInfo(测试辅助.写入(目录, "b.html", "<title>产品</title><p>产品三</p>"));
            var 异题 = new FileInfo(测试辅助.写入(目录, "c.html", "<title>新闻</title><p>产品一</p><p>产品二</p>"));
            var 大页 = new FileInfo(测试辅助.写入(目录, "d.html", "<title>产品</title><p>产品一</p><p>产品二</p>" + new string(' ', 600)));

            // Only a_1.html is reported: it has the same title and all of a.html's text, plus
            // more. b.html has other text, c.html has another title, and d.html, the same page
            // padded with 600 spaces, is not reported either. a.html itself is also excluded.
            Assert.Equal(new[] { 副本.Name }, Center.获取重复的网页文件列表(原页, new List<FileInfo> { 原页, 副本, 别页, 异题, 大页 }).Select(f => f.Name));
        }
    }
}
