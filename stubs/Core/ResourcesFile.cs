// 替身：外部 Core 库中的资源文件映射项，只含 Center 调用到的成员。
namespace Core.项目
{
    /// <summary>
    /// 资源文件映射项。
    /// </summary>
    public class ResourcesFile
    {
        /// <summary>
        /// 文件名称（相对于索引文件所在的目录）。
        /// </summary>
        public string Name { get; set; }
    }
}
