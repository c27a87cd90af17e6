// 替身：外部 Core 库中网站文件索引，只含 Center 调用到的成员；可序列化为XML。
using System.Collections.Generic;
using Core.项目;

namespace Core
{
    /// <summary>
    /// 网站文件索引：文件映射列表与首页信息。
    /// </summary>
    public class ResourcesFileIndex
    {
        /// <summary>
        /// 文件映射列表。
        /// </summary>
        public List<ResourcesFile> ResourcesFileList { get; set; } = new List<ResourcesFile>();

        /// <summary>
        /// 首页网址。
        /// </summary>
        public string Homepage { get; set; }
    }
}
