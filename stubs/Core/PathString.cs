// 替身：外部 Core 库中以路径方式处理的字符串，只含 Center 调用到的成员。
using System.IO;

namespace Core.Expand
{
    /// <summary>
    /// 以路径方式处理的字符串。
    /// </summary>
    public class PathString
    {
        readonly string 路径;

        internal PathString(string 路径)
        {
            this.路径 = 路径;
        }

        /// <summary>
        /// 文件是否存在。
        /// </summary>
        public bool FileExists
        {
            get { return File.Exists(路径); }
        }

        /// <summary>
        /// 文件名称（含扩展名）。
        /// </summary>
        public string FileName
        {
            get { return Path.GetFileName(路径); }
        }

        /// <summary>
        /// 文件名称（不含扩展名）。
        /// </summary>
        public string FileNameWithoutExtension
        {
            get { return Path.GetFileNameWithoutExtension(路径); }
        }

        /// <summary>
        /// 扩展名（含“.”）。
        /// </summary>
        public string Extension
        {
            get { return Path.GetExtension(路径); }
        }

        /// <summary>
        /// 合并路径。
        /// </summary>
        public string Combine(string 子路径)
        {
            return Path.Combine(路径, 子路径);
        }
    }
}
