// 替身：外部 Core 库中网站克隆器的链接信息，只含 Center 调用到的成员。
using System.Net;
using System.Text.RegularExpressions;

namespace Core.网站克隆器
{
    /// <summary>
    /// 文件中找到的一个链接地址。
    /// </summary>
    public class UrlInfo
    {
        /// <summary>
        /// 初始化链接信息。
        /// </summary>
        /// <param name="地址">链接地址。</param>
        /// <param name="文件路径">找到该地址的文件路径。</param>
        public UrlInfo(string 地址, string 文件路径)
        {
            Url = 地址;
            this.文件路径 = 文件路径;
        }

        /// <summary>
        /// 链接地址。
        /// </summary>
        public string Url { get; private set; }

        /// <summary>
        /// 找到该地址的文件路径。
        /// </summary>
        public string 文件路径 { get; private set; }

        /// <summary>
        /// 内容中指向该地址的超链接文字；没有这样的超链接时为空字符串。
        /// </summary>
        public string 链接文字 { get; private set; }

        /// <summary>
        /// 根据文件内容更新链接信息。
        /// </summary>
        /// <param name="内容">文件内容。</param>
        public void 更新链接信息(string 内容)
        {
            Match m = Regex.Match(内容, @"<a\s[^>]*?href\s*=\s*[""']?" + Regex.Escape(Url) + @"[""'\s>][^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            链接文字 = WebUtility.HtmlDecode(Regex.Replace(m.Groups[1].Value, "<[^>]*>", "")).Trim();
        }
    }
}
