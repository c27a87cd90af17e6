// 替身：外部 Core 库中的运行环境变量，只含 Center 调用到的成员。
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Core.变量
{
    /// <summary>
    /// 运行环境的信息。
    /// </summary>
    public static class 环境
    {
        /// <summary>
        /// 处理器的标识：由本机处理器的描述（厂商、型号、步进，或 Arm 的实现者、部件、版本与序列号）计算出的16位十六进制字符串。
        /// </summary>
        public static string CPU序列号
        {
            get
            {
                string[] 键名 = { "vendor_id", "cpu family", "model", "model name", "stepping", "CPU implementer", "CPU architecture", "CPU variant", "CPU part", "CPU revision", "Serial", "Hardware" };
                var 描述 = File.ReadLines("/proc/cpuinfo")
                    .Select(f => f.Split(new[] { ':' }, 2))
                    .Where(f => f.Length == 2 && 键名.Contains(f[0].Trim()))
                    .Select(f => f[0].Trim() + "=" + f[1].Trim())
                    .Distinct();
                var 散列 = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(string.Join("|", 描述)));
                return BitConverter.ToString(散列, 0, 8).Replace("-", "");
            }
        }
    }
}
