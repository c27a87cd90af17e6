// 替身：外部 Core 库中以网址方式处理的字符串，只含 Center 调用到的成员。
using System;

namespace Core.Expand
{
    /// <summary>
    /// 以网址方式处理的字符串。
    /// </summary>
    public class UriString
    {
        readonly string 网址;

        internal UriString(string 网址)
        {
            this.网址 = 网址;
        }

        /// <summary>
        /// 以本网址为基准，合并相对路径为绝对网址。
        /// </summary>
        public string CombineRelativePath(string 相对路径)
        {
            return new Uri(new Uri(网址), 相对路径).AbsoluteUri;
        }
    }
}
