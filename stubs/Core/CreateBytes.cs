// 替身：外部 Core 库中的 multipart/form-data 请求体构造与上传，只含 Center 调用到的成员。
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using Core.Expand;

namespace Core
{
    /// <summary>
    /// 构造 multipart/form-data 请求体并上传。
    /// </summary>
    public class CreateBytes
    {
        readonly string 分界线 = "----------" + System.Guid.NewGuid().ToString("N");

        /// <summary>
        /// 构造一个表单字段的数据。
        /// </summary>
        public byte[] CreateFieldData(string 字段名, string 值)
        {
            return Encoding.UTF8.GetBytes("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n".FormatWith(分界线, 字段名, 值));
        }

        /// <summary>
        /// 构造一个文件字段的数据。
        /// </summary>
        public byte[] CreateFieldData(string 字段名, string 文件名, string 内容类型, byte[] 文件内容)
        {
            var 头部 = Encoding.UTF8.GetBytes("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n".FormatWith(分界线, 字段名, 文件名, 内容类型));
            var ms = new MemoryStream();
            ms.Write(头部, 0, 头部.Length);
            ms.Write(文件内容, 0, 文件内容.Length);
            ms.Write(new byte[] { 13, 10 }, 0, 2);
            return ms.ToArray();
        }

        /// <summary>
        /// 连接各字段的数据，并加上结束分界线，成为完整的请求体。
        /// </summary>
        public byte[] JoinBytes(ArrayList 字段数据列表)
        {
            var ms = new MemoryStream();
            foreach (byte[] 数据 in 字段数据列表)
                ms.Write(数据, 0, 数据.Length);
            var 结尾 = Encoding.UTF8.GetBytes("--" + 分界线 + "--\r\n");
            ms.Write(结尾, 0, 结尾.Length);
            return ms.ToArray();
        }

        /// <summary>
        /// 以 POST 方式上传请求体。
        /// </summary>
        /// <param name="地址">上传地址。</param>
        /// <param name="请求体">由 <see cref="JoinBytes"/> 构造的请求体。</param>
        /// <param name="响应数据">服务器响应的内容。</param>
        public void UploadData(string 地址, byte[] 请求体, out byte[] 响应数据)
        {
            var wc = new WebClient();
            wc.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + 分界线;
            响应数据 = wc.UploadData(地址, "POST", 请求体);
        }
    }
}
