// 替身：外部 Core 库中的文件编码识别，交由 UTF.Unknown 包识别字符集。
using System.IO;
using UtfUnknown;

namespace Core
{
    /// <summary>
    /// 识别文件的编码。
    /// </summary>
    public class IdentifyEncoding
    {
        /// <summary>
        /// 获取文件的编码名称；文件不存在、无法识别（可信度不足0.6）或只含ASCII字符时为 GB2312。
        /// </summary>
        /// <param name="文件">文件信息。</param>
        /// <returns>可供 <see cref="System.Text.Encoding.GetEncoding(string)"/> 使用的编码名称。</returns>
        public string GetEncodingName(FileInfo 文件)
        {
            if (!文件.Exists)
                return "GB2312";
            var 结果 = CharsetDetector.DetectFromFile(文件.FullName).Detected;
            if (结果 == null || 结果.Encoding == null || 结果.Confidence < 0.6 || 结果.EncodingName == "ascii")
                return "GB2312";
            return 结果.Encoding.WebName;
        }
    }
}
