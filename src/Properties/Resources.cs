/*
 * Loads the embedded xx.png from this assembly and builds a new Bitmap on every read of xx.
 */
using System.Drawing;

namespace 本地静态网站图片调整.Properties
{
    /// <summary>
    /// 程序集内嵌的资源。
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 空白的占位图像。
        /// </summary>
        internal static Bitmap xx
        {
            get { return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("xx.png")); }
        }
    }
}
