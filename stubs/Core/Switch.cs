// 替身：外部 Core 库中 Core.Expand 的条件选择，只含 Center 调用到的成员。
using System;
using System.Collections.Generic;

namespace Core.Expand
{
    /// <summary>
    /// 尚未给出返回值类型的条件选择。
    /// </summary>
    public class Switch<T>
    {
        readonly T 对象;

        internal Switch(T 对象)
        {
            this.对象 = 对象;
        }

        /// <summary>
        /// 条件成立时返回指定的值。
        /// </summary>
        public Switch<T, R> CaseReturn<R>(Func<T, bool> 条件, R 返回值)
        {
            return new Switch<T, R>(对象).CaseReturn(条件, 返回值);
        }
    }

    /// <summary>
    /// 条件选择：第一个成立的条件决定返回值，其后的条件不再求值。
    /// </summary>
    public class Switch<T, R>
    {
        readonly T 对象;
        bool 已匹配;

        internal Switch(T 对象)
        {
            this.对象 = 对象;
        }

        /// <summary>
        /// 选择的结果；没有条件成立时为默认值。
        /// </summary>
        public R ReturnValue { get; private set; }

        /// <summary>
        /// 条件成立时返回指定的值。
        /// </summary>
        public Switch<T, R> CaseReturn(Func<T, bool> 条件, R 返回值)
        {
            if (!已匹配 && 条件(对象))
            {
                已匹配 = true;
                ReturnValue = 返回值;
            }
            return this;
        }

        /// <summary>
        /// 对象等于指定值时返回指定的值。
        /// </summary>
        public Switch<T, R> CaseReturn(T 值, R 返回值)
        {
            return CaseReturn(f => EqualityComparer<T>.Default.Equals(f, 值), 返回值);
        }

        /// <summary>
        /// 没有条件成立时返回指定的值。
        /// </summary>
        public Switch<T, R> DefaultReturn(R 返回值)
        {
            return CaseReturn(f => true, 返回值);
        }
    }
}
