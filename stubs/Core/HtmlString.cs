// 替身：外部 Core 库中以HTML代码方式处理的字符串，只含 Center 调用到的成员。
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Core.Expand
{
    /// <summary>
    /// 以HTML代码方式处理的字符串。
    /// </summary>
    public class HtmlString
    {
        readonly string 内容;

        internal HtmlString(string 内容)
        {
            this.内容 = 内容;
        }

        /// <summary>
        /// 获取网页标题；没有标题时为 null。
        /// </summary>
        public string GetTitle()
        {
            Match m = Regex.Match(内容, @"<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : null;
        }

        /// <summary>
        /// 获取超链接的匹配项，第 1 组是链接地址。
        /// </summary>
        public IEnumerable<Match> GetLinks()
        {
            return Regex.Matches(内容, @"<a\s[^>]*?href\s*=\s*[""']?([^""'\s>]+)[^>]*>", RegexOptions.IgnoreCase).Cast<Match>();
        }
    }
}
