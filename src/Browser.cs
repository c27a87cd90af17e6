/*
 * A form whose title is the given address, with a WebBrowser control filling the whole client
 * area; the form starts navigating to the address as soon as it is constructed.
 */
using System.Windows.Forms;

namespace 本地静态网站图片调整
{
    /// <summary>
    /// 程序的浏览器窗口，显示一个地址的内容。
    /// </summary>
    public class Browser : Form
    {
        /// <summary>
        /// 创建浏览器窗口并打开地址。
        /// </summary>
        /// <param name="地址">网址或文件路径。</param>
        public Browser(string 地址)
        {
            Text = 地址;
            var 浏览器 = new WebBrowser();
            浏览器.Dock = DockStyle.Fill;
            Controls.Add(浏览器);
            浏览器.Navigate(地址);
        }
    }
}
