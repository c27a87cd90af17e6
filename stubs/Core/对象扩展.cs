// 替身：外部 Core 库中 Core.Expand 的对象与序列扩展方法，只含 Center 调用到的成员。
using System;
using System.Collections.Generic;
using System.Linq;

namespace Core.Expand
{
    /// <summary>
    /// 对象与序列的扩展方法。
    /// </summary>
    public static class 对象扩展
    {
        /// <summary>
        /// 判断对象是否等于列表中的某一项。
        /// </summary>
        public static bool In<T>(this T 对象, params T[] 列表)
        {
            return 列表.Contains(对象);
        }

        /// <summary>
        /// 以比较方法判断对象是否与列表中的某一项相符。
        /// </summary>
        public static bool In<T>(this T 对象, Func<T, T, bool> 比较方法, params T[] 列表)
        {
            return 列表.Any(f => 比较方法(对象, f));
        }

        /// <summary>
        /// 对序列中的每一项执行操作。
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> 序列, Action<T> 操作)
        {
            foreach (var item in 序列)
                操作(item);
        }

        /// <summary>
        /// 以分隔符连接序列中的各项。
        /// </summary>
        public static string ExpandAndToString<T>(this IEnumerable<T> 序列, string 分隔符)
        {
            return string.Join(分隔符, 序列);
        }

        /// <summary>
        /// 以对象开始一个条件选择。
        /// </summary>
        public static Switch<T> Switch<T>(this T 对象)
        {
            return new Switch<T>(对象);
        }
    }
}
