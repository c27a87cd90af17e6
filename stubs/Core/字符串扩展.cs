// 替身：外部 Core 库中 Core.Expand 的字符串扩展方法，只含 Center 调用到的成员。
using System.Linq;
using System.Text.RegularExpressions;

namespace Core.Expand
{
    /// <summary>
    /// 字符串的扩展方法。
    /// </summary>
    public static class 字符串扩展
    {
        /// <summary>
        /// 以参数填充格式字符串。
        /// </summary>
        public static string FormatWith(this string 格式, params object[] 参数)
        {
            return string.Format(格式, 参数);
        }

        /// <summary>
        /// 获取正则表达式的全部匹配项。
        /// </summary>
        public static MatchCollection RegexMatches(this string 内容, string 表达式, RegexOptions 选项 = RegexOptions.None)
        {
            return Regex.Matches(内容, 表达式, 选项);
        }

        /// <summary>
        /// 获取正则表达式的第一个匹配项。
        /// </summary>
        public static Match RegexMatch(this string 内容, string 表达式, RegexOptions 选项 = RegexOptions.None)
        {
            return Regex.Match(内容, 表达式, 选项);
        }

        /// <summary>
        /// 判断内容是否匹配正则表达式。
        /// </summary>
        public static bool RegexIsMatch(this string 内容, string 表达式, RegexOptions 选项 = RegexOptions.None)
        {
            return Regex.IsMatch(内容, 表达式, 选项);
        }

        /// <summary>
        /// 以正则表达式替换内容。
        /// </summary>
        public static string RegexReplace(this string 内容, string 表达式, string 替换为, RegexOptions 选项 = RegexOptions.None)
        {
            return Regex.Replace(内容, 表达式, 替换为, 选项);
        }

        /// <summary>
        /// 将字符串转义为正则表达式中的字面文字。
        /// </summary>
        public static string 进行正则表达式转义(this string 内容)
        {
            return Regex.Escape(内容);
        }

        /// <summary>
        /// 判断字符串是否为 null 或空字符串。
        /// </summary>
        public static bool IsNullOrEmpty(this string 内容)
        {
            return string.IsNullOrEmpty(内容);
        }

        /// <summary>
        /// 将字符串重复指定的次数。
        /// </summary>
        public static string 重复(this string 内容, int 次数)
        {
            return string.Concat(Enumerable.Repeat(内容, 次数));
        }

        /// <summary>
        /// 将字符串写入跟踪输出，并原样返回。
        /// </summary>
        public static string Trace(this string 内容)
        {
            System.Diagnostics.Trace.WriteLine(内容);
            return 内容;
        }

        /// <summary>
        /// 以路径的方式处理字符串。
        /// </summary>
        public static PathString AsPathString(this string 路径)
        {
            return new PathString(路径);
        }

        /// <summary>
        /// 以HTML代码的方式处理字符串。
        /// </summary>
        public static HtmlString AsHtmlString(this string 内容)
        {
            return new HtmlString(内容);
        }

        /// <summary>
        /// 以网址的方式处理字符串。
        /// </summary>
        public static UriString AsUriString(this string 网址)
        {
            return new UriString(网址);
        }
    }
}
