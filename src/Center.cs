/*
 * Central static helper for a desktop tool that works on a locally saved copy of a website. It
 * sorts files into types by extension, reads and rewrites HTML, CSS and JavaScript files, and
 * changes links and visible text inside them. Most rewriting methods follow one pattern: collect
 * regex matches over the unedited text, then splice replacements into a working copy through
 * 替换内容片段, whose running offset keeps later match positions valid after earlier edits change the
 * length. The static constructor sets up the extension tables, temp and backup folders and URL
 * regexes before any member is used, and file-removing operations back files up first. It also
 * holds network helpers for downloading files, uploading images, deciding whether a site may be
 * cloned, and a background authorization check whose result gates advanced features.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Core.网站克隆器;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using Core;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Core.项目;
using System.Drawing;
using System.Collections;
using System.Net;
using Core.Expand;

namespace 本地静态网站图片调整
{
    /// <summary>
    /// 用于存放该程序用于全局的方法或属性。
    /// </summary>
    public static class Center
    {
        /// <summary>
        /// 文件格式枚举类型，用于判断提交的文件名称的文件格式属性。
        /// </summary>
        public enum 文件格式
        {
            ///<summary>
            /// 静态网页格式，例如*.htm、*.html。
            ///</summary>
            静态网页,
            ///<summary>
            /// 附属文件格式，例如*.css、*.js。
            ///</summary>
            附属,
            ///<summary>
            /// 图像文件格式，例如*.jpg、*.gif。
            ///</summary>
            图像,
            ///<summary>
            /// Flash动画格式。
            ///</summary>
            Flash动画,
            ///<summary>
            /// 未知格式。
            ///</summary>
            未知,
            ///<summary>
            /// 动态网页格式，例如*.asp、*.aspx、*.php、*.jsp。
            ///</summary>
            动态网页,
        }

        /// <summary>
        /// Operation code and flag values passed to the shell file-operation call in 删除文件到回收站,
        /// where they are combined to send a file to the recycle bin without a confirmation prompt.
        /// </summary>
        const int FO_DELETE = 3;
        const ushort FOF_NOCONFIRMATION = 0x0010;
        const ushort FOF_ALLOWUNDO = 0x0040;

        /// <summary>
        /// Backing field of CID; it stays null until b_DoWork builds it or a caller assigns it.
        /// </summary>
        private static string _CID;

        /// <summary>
        /// 临时文件目录。
        /// </summary>
        public static readonly string 临时文件目录;
        /// <summary>
        /// 文件备份目录。
        /// </summary>
        public static readonly string 文件备份目录;

        /// <summary>
        /// 加载失败时显示的替代图像。
        /// </summary>
        public static Bitmap 加载失败时显示的替代图像
        {
            get
            {
                // Read from the embedded resources on every access; nothing is cached in this
                // class.
                return Properties.Resources.xx;
            }
        }

        /// <summary>
        /// Backing store for 临时文件映射字典; created empty by the static constructor and replaceable
        /// through the public setter, and no method of this class reads or writes its entries.
        /// </summary>
        static Dictionary<string, string> _临时文件映射字典;

        /// <summary>
        /// 静态网页文件格式扩展名列表。
        /// </summary>
        public static readonly string[] 静态网页文件格式扩展名列表;
        /// <summary>
        /// 动态网页文件格式扩展名列表。
        /// </summary>
        public static readonly string[] 动态网页文件格式扩展名列表;
        /// <summary>
        /// 附属文件格式扩展名列表。
        /// </summary>
        public static readonly string[] 附属文件格式扩展名列表;
        /// <summary>
        /// 图像文件格式扩展名列表。
        /// </summary>
        public static readonly string[] 图像文件格式扩展名列表;
        /// <summary>
        /// Flash文件格式扩展名列表。
        /// </summary>
        public static readonly string[] Flash文件格式扩展名列表;
        /// <summary>
        /// 首页文件名称列表。
        /// </summary>
        public static readonly string[] 首页文件名称列表;
        /// <summary>
        /// 文件类型排序表，在文件列表排序的时候发挥作用。
        /// </summary>
        public static readonly List<string> 文件类型排序表;

        /// <summary>
        /// 网页或文件链接地址的匹配表达式。
        /// </summary>
        private static Regex Url匹配表达式;

        /// <summary>
        /// 整个字符串形式必须完全匹配的网页或文件链接地址的匹配表达式。
        /// </summary>
        private static Regex Url匹配表达式首尾约束形式;

        /// <summary>
        /// 执行静态构造函数。
        /// </summary>
        static Center()
        {
            // 初始化只读静态字段。
            临时文件目录 = Path.Combine(Path.GetTempPath(), Application.ProductName + Application.ProductVersion + "\\");
            // Both folder paths end with a backslash; the temp folder name joins product name and
            // version, while the backup folder sits under the user's Documents folder and uses the
            // product name alone, so every version shares one backup folder.
            文件备份目录 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Application.ProductName + "\\");
            // Extensions are stored lowercase and without the dot; 检验文件格式 prepends the dot and
            // compares them with the lowercased extension of a path.
            静态网页文件格式扩展名列表 = new string[] { "htm", "html", };
            // shtm and shtml are counted as dynamic pages, so the static-page rewriting methods
            // never touch them.
            动态网页文件格式扩展名列表 = new string[] { "asp", "aspx", "ascx", "ashx", "php", "jsp", "shtm", "shtml", "php3", "mspx", "cgi", };
            附属文件格式扩展名列表 = new string[] { "css", "js", };
            图像文件格式扩展名列表 = new string[] { "jpg", "jpe", "jpeg", "bmp", "png", "gif", "tiff", };
            Flash文件格式扩展名列表 = new string[] { "swf", };
            // Order matters: 排序网页文件信息列表 puts home pages first in this order, so 获取首页文件名 picks
            // index.htm over default.html when both exist.
            首页文件名称列表 = new string[] { "index.htm", "index.html", "default.htm", "default.html", };
            // Position in this list is the sort key used by 排序文件列表: images and Flash first, then
            // css and js; any extension not listed, html included, gets 999 and sorts last.
            文件类型排序表 = new List<string>(new string[]{"jpg", "jpe", "jpeg", "gif", "png", "bmp", "tiff", "swf",
            "css", "js",}
            );
            // Unanchored form: finds http or https addresses anywhere in text; the address part
            // stops at the first character outside the listed set, such as a quote, a space or a
            // closing parenthesis.
            Url匹配表达式 = new Regex(@"(?<协议>http|https)://(?<地址>[%\w\#\&\.\/\?=:\-_\|\+]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Anchored form, used when a whole attribute value must be one address and nothing
            // else.
            Url匹配表达式首尾约束形式 = new Regex(@"^(?<协议>http|https)://(?<地址>[%\w\#\&\.\/\?=:\-_\|\+]+)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            // Created empty here and filled only by 加载屏蔽主机数据, so the host-block checks see an
            // empty list until that has run.
            _屏蔽主机列表 = new List<string>();

            // 初始化可修改的静态字段。
            _临时文件映射字典 = new Dictionary<string, string>();

            // 创建文件备份目录。
            创建文件备份目录();
        }

        /// <summary>
        /// 客户端唯一标识符。
        /// </summary>
        public static string CID
        {
            get { return _CID; }
            set { _CID = value; }
        }

        /// <summary>
        /// 以IE浏览器打开目录内容。
        /// </summary>
        /// <param name="路径">文件或目录路径。</param>
        public static void 以IE浏览器打开(string 路径)
        {
            // Starts the external browser executable with the path as its argument; Process.Start
            // throws if the executable cannot be found.
            Process.Start("iexplore.exe", 路径);
        }

        /// <summary>
        /// 以记事本工具打开文件内容。
        /// </summary>
        /// <param name="路径">文件或目录路径。</param>
        public static void 以记事本打开(string 路径)
        {
            Process.Start("notepad.exe", 路径);
        }

        /// <summary>
        /// 向浏览器发送参数，通知本程序显示URL网址内容。
        /// </summary>
        /// <param name="Url">URL网址地址</param>
        public static void 以浏览器打开(string Url)
        {
            // The one-argument overload always copies, so Url must name an existing local file.
            以浏览器打开(Url, true);
        }

        /// <summary>
        /// 向浏览器发送参数，通知本程序显示URL网址内容；可以指定是否复制URL地址并转换其后缀名。
        /// </summary>
        /// <param name="Url">URL网址地址</param>
        /// <param name="复制并转换扩展名">如果是文件，则复制文件并转换文件的扩展名</param>
        public static void 以浏览器打开(string Url, bool 复制并转换扩展名)
        {
            string file;
            Browser b;
            if (复制并转换扩展名)
            {
                // The copy gets a new GUID name in the temp folder; that folder must already exist
                // (see 创建临时文件目录), because File.Copy does not create missing folders.
                file = 获取临时文件路径();
                // The extension is chosen from the source type so the viewer renders it: pages as
                // .html, css/js as .txt so they show as plain text, images as .jpg, Flash as .swf;
                // dynamic and unknown types get no extension. Example: style.css is copied to
                // <guid>.txt.
                switch (检验文件格式(Url))
                {
                    case 文件格式.静态网页:
                        file += ".html";
                        break;
                    case 文件格式.附属:
                        file += ".txt";
                        break;
                    case 文件格式.图像:
                        file += ".jpg";
                        break;
                    case 文件格式.Flash动画:
                        file += ".swf";
                        break;
                }
                // Copying leaves the original untouched; the temp copy is not deleted here and
                // stays until 删除临时文件目录 runs.
                File.Copy(Url, file);
                // ShowDialog blocks until the window closes, after which the form is disposed.
                b = new Browser(file);
                b.ShowDialog();
                b.Dispose();
                return;
            }
            // Without copying, Url is handed to Browser unchanged.
            b = new Browser(Url);
            b.ShowDialog();
            b.Dispose();
        }

        /// <summary>
        /// 获取临时文件路径。
        /// </summary>
        /// <returns></returns>
        public static string 获取临时文件路径()
        {
            // Builds a path only and creates no file; the result has no extension, which callers
            // such as 以浏览器打开 append themselves.
            return Path.Combine(临时文件目录, Guid.NewGuid().ToString());
        }

        /// <summary>
        /// 创建临时文件目录。
        /// </summary>
        public static void 创建临时文件目录()
        {
            // Does nothing when the folder already exists, so it can be called repeatedly.
            if (!Directory.Exists(临时文件目录))
            {
                Directory.CreateDirectory(临时文件目录);
            }
        }

        /// <summary>
        /// 删除临时文件目录。
        /// </summary>
        public static void 删除临时文件目录()
        {
            if (Directory.Exists(临时文件目录))
            {
                // Recursive delete removes every temp copy made by 以浏览器打开; it throws if a file
                // inside is still open.
                Directory.Delete(临时文件目录, true);
            }
        }

        /// <summary>
        /// 创建文件备份目录。
        /// </summary>
        public static void 创建文件备份目录()
        {
            if (!Directory.Exists(文件备份目录))
            {
                Directory.CreateDirectory(文件备份目录);
            }
        }

        /// <summary>
        /// 临时文件映射字典。
        /// </summary>
        public static Dictionary<string, string> 临时文件映射字典
        {
            get { return _临时文件映射字典; }
            set { _临时文件映射字典 = value; }
        }

        /// <summary>
        /// 序列化数据存储到XML文件中。
        /// </summary>
        /// <param name="对象">待存储到XML文件中的数据。</param>
        /// <param name="路径">XML文件的完整路径。</param>
        public static void 序列化对象为XML文件(object 对象, string 路径)
        {
            // The serializer is built from the runtime type of 对象, so a derived instance is
            // written with its own members; 对象 must not be null.
            XmlSerializer ser = new XmlSerializer(对象.GetType());
            // FileMode.Create truncates an existing file, and FileShare.ReadWrite lets other
            // handles keep the file open while it is rewritten.
            using (Stream fs = new FileStream(路径, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                ser.Serialize(fs, 对象);
        }

        /// <summary>
        /// 从XML文件中反序列化出数据。
        /// </summary>
        /// <param name="路径">XML文件的完整路径。</param>
        /// <typeparam name="类型">待序列化的类型。</typeparam>
        /// <returns>反序列化出的数据。</returns>
        static 类型 反序列化对象自XML文件<类型>(string 路径)
        {
            // Opens with ReadWrite sharing so the index can be read while another handle holds it.
            XmlSerializer ser = new XmlSerializer(typeof(类型));
            using (Stream fs = new FileStream(路径, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (XmlTextReader textReader = new XmlTextReader(fs))
            {
                // Normalization off keeps text whitespace and line breaks as stored; a null
                // XmlResolver stops the reader from fetching external DTDs or entities.
                textReader.Normalization = false;//对XmlTextReader整体进行属性赋值
                textReader.XmlResolver = null;
                // Deserialize throws InvalidOperationException when the XML does not fit 类型.
                return (类型)ser.Deserialize(textReader);
            }
        }

        /// <summary>
        /// 读取文件映射列表。
        /// </summary>
        /// <param name="映射列表文件路径">文件映射列表文件的完整路径。</param>
        /// <returns>文件映射列表。</returns>
        public static List<ResourcesFile> 读取文件映射列表(string 映射列表文件路径)
        {
            // Goes through 读取文件索引, so entries whose files no longer exist beside the index file
            // are already dropped.
            return 读取文件索引(映射列表文件路径).ResourcesFileList;
        }

        /// <summary>
        /// 存储文件映射列表到XML文件中。
        /// </summary>
        /// <param name="文件映射列表">待存储的文件映射列表。</param>
        /// <param name="映射列表文件路径">文件映射列表文件的完整路径。</param>
        public static void 存储文件映射列表(List<ResourcesFile> 文件映射列表, string 映射列表文件路径)
        {
            // The existing index is loaded first so fields other than the file list, such as
            // Homepage, are kept; a missing index file starts from a new ResourcesFileIndex.
            var files = 映射列表文件路径.AsPathString().FileExists ? 读取文件索引(映射列表文件路径) : new ResourcesFileIndex();
            files.ResourcesFileList = 文件映射列表;
            存储文件索引(files, 映射列表文件路径);
        }

        /// <summary>
        /// Single write point for the index file, shared by 存储文件映射列表 and 存储首页信息.
        /// </summary>
        private static void 存储文件索引(ResourcesFileIndex files, string 映射列表文件路径)
        {
            序列化对象为XML文件(files, 映射列表文件路径);
        }

        /// <summary>
        /// 获取(文件映射列表的)XML文件中的数据，以 <see cref="ResourcesFileIndex"/> 类型返回。
        /// </summary>
        /// <param name="映射列表文件路径">文件映射列表文件的完整路径。</param>
        /// <returns>(文件映射列表的)XML文件中的数据，以 <see cref="ResourcesFileIndex"/> 类型返回。</returns>
        public static Core.ResourcesFileIndex 读取文件索引(string 映射列表文件路径)
        {
            ResourcesFileIndex files = 反序列化对象自XML文件<Core.ResourcesFileIndex>(映射列表文件路径);
            // The list is pruned in place: each entry whose Name does not resolve to an existing
            // file in the index file's own folder is removed, so Name is taken as relative to that
            // folder.
            List<ResourcesFile> list = files.ResourcesFileList;
            // Iterates over a ToArray copy because removing items from the list while enumerating
            // it directly would throw.
            foreach (var item in list.ToArray())
                if (!File.Exists(Path.Combine(Path.GetDirectoryName(映射列表文件路径), item.Name)))
                    list.Remove(item);

            return files;
        }

        /// <summary>
        /// 更新文件内的引用链接地址。
        /// </summary>
        /// <param name="目录">目录地址</param>
        /// <param name="旧地址">旧的URL地址。</param>
        /// <param name="新地址">新的URL地址。</param>
        /// <returns>修改成功的文件数量。</returns>
        internal static int 更新文件内引用链接地址(string 目录, string 旧地址, string 新地址)
        {
            int n = 0;

            // Only the top level of 目录 is scanned; subfolders are not visited.
            foreach (string file in Directory.GetFiles(目录))
            {
                bool 是否为网页 = true;
                // Static pages get attribute-aware rewriting, css/js get plain-text rewriting, and
                // every other type is skipped by continue.
                switch (Center.检验文件格式(file))
                {
                    case Center.文件格式.静态网页: 是否为网页 = true; break;
                    case Center.文件格式.附属: 是否为网页 = false; break;
                    default: continue;
                }

                // Both reading and writing detect the encoding from the file's current bytes, so a
                // rewritten file keeps its encoding.
                string before = 读取文件内容(file);
                string after = 更新内容引用链接地址(before, 旧地址, 新地址, 是否为网页);

                // Only changed files are written and counted, so n is the number of modified
                // files, not of replaced links.
                if (before != after)
                {
                    写入文件内容(after, file);
                    ++n;
                }
            }

            return n;
        }

        /// <summary>
        /// 处理HTML标记属性项列表。
        /// </summary>
        /// <param name="内容">待处理的内容。</param>
        /// <param name="处理方式">处理方式。</param>
        private static void 处理HTML标记属性项列表(string 内容, HTML标记属性项处理 处理方式)
        {
            // Outer pattern takes each opening tag (anything after '<' not starting with '/',
            // comments and doctypes included) lazily up to the first '>'; Singleline lets a tag
            // span lines, and a '>' inside a quoted value ends the tag there.
            foreach (Match match in Regex.Matches(内容, @"<(?!/)(.+?)>", RegexOptions.Singleline))
            {
                // Finds name="value" and name='value' pairs; the backreference \1 makes the
                // closing quote match the opening one, so a value may contain the other quote
                // kind, while unquoted values are not seen.
                foreach (Match m in Regex.Matches(match.Groups[1].Value, @"(?<name>\w+)=([""'])(?<value>.*?)\1"))
                {
                    // Attribute match positions are relative to the tag's Groups[1], so callbacks
                    // add that group's Index to get a position in the whole content.
                    处理方式(m, match);
                }
            }
        }

        /// <summary>
        /// 规范化HTML内容。
        /// </summary>
        /// <param name="内容">待规范化的HTML内容。</param>
        /// <returns></returns>
        public static string 规范化HTML内容(string 内容)
        {
            // Adds double quotes around unquoted attribute values so that 处理HTML标记属性项列表, which
            // only sees quoted values, can find them afterwards. Example: <img src=a.jpg width=10>
            // becomes <img src="a.jpg" width="10">.
            var s = 内容;

            // One offset is shared across all tags because matches are taken from the unedited 内容
            // while edits land in s; each replacement adds exactly two characters, the quotes.
            int offset = 0;
            // Group 1 keeps the closing '>' so the inner lookahead can accept a value that ends
            // right before it.
            foreach (Match match in Regex.Matches(内容, @"<(?!/)(.+?>)", RegexOptions.Singleline))
            {
                // The lookbehind requires whitespace before the name, and values containing
                // quotes, whitespace or angle brackets are not matched; the lazy value ends at the
                // first following space or '>'.
                foreach (Match m in Regex.Matches(match.Groups[1].Value, @"(?<=\s)(?<property>\w+)=\s*(?<value>[^""'\s<>]+?)(?=[\s>])"))
                {
                    // Position is the match index within the tag group plus the group's index in
                    // the content. Example: src=a.jpg (9 characters) becomes src="a.jpg" (11), so
                    // the offset grows by 2 for every later splice.
                    替换内容片段(ref s, m.Value, @"{0}=""{1}""".FormatWith(m.Groups["property"], m.Groups["value"]), 索引位置: m.Index + match.Groups[1].Index, 索引修正值: ref offset);
                }
            }

            return s;
        }

        /// <summary>
        /// 更新内容引用链接地址。
        /// </summary>
        /// <param name="内容">文件内容。</param>
        /// <param name="旧地址">旧的URL地址。</param>
        /// <param name="新地址">新的URL地址。</param>
        /// <param name="是否为网页文件">是否为网页文件。</param>
        /// <returns>更新后的内容。</returns>
        private static string 更新内容引用链接地址(string 内容, string 旧地址, string 新地址, bool 是否为网页文件)
        {
            var s = 内容;
            string _t;

            // Pages are rewritten in two passes, quoted attribute values first and then the bodies
            // of style and script blocks; other files are handled as plain text in one pass.
            if (是否为网页文件)
            {
                int n;

                // The offset restarts at 0 for each pass because each pass matches against the
                // current s and its positions refer to that string.
                n = 0;
                // The lambda captures s and n, so each splice changes the string later callbacks
                // edit, while all matches were taken from the string passed in; the offset bridges
                // the two.
                处理HTML标记属性项列表(s, (p, c) =>
                {
                    var 链接地址 = 替换代码段内的地址(p.Groups["value"].Value, 旧地址, 新地址);
                    if (链接地址 != p.Groups["value"].Value)
                        替换内容片段(ref s, p.Groups["value"].Value, 链接地址, 索引位置: p.Groups["value"].Index + c.Groups[1].Index, 索引修正值: ref n);
                });

                n = 0;
                // Block matches come from s after the attribute pass, so their positions already
                // include those edits and n only tracks this pass's own length changes.
                foreach (Match MT in 获取代码与样式块匹配项(s))
                    if ((_t = 替换代码段内的地址(MT.Groups["code"].Value, 旧地址, 新地址)) != MT.Groups["code"].Value)
                        替换内容片段(ref s, MT.Groups["code"].Value, _t, MT.Groups["code"].Index, ref n);
            }
            else
                s = 替换代码段内的地址(s, 旧地址, 新地址);

            return s;
        }

        /// <summary>
        /// Replaces 旧地址, ignoring case, only where it starts right after whitespace, a quote, '(',
        /// '|', '=', '#' or the start of the text. Example: with a.jpg → b.jpg, url(a.jpg) becomes
        /// url(b.jpg) while ba.jpg is left alone.
        /// </summary>
        private static string 替换代码段内的地址(string 内容, string 旧地址, string 新地址)
        {
            var ss = 内容;

            int n = 0;
            foreach (Match mc in ss.RegexMatches(@"(?<=(\s|""|^|'|\(|\||=|#))" + 旧地址.进行正则表达式转义(), RegexOptions.IgnoreCase))
                替换内容片段(ref ss, mc.Value, 新地址, 索引位置: mc.Index, 索引修正值: ref n);

            return ss;
        }

        /// <summary>
        /// 检验文件格式。
        /// </summary>
        /// <param name="文件路径">文件名称。</param>
        /// <returns>文件格式枚举类型。</returns>
        public static 文件格式 检验文件格式(string 文件路径)
        {
            // Compares '.'+extension with Path.GetExtension of the lowercased path, so case is
            // ignored: Index.HTML returns 静态网页. Lists are tried in a fixed order and the first hit
            // wins; only the last extension counts, so x.css.bak, or a path with no extension,
            // returns 未知.
            if (静态网页文件格式扩展名列表.Any(f => ("." + f) == Path.GetExtension(文件路径.ToLower())))
                return 文件格式.静态网页;
            else
                if (附属文件格式扩展名列表.Any(f => ("." + f) == Path.GetExtension(文件路径.ToLower())))
                    return 文件格式.附属;
                else
                    if (图像文件格式扩展名列表.Any(f => ("." + f) == Path.GetExtension(文件路径.ToLower())))
                        return 文件格式.图像;
                    else
                        if (Flash文件格式扩展名列表.Any(f => ("." + f) == Path.GetExtension(文件路径.ToLower())))
                            return 文件格式.Flash动画;
                        else
                            if (动态网页文件格式扩展名列表.Any(f => ("." + f) == Path.GetExtension(文件路径.ToLower())))
                                return 文件格式.动态网页;
                            else
                                return 文件格式.未知;
        }

        /// <summary>
        /// 排序文件列表。
        /// </summary>
        /// <param name="iEnumerable">待排序的列表。</param>
        /// <returns>已排序的列表。</returns>
        internal static IEnumerable<string> 排序文件列表(IEnumerable<string> iEnumerable)
        {
            // Sorts by name, then re-sorts by the extension's position in 文件类型排序表; LINQ OrderBy is
            // stable, so files of equal rank keep name order. Example: b.css, a.jpg, a.css,
            // index.html gives a.jpg (0), a.css, b.css (8), index.html (999).
            return iEnumerable
                .OrderBy(f => f)
                .OrderBy(f =>
                {
                    // Empty names and names without an extension keep -1 and fall into the 999
                    // bucket; Substring(1) drops the dot, and the list lookup is case-sensitive,
                    // so .JPG also ranks 999.
                    int x = -1;
                    if (!f.IsNullOrEmpty())
                        if (!Path.GetExtension(f).IsNullOrEmpty())
                            x = 文件类型排序表.IndexOf(Path.GetExtension(f).Substring(1));
                    return x < 0 ? 999 : x;
                });
        }

        /// <summary>
        /// 排序文件列表。
        /// </summary>
        /// <param name="iEnumerable">待排序的列表。</param>
        /// <returns>已排序的列表。</returns>
        internal static IEnumerable<ResourcesFile> 排序文件列表(IEnumerable<ResourcesFile> iEnumerable)
        {
            // Same two-step ordering as the string overload, keyed on ResourcesFile.Name.
            return iEnumerable
                .OrderBy(f => f.Name)
                .OrderBy(f =>
                {
                    int x = -1;
                    if (!f.Name.IsNullOrEmpty())
                        if (!Path.GetExtension(f.Name).IsNullOrEmpty())
                            x = 文件类型排序表.IndexOf(Path.GetExtension(f.Name).Substring(1));
                    return x < 0 ? 999 : x;
                });
        }

        /// <summary>
        /// 读取文件内容。
        /// </summary>
        /// <param name="路径">文件路径。</param>
        /// <returns>文件的内容。</returns>
        public static string 读取文件内容(string 路径)
        {
            // The encoding name comes from IdentifyEncoding's inspection of the file;
            // Encoding.GetEncoding throws if the returned name is not one the runtime knows.
            return 读取文件内容(路径, Encoding.GetEncoding(new IdentifyEncoding().GetEncodingName(new FileInfo(路径))));
        }

        /// <summary>
        /// 读取文件内容。
        /// </summary>
        /// <param name="路径">文件路径。</param>
        /// <param name="编码格式">编码格式。</param>
        /// <returns>文件的内容。</returns>
        public static string 读取文件内容(string 路径, Encoding 编码格式)
        {
            // Reads the whole file into one string; this StreamReader constructor still honours a
            // byte order mark if the file starts with one.
            FileStream fs = new FileStream(路径, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs, 编码格式);
            string html内容 = sr.ReadToEnd();
            sr.Close();
            fs.Close();
            return html内容;
        }

        /// <summary>
        /// 写入文件内容。
        /// </summary>
        /// <param name="路径">文件路径。</param>
        /// <param name="内容">文件内容。</param>
        public static void 写入文件内容(string 内容, string 路径)
        {
            // The encoding is detected from the file as it is on disk before it is overwritten, so
            // a rewrite keeps the file's existing encoding.
            写入文件内容(内容, 路径, Encoding.GetEncoding(new IdentifyEncoding().GetEncodingName(new FileInfo(路径))));
        }

        /// <summary>
        /// 写入文件内容。
        /// </summary>
        /// <param name="路径">文件路径。</param>
        /// <param name="内容">文件内容。</param>
        /// <param name="编码">编码格式。</param>
        public static void 写入文件内容(string 内容, string 路径, Encoding 编码)
        {
            // FileMode.Create truncates the file, so the whole content is replaced by 内容.
            FileStream fs = new FileStream(路径, FileMode.Create, FileAccess.Write);
            StreamWriter w = new StreamWriter(fs, 编码);
            w.Write(内容);
            w.Close();
            fs.Close();
        }

        internal static object 获取Html标题(string HTML内容)
        {
            // Returns the trimmed text between the first <title> and </title>, ignoring case and
            // across lines; when no title exists the failed match's group value is an empty
            // string.
            Match m = Regex.Match(HTML内容, @"<title>(.+?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return m == null ? null : m.Groups[1].Value.Trim();
        }

        /// <summary>
        /// 获取指定目录内的网页文件信息列表。
        /// </summary>
        ///<param name="目录路径">待获取的目录路径。</param>
        ///<returns>文件信息列表。</returns>
        internal static List<FileInfo> 获取网页文件信息列表(string 目录路径)
        {
            // Static pages only; dynamic pages are left out.
            return 获取网页文件信息列表(目录路径, false);
        }

        /// <summary>
        /// 获取指定目录内的网页文件信息列表。
        /// </summary>
        /// <param name="目录路径">待获取的目录路径。</param>
        /// <param name="包含动态网页">是否包含动态网页。</param>
        /// <returns>文件信息列表。</returns>
        internal static List<FileInfo> 获取网页文件信息列表(string 目录路径, bool 包含动态网页)
        {
            List<FileInfo> files = new List<FileInfo>();
            Center.文件格式 gs;

            // Top-level files only; the final order comes from 排序网页文件信息列表, not from
            // Directory.GetFiles.
            foreach (string file in Directory.GetFiles(目录路径))
            {
                gs = Center.检验文件格式(file);
                if (gs == Center.文件格式.静态网页 || (包含动态网页 && gs == Center.文件格式.动态网页))
                    files.Add(new FileInfo(file));
            }

            // Home page files come first, the rest follow by size.
            return 排序网页文件信息列表(files);
        }

        /// <summary>
        /// 获取指定目录内的网页和附属文件信息列表。
        /// </summary>
        ///<param name="目录路径">待获取的目录路径。</param>
        ///<returns>文件信息列表。</returns>
        internal static List<FileInfo> 获取网页及附属文件信息列表(string 目录路径)
        {
            List<FileInfo> files = new List<FileInfo>();
            Center.文件格式 gs;

            foreach (string file in Directory.GetFiles(目录路径))
            {
                gs = Center.检验文件格式(file);
                // css and js files are listed with the pages, which lets link scans and reference
                // checks cover style sheets and scripts too.
                if (gs == Center.文件格式.静态网页 || gs == Center.文件格式.附属)
                    files.Add(new FileInfo(file));
            }

            return 排序网页文件信息列表(files);
        }

        /// <summary>
        /// 排序网页文件信息列表。
        /// </summary>
        /// <param name="s">待排序的网页文件信息列表。</param>
        /// <returns>已排序的网页文件信息列表。</returns>
        private static List<FileInfo> 排序网页文件信息列表(List<FileInfo> s)
        {
            // Result is the home pages in 首页文件名称列表 order, then every other file from smallest to
            // largest. Example: about.htm (5 KB), index.html, default.htm, a.css (1 KB) becomes
            // index.html, default.htm, a.css, about.htm.
            List<FileInfo> files = new List<FileInfo>();
            // Sorted once up front, so removing the home pages afterwards leaves the rest in size
            // order.
            List<FileInfo> 剩余的文件 = s.OrderBy(f => f.Length).ToList();

            foreach (FileInfo file in s)
                if (首页文件名称列表.Any(d => d == file.Name.ToLower()))
                {
                    files.Add(file);
                    // Remove finds the same FileInfo instance because both lists hold the same
                    // objects.
                    剩余的文件.Remove(file);
                }

            List<string> strings = 首页文件名称列表.ToList();
            files = files.OrderBy(f => strings.IndexOf(f.Name.ToLower())).ToList();
            files.AddRange(剩余的文件);

            return files;
        }

        /// <summary>
        /// 判定文件名称是否是首页文件。
        /// </summary>
        /// <param name="文件名">待判定的文件名。</param>
        /// <returns>判定结果。</returns>
        internal static bool 判定是否为首页文件(string 文件名)
        {
            // Compares the lowercased name with the list, so only a bare name works: a full path
            // ending in index.html returns false.
            return 首页文件名称列表.Any(f => f == 文件名.ToLower());
        }

        /// <summary>
        /// 打开应用程序或文件。
        /// </summary>
        /// <param name="路径">应用程序或文件的路径。</param>
        public static void 打开程序或文件(string 路径)
        {
            // Hands the path to the shell, which opens it with its associated program.
            Process.Start(路径);
        }

        /// <summary>
        /// 更新文件转向链接
        /// </summary>
        /// <param name="保留列表">需要修改链接地址的文件列表。</param>
        /// <param name="转向字典">链接地址转向字典。</param>
        /// <returns>修改的文件数量。</returns>
        internal static int 更新文件转向链接(List<FileInfo> 保留列表, Dictionary<FileInfo, FileInfo> 转向字典)
        {
            int n = 0;// 修改的文件数量。
            string readAll, s;
            foreach (FileInfo file in 保留列表)
            {
                readAll = 读取文件内容(file.FullName);
                s = readAll;

                // Each redirect works on the output of the previous one, in descending order of
                // the old files' sizes (FileInfo.Length), and only bare file names are swapped,
                // not paths.
                foreach (FileInfo 旧文件 in 转向字典.Keys.OrderByDescending(q => q.Length))
                    s = 更新内容引用链接地址(s, 旧文件.Name, 转向字典[旧文件].Name, 检验文件格式(file.Name) == 文件格式.静态网页);

                // Rewrites and counts a file only when something changed.
                if (s != readAll)
                {
                    写入文件内容(s, file.FullName);
                    ++n;
                }

                // Pumps the UI message loop between files so the window keeps responding during a
                // long run on the UI thread.
                Application.DoEvents();
            }

            return n;
        }

        /// <summary>
        /// 去除首尾空白，然后去除首尾占位符，以防去除过度。
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string 去除首尾空白及占位符(this string s)
        {
            // Trims whitespace, strips at most one &nbsp; from each end, and repeats while that
            // changes anything; matching of &nbsp; is case-sensitive. Example: " &nbsp;&nbsp;Hi
            // &nbsp;" → "&nbsp;Hi " → "Hi".
            string 结果 = s.Trim();
            if (结果.StartsWith("&nbsp;"))
                结果 = 结果.Substring("&nbsp;".Length);
            if (结果.EndsWith("&nbsp;"))
                结果 = 结果.Substring(0, 结果.Length - "&nbsp;".Length);

            // Recursion stops once a pass removes no &nbsp;; comparing with s.Trim() means
            // whitespace alone never triggers another pass.
            return 结果 != s.Trim() ? 结果.去除首尾空白及占位符() : 结果;
        }

        /// <summary>
        /// 获取网页表面文字匹配项
        /// </summary>
        /// <param name="内容"></param>
        /// <returns></returns>
        public static List<Match> 获取网页表面文字匹配项(string 内容)
        {
            // Visible text is any run between '>' and '<'; script and style blocks are masked
            // first so their contents are not picked up.
            string source = 内容;
            // Masking keeps the length unchanged, so the returned match positions line up with the
            // unmasked content, which 替换内容 relies on.
            source = 替换代码块为占位符(source, @"script");
            source = 替换代码块为占位符(source, @"style");

            List<Match> 表面文字列表 = new List<Match>();
            string 表面文字;
            // The lazy [^<>]+? between '>' and '<' takes each text node whole, since it cannot
            // cross a tag.
            foreach (Match m in source.RegexMatches(@">([^<>]+?)<"))
            {
                表面文字 = m.Groups[1].Value.去除首尾空白及占位符();
                // Keeps nodes with two or more characters after removing spaces and &nbsp;, so
                // single characters such as | separators are dropped; the stored Match still holds
                // the untrimmed text.
                if (!表面文字.IsNullOrEmpty() && 表面文字.Length > 1)
                    表面文字列表.Add(m);
            }

            return 表面文字列表;
        }

        public static string 替换代码块为占位符(string 内容, string 代码块标签名)
        {
            string source = 内容;
            // Each <tag ...>...</tag> block becomes a comment of exactly the same length: the 7
            // characters of <!-- and --> plus Length-7 stars. Example: <script>x</script> (18
            // characters) becomes <!-- + 11 stars + -->.
            foreach (Match m in 内容.RegexMatches(@"<{0}(.*?>.*?)</{0}>".FormatWith(代码块标签名), RegexOptions.Singleline | RegexOptions.IgnoreCase))
                source = source.Replace(m.Value, @"<!--{0}-->".FormatWith("*".重复(m.Value.Length - 7)));
            return source;
        }

        /// <summary>
        /// 检验内容中是否引用文件。
        /// </summary>
        /// <param name="内容">文件内容。</param>
        /// <param name="文件路径">文件路径。</param>
        /// <param name="是否为网页">是否为网页。</param>
        /// <returns>检验的结果。</returns>
        public static bool 检验内容中是否引用文件(string 内容, string 文件路径, bool 是否为网页)
        {
            // For pages, true only if a quoted attribute value equals the path exactly, ignoring
            // case: src="a.jpg" matches a.jpg, but src="img/a.jpg" or url(a.jpg) inside a style
            // block does not. For other files any case-insensitive substring occurrence counts.
            string _文件路径 = 文件路径.ToLower();
            if (是否为网页)
            {
                bool 是否包含 = false;
                处理HTML标记属性项列表(内容, (p, e) =>
                {
                    if (p.Groups["value"].Value.ToLower() == _文件路径)
                        是否包含 = true;
                });
                return 是否包含;
            }
            else
                return 内容.ToLower().IndexOf(_文件路径) >= 0;
        }

        /// <summary>
        /// 替换字符串内容的部分片段。
        /// </summary>
        /// <param name="内容">字符串内容。</param>
        /// <param name="旧字符串">片段的旧内容。</param>
        /// <param name="新字符串">片段的新内容。</param>
        /// <param name="索引位置">索引位置。</param>
        /// <param name="索引修正值">索引修正值。</param>
        public static void 替换内容片段(ref string 内容, string 旧字符串, string 新字符串, int 索引位置, ref int 索引修正值)
        {
            // Cuts the old text's length at 索引位置 + 索引修正值 without checking its content, inserts the
            // new text, and adds the length change to the offset. Example: replacing "a.jpg" (5)
            // at 10 with "photo.jpg" (9) sets the offset to 4, so a match found at 30 is spliced
            // at 34; splices must come in ascending position order.
            内容 = 内容.Remove(索引位置 + 索引修正值, 旧字符串.Length);
            内容 = 内容.Insert(索引位置 + 索引修正值, 新字符串);
            索引修正值 = 索引修正值 + (新字符串.Length - 旧字符串.Length);
        }

        /// <summary>
        /// 查找并替换内容。
        /// </summary>
        /// <param name="内容">内容。</param>
        /// <param name="替换字典">查找并替换的字典。</param>
        /// <returns>替换后的内容。</returns>
        public static string 替换内容(string 内容, Dictionary<Match, string> 替换字典)
        {
            // Each key's Groups[1] gives the text and position to replace; entries with null or
            // empty values are skipped and the value is trimmed before insertion. The running
            // offset assumes the keys come in ascending position order, and the callers here add
            // matches in document order.
            string 结果 = 内容;
            int offsetDelta = 0;

            foreach (Match item in 替换字典.Keys)
                if (!替换字典[item].IsNullOrEmpty())
                    替换内容片段(ref 结果, item.Groups[1].Value, 替换字典[item].Trim(), item.Groups[1].Index, ref offsetDelta);

            return 结果;
        }

        /// <summary>
        /// 替换网页文件内容。
        /// </summary>
        /// <param name="替换字典">内容替换字典。</param>
        /// <param name="是否限定索引位置">是否限定索引位置。如果不限定索引位置，则根据<paramref name="替换字典"/>中的键去匹配当前文本，相同的地方一律替换。</param>
        /// <param name="文件路径列表">文件路径列表</param>
        /// <returns>处理的文件个数。</returns>
        internal static int 替换网页文件表面文字内容(Dictionary<Match, string> 替换字典, bool 是否限定索引位置, params FileInfo[] 文件路径列表)
        {
            int 涉及文件量 = 0;
            string readAll, s;
            Dictionary<Match, string> mc;

            foreach (FileInfo fi in 文件路径列表)
            {
                readAll = 读取文件内容(fi.FullName);
                s = readAll;

                // With fixed positions the matches' indexes are used directly, so they must come
                // from the same text being edited.
                if (是否限定索引位置)
                    s = 替换内容(s, 替换字典);
                else
                {
                    // Otherwise the file's own visible-text matches are built and each is paired
                    // with the value of the first key whose cleaned text is equal; a key whose
                    // text is " Home " thus replaces every visible Home node in each file.
                    mc = new Dictionary<Match, string>();
                    foreach (Match m in 获取网页表面文字匹配项(s))
                    {
                        var ts = m.Groups[1].Value.去除首尾空白及占位符();
                        if (!ts.IsNullOrEmpty())
                        {
                            // Both sides are compared after removing whitespace and &nbsp;, and
                            // only the first equal key is used when several share the text.
                            var q = 替换字典.Keys.FirstOrDefault(d => d.Groups[1].Value.去除首尾空白及占位符() == ts);
                            if (q != null)
                                mc.Add(m, 替换字典[q]);
                        }
                    }
                    s = 替换内容(s, mc);
                }

                if (s != readAll)
                {
                    ++涉及文件量;
                    写入文件内容(s, fi.FullName);
                }
            }

            return 涉及文件量;
        }

        /// <summary>
        /// 替换网页文件内容。
        /// </summary>
        /// <param name="原字符串片段">查找的字符串。</param>
        /// <param name="新字符串片段">替换的字符串。</param>
        /// <param name="文件信息列表">文件信息列表。</param>
        /// <returns></returns>
        internal static int 替换网页文件源代码(string 原字符串片段, string 新字符串片段, params FileInfo[] 文件信息列表)
        {
            int 涉及文件量 = 0;
            string readAll, after;

            foreach (FileInfo fi in 文件信息列表)
            {
                readAll = 读取文件内容(fi.FullName);
                // Plain replacement of every occurrence, case-sensitive, across the whole source
                // including tags and scripts; both fragments are trimmed, and an old fragment that
                // is empty after trimming makes String.Replace throw.
                after = readAll.Replace(原字符串片段.Trim(), 新字符串片段.Trim());

                if (after != readAll)
                {
                    写入文件内容(after, fi.FullName);
                    ++涉及文件量;
                }
            }

            return 涉及文件量;
        }

        /// <summary>
        /// 生成Url列表。
        /// </summary>
        /// <param name="操作目录"></param>
        /// <returns></returns>
        internal static List<UrlInfo> 生成Url列表(string 操作目录)
        {
            List<UrlInfo> 查找到的地址集合 = new List<UrlInfo>();
            string readAll;
            Dictionary<int, string> 内容引用链接地址转位置字典;
            UrlInfo 链接信息;

            // Scans the folder's pages and css/js files in the home-page-first order given by
            // 获取网页及附属文件信息列表.
            foreach (FileInfo f in Center.获取网页及附属文件信息列表(操作目录))
            {
                readAll = 读取文件内容(f.FullName);
                // Keys are positions, so the same address at several positions appears several
                // times; repeats are folded below.
                内容引用链接地址转位置字典 = 获取内容Url索引字典(readAll, 检验文件格式(f.FullName) == 文件格式.静态网页);
                foreach (int item in 内容引用链接地址转位置字典.Keys)
                {
                    // Addresses are compared trimmed and lowercased; the first file that mentions
                    // an address becomes its source, and later repeats are skipped.
                    string t = 内容引用链接地址转位置字典[item].Trim().ToLower();
                    if (查找到的地址集合.Any(z => z.Url == t)) continue;
                    // Blocked or unparsable addresses are dropped.
                    if (检测是否为屏蔽网址(t)) continue;

                    链接信息 = new UrlInfo(t, f.FullName);
                    // 更新链接信息 receives the full content of the file the address was found in.
                    链接信息.更新链接信息(readAll);
                    查找到的地址集合.Add(链接信息);
                }
            }
            return 查找到的地址集合;
        }

        /// <summary>
        /// 检测是否为屏蔽网址。
        /// </summary>
        /// <param name="网址"></param>
        /// <returns></returns>
        public static bool 检测是否为屏蔽网址(string 网址)
        {
            // True for addresses to ignore: a host on a fixed list, an address starting with one
            // of a fixed set of prefixes (compared in lower case), or a string the Uri constructor
            // rejects; relative paths such as img/a.jpg make it throw and so count as blocked.
            try
            {
                Uri uri = new Uri(网址);
                if (uri.Host.ToLower().In("www.w3c.org", "www.popub.net", "api.51ditu.com"))
                    return true;
                if (网址.Trim().ToLower().In((a, b) => a.StartsWith(b.ToLower()),
                    "http://schemas.microsoft.com/intellisense/ie5",
                    "http://www.macromedia.com/go/getflashplayer",
                    "http://go.microsoft.com/fwlink/?linkid=",
                    "http://www.macromedia.com/shockwave/download/index.cgi?P1_Prod_Version=ShockwaveFlash",
                    "http://fpdownload.macromedia.com/pub/shockwave/cabs/flash/swflash.cab",
                    "http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab"))
                    return true;
                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 获取内容Url索引字典。
        /// </summary>
        /// <param name="内容"></param>
        /// <param name="是否为网页"></param>
        /// <returns></returns>
        public static Dictionary<int, string> 获取内容Url索引字典(string 内容, bool 是否为网页)
        {
            // Maps each found address's start position in 内容 to its text.
            Dictionary<int, string> dictionary = new Dictionary<int, string>();

            if (是否为网页)
            {
                // In pages, a quoted attribute value that is exactly one http(s) address is
                // recorded whole and the embedded search is skipped for it.
                处理HTML标记属性项列表(内容, (p, c) =>
                {
                    if (Url匹配表达式首尾约束形式.IsMatch(p.Groups["value"].Value))
                    {
                        dictionary.Add(p.Groups["value"].Index + c.Groups[1].Index, p.Groups["value"].Value);
                        return;
                    }

                    foreach (Match m in p.Groups["value"].Value.RegexMatches(@"http://.+?\.({0})(?!\.)".FormatWith(图像文件格式扩展名列表.Concat(Flash文件格式扩展名列表).Concat(附属文件格式扩展名列表).ExpandAndToString("|"))))
                    {
                        dictionary.Add(m.Index + p.Groups["value"].Index + c.Groups[1].Index, m.Value);
                    }
                });

                // 以匹配网页文件中 css、js 部分的内容
                foreach (Match m in 获取代码与样式块匹配项(内容))
                {
                    // Inside style and script bodies the unanchored address regex is used; the
                    // indexer rather than Add means a position already recorded is overwritten
                    // instead of throwing.
                    foreach (Match mc in Url匹配表达式.Matches(m.Groups["code"].Value))
                    {
                        dictionary[mc.Index + m.Groups["code"].Index] = mc.Value;
                    }
                }
            }
            else
            {
                // For non-page files every http(s) address anywhere in the text is recorded.
                foreach (Match m in Url匹配表达式.Matches(内容))
                {
                    dictionary.Add(m.Index, m.Value);
                }
            }

            return dictionary;
        }

        /// <summary>
        /// 获取代码与样式块匹配项。
        /// </summary>
        /// <param name="内容">内容。</param>
        /// <returns></returns>
        private static IEnumerable<Match> 获取代码与样式块匹配项(string 内容)
        {
            // Matches each style or script element; \1 makes the closing tag match the opening
            // one, group code is the body between the tags, and the options let blocks span lines
            // in any case.
            return 内容.RegexMatches(@"<(style|script)(.*?)>(?<code>.*?)</\1>", RegexOptions.IgnoreCase | RegexOptions.Singleline).Cast<Match>();
        }

        /// <summary>
        /// 替换文件中的超链接地址。
        /// </summary>
        /// <param name="文件信息"></param>
        /// <param name="替换字典"></param>
        /// <returns></returns>
        internal static bool 替换文件中的超链接地址(FileInfo 文件信息, Dictionary<string, string> 替换字典)
        {
            string readAll = 读取文件内容(文件信息.FullName);

            string re = readAll;
            Dictionary<int, string> 链接字典 = 获取内容Url索引字典(re, 检验文件格式(文件信息.FullName) == 文件格式.静态网页);
            int n = 0;
            // Positions are visited in ascending order, which the running offset of 替换内容片段
            // requires.
            foreach (int item in 链接字典.Keys.OrderBy(k => k))
            {
                // The replacement dictionary is keyed by trimmed lowercase addresses, the same
                // normalization 生成Url列表 applies before creating UrlInfo entries.
                string f = 链接字典[item].Trim().ToLower();
                // The untrimmed original text is what gets cut out, so its full length, spaces
                // included, is replaced.
                if (替换字典.Keys.Contains(f))
                    替换内容片段(ref re, 链接字典[item], 替换字典[f], item, ref n);
            }

            // Writes back only when a link changed; the result says whether the file was
            // rewritten.
            if (readAll != re)
            {
                写入文件内容(re, 文件信息.FullName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取资源所属页面。
        /// </summary>
        /// <param name="资源文件路径">资源文件路径。<para>注意需要是绝对路径。</para></param>
        /// <returns></returns>
        internal static string 获取资源所属页面(string 资源文件路径)
        {
            // Looks only in the resource's own folder, static pages first (OrderByDescending on a
            // bool puts true first), then css/js.
            FileInfo[] fileInfoList = 获取网页及附属文件信息列表(Path.GetDirectoryName(资源文件路径)).OrderByDescending(d=>检验文件格式(d.FullName) == 文件格式.静态网页).ToArray();
            foreach (FileInfo fi in fileInfoList)
            {
                string readAll = 读取文件内容(fi.FullName);
                // Matches the bare file name: an exact attribute value in pages, a substring in
                // css/js.
                if (检验内容中是否引用文件(readAll, Path.GetFileName(资源文件路径), 检验文件格式(fi.FullName) == 文件格式.静态网页))
                    return 检验文件格式(fi.FullName) == 文件格式.静态网页 ? fi.FullName : 获取资源所属页面(fi.FullName);
            }
            return null;
        }

        /// <summary>
        /// 从页面中获取图像网址。
        /// </summary>
        /// <param name="网页内容"></param>
        /// <returns></returns>
        public static string 从页面中获取图像网址(string 网页内容)
        {
            // Takes the first http: address after value= in an input element whose text contains
            // direct-url, up to the next double quote; with no match the group value is an empty
            // string.
            return 网页内容.RegexMatch(@"<input.+?direct-url.+?value=.+?(http:.+?)""", RegexOptions.IgnoreCase).Groups[1].Value;
        }

        static DateTime NavTime;
        /// <summary>
        /// Cached HTML of the upload page; 上传图片并获取网址 reads hidden form values and the form action
        /// from it, so 初始化上传环境 must run first.
        /// </summary>
        static string 上传页HTML内容;

        /// <summary>
        /// 初始化上传环境。
        /// </summary>
        public static void 初始化上传环境()
        {
            // The page is downloaded again when more than two minutes have passed since NavTime.
            if (DateTime.Now.Subtract(NavTime).TotalMinutes > 2)
                上传页HTML内容 = new System.Net.WebClient().DownloadString(@"http://tinypic.com/");
        }

        /// <summary>
        /// 上传图片并获取网址。
        /// </summary>
        /// <param name="图片文件完整路径">例如 "c:\picture\pic0.png"。</param>
        /// <returns>图片的网址。</returns>
        public static string 上传图片并获取网址(string 图片文件完整路径)
        {
            byte[] 文件数据;
            FileStream fs = new FileStream(图片文件完整路径, FileMode.Open, FileAccess.Read, FileShare.Read);

            string contentType = "application/octet-stream";

            // The whole file is copied into memory byte by byte, into an array sized from the
            // stream length.
            文件数据 = new byte[fs.Length];
            BinaryReader r = new BinaryReader(fs);
            for (long i = 0; i < fs.Length; i++)
                文件数据[i] = r.ReadByte();
            r.Close();
            fs.Close();

            // Builds a multipart form body with CreateBytes: fixed text fields, two values scraped
            // from the cached upload page, and the file data last.
            CreateBytes cb = new CreateBytes();
            System.Collections.ArrayList qs = new System.Collections.ArrayList();
            qs.Add(cb.CreateFieldData("file_type", "image"));
            qs.Add(cb.CreateFieldData("dimension", "1600"));
            qs.Add(cb.CreateFieldData("MAX_FILE_SIZE", "500000000"));
            qs.Add(cb.CreateFieldData("shareopt", "true"));
            qs.Add(cb.CreateFieldData("action", "upload"));
            qs.Add(cb.CreateFieldData("video-settings", "sd"));
            qs.Add(cb.CreateFieldData("domain_lang", "en"));
            // Both scraped values are found by name or id in the cached page's input elements, and
            // Trace is applied to each before it is sent.
            qs.Add(cb.CreateFieldData("upk", 上传页HTML内容.RegexMatch(@"<input.+?name.+?upk.+?value=[""'](.+?)[""']", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value.Trace()));
            qs.Add(cb.CreateFieldData("UPLOAD_IDENTIFIER", 上传页HTML内容.RegexMatch(@"<input.+?id.+?uid.+?value=[""'](.+?)[""']", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value.Trace()));
            qs.Add(cb.CreateFieldData("the_file", 图片文件完整路径, contentType, 文件数据));

            byte[] requestBody = cb.JoinBytes(qs);

            byte[] 响应数据;

            // Posts to the action address of the form marked uploadForm in the cached page; the
            // response bytes come back through the out parameter.
            cb.UploadData(上传页HTML内容.RegexMatch(@"<form[^>]+?action=[""']([^>]*?)[""'][^>]+?uploadForm[^>]+?>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups[1].Value.Trace()
                    , requestBody, out 响应数据);

            // The response is decoded as UTF-8 whatever charset the server declares.
            string page = UTF8Encoding.UTF8.GetString(响应数据);

            // The first link in the response leads to a page for the uploaded image; that page is
            // downloaded and 从页面中获取图像网址 pulls the direct image address from it.
            string imagePageUrl = page.RegexMatch(@"<a.+?href=.+?(http:.+?)""", RegexOptions.IgnoreCase).Groups[1].Value.Trace();
            return 从页面中获取图像网址(new WebClient().DownloadString(imagePageUrl));
        }

        /// <summary>
        /// 将文件备份到文件备份目录中。
        /// </summary>
        /// <param name="文件路径">被备份的文件路径。</param>
        internal static void 备份文件(string 文件路径)
        {
            // Copies as name_yyMMddHHmmssffff.ext into the backup folder, e.g. a.jpg becomes a_
            // plus a 16-digit timestamp plus .jpg; File.Copy throws if a backup with that exact
            // name already exists.
            File.Copy(文件路径, Path.Combine(Center.文件备份目录, Path.GetFileNameWithoutExtension(文件路径) + "_" + DateTime.Now.ToString("yyMMddHHmmssffff") + Path.GetExtension(文件路径)));
        }

        /// <summary>
        /// 计算英文覆盖率。
        /// </summary>
        /// <param name="内容"></param>
        /// <returns></returns>
        public static double 计算英文覆盖率(string 内容)
        {
            // Fraction of characters, after lowercasing, that are ASCII letters a–z; null or empty
            // gives 0. Example: "Hello, 世界" has 5 letters in 9 characters, about 0.56.
            if (内容.IsNullOrEmpty()) return 0;
            char[] e = "qwertyuiopasdfghjklzxcvbnm".ToCharArray();
            int x = 0;
            内容.ToLower().ToCharArray().ForEach(f =>
            {
                if (f.In(e))
                    ++x;
            });

            // Multiplying by 1d forces floating-point division.
            return x * 1d / 内容.Length;
        }

        /// <summary>
        /// 检验网页性质。
        /// </summary>
        /// <param name="文件路径"></param>
        /// <returns></returns>
        internal static 网页内容性质 检验网页性质(string 文件路径)
        {
            // A dynamic extension decides the result before the file is read.
            if (Center.检验文件格式(文件路径) == 文件格式.动态网页)
                return 网页内容性质.动态页;
            string html = 读取文件内容(文件路径);
            string title = html.AsHtmlString().GetTitle();
            // A page whose title is exactly this text counts as invalid.
            if (title == "无法找到该页")
                return 网页内容性质.无效页;
            // Body text is checked only when the title is missing or at least 60% letters; a title
            // mostly in Chinese therefore always yields 常规.
            if (title.IsNullOrEmpty() || 计算英文覆盖率(title) >= 0.6)
            {
                StringBuilder sb = new StringBuilder();
                Center.获取网页表面文字匹配项(html).ForEach(f => { sb.Append(f.Groups[1].Value); });
                // All visible text is joined and the page is English when that text is also at
                // least 60% letters.
                if (计算英文覆盖率(sb.ToString()) >= 0.6) return 网页内容性质.英文页;
            }
            return 网页内容性质.常规;
        }

        /// <summary>
        /// 网页内容性质。
        /// </summary>
        public enum 网页内容性质
        {
            /// <summary>
            /// 常规
            /// </summary>
            常规,
            /// <summary>
            /// 无法找到该页
            /// </summary>
            无效页,
            /// <summary>
            /// 英文页
            /// </summary>
            英文页,
            /// <summary>
            /// 动态页
            /// </summary>
            动态页
        }

        /// <summary>
        /// A candidate counts as a duplicate of 文件 when its size differs by less than 512 bytes,
        /// its title is identical, and every non-blank visible text of 文件 also appears, trimmed,
        /// somewhere in the candidate; 文件 itself is skipped by full path.
        /// </summary>
        internal static IEnumerable<FileInfo> 获取重复的网页文件列表(FileInfo 文件, List<FileInfo> 对比文件列表)
        {
            var ret = new List<FileInfo>();
            string a, b;
            List<Match> aWords, bWords;
            bool isAllInclude;
            foreach (var fi in 对比文件列表)
            {
                if (文件.FullName == fi.FullName) continue;
                // The size check runs first so files that cannot match are never read; e.g. 10,000
                // and 10,600 bytes differ by 600 and are skipped.
                if (Math.Abs(文件.Length - fi.Length) >= 512) continue;
                a = 读取文件内容(fi.FullName);
                b = 读取文件内容(文件.FullName);
                if (a.AsHtmlString().GetTitle() != b.AsHtmlString().GetTitle()) continue;

                aWords = 获取网页表面文字匹配项(a);
                bWords = 获取网页表面文字匹配项(b);
                isAllInclude = true;
                // Containment is one-way: 文件's texts must be in the candidate, while extra text in
                // the candidate does not matter.
                foreach (Match m in bWords)
                {
                    var ts = m.Groups[1].Value.Trim();
                    if (ts.IsNullOrEmpty()) continue;
                    if (!aWords.Any(w => w.Groups[1].Value.Trim() == ts))
                    {
                        isAllInclude = false;
                        break;
                    }
                }
                if (isAllInclude)
                    ret.Add(fi);
            }

            return ret;
        }

        /// <summary>
        /// 替换为无意义的文字。
        /// </summary>
        /// <param name="原文"></param>
        /// <returns></returns>
        public static string 替换为无意义的文字(string 原文)
        {
            // Character substitution: each character of 原文 found in the first table is replaced by
            // the character at the same index in the second table, and characters not in the first
            // table are copied unchanged.
            var s = "2457813jkruvyzdxfJKRUVYZDXF阿啊哎哀唉埃挨癌矮蔼艾爱隘碍氨庵鞍俺岸按暗肮昂凹熬拗袄傲奥澳懊八巴叭扒吧芭疤捌笆拔跋把靶坝爸罢霸掰白百柏摆败拜扳般颁斑搬伴扮拌绊瓣邦帮梆绑榜膀蚌傍棒谤磅包苞胞褒雹饱堡抱豹暴爆卑杯悲碑贝狈备背倍被惫焙辈奔笨崩绷泵蹦逼荸鼻匕比彼秕笔鄙币必毕闭庇毙痹蓖辟弊碧蔽壁避臂璧蝙鞭贬扁匾便变遍辨辩辫彪膘憋鳖别瘪彬滨缤濒鬓冰兵丙秉柄饼禀并病拨波玻剥脖菠播伯驳泊勃舶渤搏膊薄跛簸卜补哺捕不布步怖埠簿擦猜财裁睬踩参残蚕惭惨灿仓沧苍舱操糙曹槽草侧厕层蹭叉杈插茬茶察碴衩岔差拆柴豺掺搀馋缠蝉铲阐颤昌猖肠尝偿常敞畅倡唱抄钞超巢朝嘲潮吵炒扯彻撤澈尘臣忱沉辰陈晨闯衬趁铛撑呈承城乘惩澄橙逞秤吃嗤痴弛池驰迟持匙尺侈齿耻斥赤翅充虫崇抽仇绸畴愁稠筹酬丑臭初除厨锄雏橱础储楚处触矗揣川穿船喘串囱疮窗床创吹炊垂捶锤春椿纯唇淳醇蠢戳绰祠瓷慈磁雌此次刺赐从匆葱聪丛凑粗醋簇窜篡崔催摧脆悴粹翠存寸搓撮挫措锉错搭达答瘩打呆歹代带待怠贷袋逮戴丹担耽胆掸旦但诞弹淡蛋氮裆挡党荡刀叨岛倒捣祷蹈到悼盗稻得德灯蹬等邓凳瞪低堤嘀滴敌涤笛嫡底抵弟帝第缔蒂掂颠碘佃甸垫玷惦淀奠殿刁叼碉雕吊钓调掉爹跌谍叠碟蝶丁叮盯钉顶鼎定锭丢冬董懂冻洞都兜斗抖陡蚪豆逗痘督读牍独堵赌睹妒杜肚度渡镀端短段断缎锻堆队对兑吨敦墩蹲盹囤盾钝顿哆夺踱朵垛躲堕舵惰跺讹俄鹅蛾额扼恶饿愕遏噩鳄恩而尔耳饵贰乏伐罚阀筏帆番凡矾烦樊反犯泛饭贩坊芳防妨肪仿纺放飞啡菲肥匪诽吠废沸肺费吩纷芬氛坟焚粉份奋忿愤粪丰枫封疯峰锋蜂冯逢缝讽凤奉佛否夫麸孵敷伏凫扶芙拂俘浮符袱幅福辐蝠抚甫斧俯脯辅腐父付妇负附咐复赴副傅富赋缚腹覆该改丐钙盖溉干甘杆肝柑竿秆赶敢感橄冈刚岗纲肛缸钢港杠羔高膏篙糕搞稿镐戈疙哥胳鸽割搁歌阁革葛蛤隔各给根跟耕羹埂耿梗弓供宫恭蚣躬巩汞拱共贡勾沟钩狗苟垢够估咕姑孤沽菇辜箍古谷骨鼓固故雇瓜刮寡卦挂褂乖拐怪观官冠棺贯惯灌罐光逛归龟规闺硅瑰轨诡鬼刽柜贵桂跪滚棍郭锅果裹过哈孩海亥骇害酣憨含函涵寒韩罕喊汉汗旱悍捍焊憾撼翰夯杭蒿毫豪嚎壕好浩耗呵喝禾何和河核荷盒褐赫鹤黑嘿痕很狠恨哼恒横衡轰哄烘红宏洪虹鸿侯喉猴吼后厚候乎呼忽弧狐壶湖葫糊蝴虎唬互沪华哗滑猾画桦怀徊淮槐坏还缓幻宦唤换涣患焕痪荒慌皇凰黄惶煌蝗蟥恍晃谎幌灰恢挥辉徽茴蛔悔汇讳绘诲贿晦秽惠毁慧昏荤浑魂混豁火或货获祸惑霍讥击叽饥圾肌鸡迹唧积绩畸箕稽激吉级即极急疾棘嫉辑籍几己挤脊计纪妓忌际剂季既济继寂寄祭鲫冀夹佳枷嘉荚颊甲贾钾驾架假嫁稼奸尖坚歼间肩艰兼监煎拣俭柬茧捡减剪检碱见剑贱涧舰渐溅践鉴箭江姜将浆僵缰疆讲奖桨蒋匠降酱郊娇浇骄胶椒焦蕉礁角侥狡绞饺矫脚搅剿缴叫轿较窖酵阶皆秸揭节劫杰洁结捷截竭她姐解戒芥届界诫借巾斤津筋襟仅紧谨锦尽劲近晋浸禁京经茎荆惊晶睛兢鲸井阱颈警径竞竟敬靖境静窘纠鸠揪九久灸玖韭旧臼疚救就舅拘驹鞠菊橘沮举矩句巨拒炬俱剧惧据距锯聚捐鹃卷倦绢眷决诀绝觉倔掘爵嚼君均钧菌俊峻骏竣咖卡揩凯慨楷刊勘堪坎砍看慷糠扛抗炕拷烤铐靠坷苛科棵颗磕蝌壳咳可渴克课肯垦恳啃吭坑空孔恐控抠扣寇枯哭窟苦库裤酷夸垮挎胯跨块筷宽款筐狂旷矿框眶亏盔窥葵魁傀愧溃坤昆捆困扩括阔廓垃拉啦喇腊蜡辣来莱赖癞兰拦栏蓝澜篮览揽缆榄懒烂滥郎狼廊琅榔朗浪捞牢唠老姥潦涝烙酪勒雷垒蕾儡肋泪累擂棱楞冷厘梨狸离莉犁漓璃黎篱李里哩鲤厉立吏丽利励沥隶俐荔栗砾粒痢雳俩帘怜莲廉镰敛脸练炼恋良凉梁粮粱亮谅辆晾量辽僚寥嘹撩缭燎镣瞭咧劣烈猎裂邻林临淋琳磷鳞凛檩吝躏伶灵岭玲凌铃陵翎菱蛉零龄令另溜刘琉硫馏榴瘤柳龙咙胧笼聋隆窿垄拢娄搂篓陋漏露卢庐芦炉颅卤虏鲁赂鹿滤碌驴吕侣铝屡缕履虑率绿氯峦卵乱掠抡仑伦沦轮论罗啰萝逻锣箩骡螺裸洛骆落妈麻蟆马玛蚂骂吗埋买迈麦脉蛮馒瞒满曼幔慢蔓忙芒盲茫莽猫毛矛茅锚铆茂冒貌么没枚玫眉梅楣煤霉每妹昧媚闷氓萌朦檬猛蒙锰孟梦咪弥迷谜糜靡米眯泌觅秘蜜眠绵棉免勉娩冕缅苗描瞄秒渺藐妙庙灭蔑民皿闽悯敏鸣铭螟命谬摸馍摹模膜摩磨蘑魔抹末沫茉陌莫寞漠墨默谋某母亩牡姆拇木沐牧募墓幕睦慕暮穆拿哪那纳娜钠捺乃奶奈耐男难囊挠恼闹呐呢馁嫩尼泥你拟昵逆匿溺腻捻撵碾念娘酿鸟尿捏聂镊孽宁拧狞柠凝泞牛扭纽钮农浓脓奴努怒疟虐暖挪诺懦糯欧殴鸥呕偶藕趴爬耙帕怕徘派湃潘攀判叛盼畔乓庞旁螃胖抛刨咆炮袍跑泡胚陪赔沛佩喷盆砰烹朋彭棚硼蓬鹏澎篷膨捧碰批坯披劈霹疲啤脾匹屁僻譬偏篇翩骗漂飘瓢撇拼贫乒平评凭坪苹屏瓶萍坡泼颇婆迫破魄剖仆扑铺菩葡蒲朴圃浦普瀑七妻柒凄栖戚欺嘁漆齐奇歧祈脐崎畦骑旗鳍乞岂启起迄弃泣契砌荠掐恰洽千迁牵铅谦签前钱钳乾潜黔浅遣谴欠嵌歉呛枪腔强墙抢悄跷敲锹乔侨荞桥憔瞧巧俏峭窍翘撬切茄且怯窃亲侵钦芹秦禽勤擒寝青氢轻倾卿清蜻晴擎顷穷琼丘秋蚯囚求岖驱屈蛆躯趋渠取娶去趣圈全泉拳痊犬劝缺瘸却雀确鹊裙群然燃染瓤嚷壤攘让饶扰绕惹热仁忍刃认纫韧扔仍绒茸溶蓉榕熔冗柔揉蹂肉如儒蠕乳辱褥蕊锐瑞闰润若弱撒洒飒萨塞腮赛叁伞散桑嗓丧搔骚臊扫嫂色涩瑟森僧沙纱刹砂傻啥煞霎筛晒山删杉衫珊陕苫扇善擅膳赡伤裳晌上捎梢烧稍勺芍少哨奢赊舌蛇舍射涉赦申伸身呻绅深神沈审婶肾甚渗慎升声牲胜笙甥绳圣盛剩尸失师虱诗施狮湿十什石识拾蚀史矢使始驶屎士氏世侍势恃拭柿适逝释嗜誓守寿受兽授瘦抒叔枢殊梳淑疏舒蔬秫赎熟暑黍署鼠蜀薯曙束述树竖恕庶数墅漱刷耍衰摔甩帅蟀拴栓涮双霜爽谁税睡吮顺瞬烁硕嗽丝私思斯嘶撕死寺伺似饲肆松耸讼宋诵送颂艘苏酥俗诉肃素速宿粟塑溯酸蒜算虽随髓岁祟遂碎隧穗孙损笋唆梭嗦缩琐它塌塔踏蹋胎台抬苔太汰泰贪摊滩瘫坛昙谈痰谭潭檀坦袒毯叹炭探碳汤唐堂棠塘搪膛糖倘淌躺烫趟涛掏滔逃桃陶淘萄讨套特疼腾誊藤剔梯踢啼提蹄屉剃涕惕替添田恬甜填舔挑条笤跳贴铁帖厅听廷亭停蜓挺艇彤桐铜瞳统捅桶筒痛偷头透凸秃突徒途屠土吐兔颓腿退蜕褪吞臀托拖脱驮驼鸵妥椭拓唾娃挖洼蛙瓦袜歪弯湾豌丸完顽宛挽晚婉惋碗腕汪亡王往枉妄忘旺望危威偎微薇巍违桅唯维伟伪尾纬苇委萎卫未味畏胃尉谓喂猬蔚慰魏温瘟纹蚊吻紊稳翁嗡瓮涡窝蜗沃卧握乌污呜巫诬无吴芜梧蜈午伍坞武侮捂鹉舞勿误悟晤雾夕吸希昔牺悉惜晰犀稀溪锡熄熙嬉膝蟋习席袭媳洗徙铣喜细隙虾瞎匣侠峡狭暇辖霞吓夏仙先纤掀锨弦贤咸涎舷衔嫌显险宪陷馅羡献腺相香厢湘镶祥翔享想向象像橡削宵消萧硝箫嚣淆晓孝肖哮效笑啸些楔歇蝎协邪胁挟斜谐携泄泻卸屑谢懈蟹芯辛欣锌薪衅兴猩腥刑邢形型醒杏姓幸凶兄匈汹胸雄熊修羞朽秀绣袖锈须虚需徐许旭序叙恤畜绪续酗婿絮嗅蓄轩宣喧玄悬旋漩选癣炫靴薛穴雪血勋熏寻巡旬驯循汛迅逊殉压呀押鸦鸭牙芽蚜崖涯衙哑雅亚讶咽烟淹腌蔫延严岩沿炎盐阎蜒颜檐奄衍掩演厌砚唁艳验谚堰焰雁燕央殃秧鸯扬羊阳杨洋仰养氧痒样漾夭吆妖腰邀肴姚窑谣摇遥咬舀要耀椰爷也冶野叶夜掖液谒腋伊衣依壹揖夷宜姨胰遗疑乙以蚁倚椅义亿忆议亦屹异役抑邑绎奕疫益谊逸意溢肄毅翼因阴姻茵殷吟淫引蚓隐瘾莺婴缨樱鹦鹰盈荧莹萤营蝇赢颖映哟佣拥庸永咏泳勇涌蛹踊优忧幽悠尤由犹油又右幼佑诱迂淤予余鱼渔隅愉逾愚榆舆与宇屿羽雨玉吁芋郁狱浴域欲喻寓御裕遇愈豫冤鸳渊园原圆袁援缘猿辕远怨愿约岳钥悦跃粤越云匀耘允陨孕晕酝韵蕴杂砸灾栽宰再咱攒暂赞赃脏葬遭糟凿早枣蚤澡藻灶皂造噪燥躁则择泽贼怎曾增憎赠喳渣扎轧闸铡眨乍诈栅炸榨斋摘宅窄债寨沾毡粘瞻斩盏崭占战栈绽蘸张彰樟涨掌丈仗帐杖胀账障昭沼召兆赵罩遮折哲辙者这浙蔗贞针侦珍斟榛诊枕疹阵振震争征怔挣狰睁筝蒸拯整郑症之支汁芝吱枝知肢脂蜘执侄直职植殖止只旨纸指趾至志帜治挚秩掷窒智滞稚忠终盅衷肿种仲众重州舟洲粥轴肘帚咒宙昼皱骤朱株诸猪蛛竹烛逐拄煮嘱住助贮驻柱著蛀铸抓爪砖转赚撰妆庄桩壮状撞追椎锥坠缀赘谆卓拙捉灼茁浊酌啄着琢仔姿滋籽姊紫滓自宗棕踪纵走奏揍卒族诅阻祖钻嘴罪醉尊遵昨左坐做錒皚噯藹靄愛嬡曖璦礙諳鵪銨骯鰲媼襖奧驁鈀罷壩擺唄敗頒鈑絆幫綁謗鎊剝齙飽鴇鮑鵯貝狽備輩鋇憊賁錛繃筆畢閉嗶蓽鉍幣潷篳斃蹕籩貶緶辮辯變颮鏢飆驃鑣鰾鱉別癟儐濱瀕繽鑌擯殯臏髕鬢檳餅缽撥餑鈸鉑駁鵓蘗鈽補財參驂殘慚蠶慘黲燦倉傖滄蒼艙側廁惻層鍤剎詫釵儕蠆覘摻攙嬋禪蟬纏讒饞蕆諂鏟闡囅懺顫倀閶鯧萇腸嘗償悵暢鈔硨徹陳塵諶磣齔櫬襯讖撐檉蟶鐺棖鋮懲騁鴟癡馳遲恥齒飭熾沖蟲銃綢儔幬疇籌躊讎廚鋤雛櫥躕儲礎絀處觸釧瘡闖創愴錘純鶉綽輟齪鶿賜囪從蓯蔥樅聰驄叢湊輳攛躥竄鹺銼錯噠達韃帶紿貸鄲擔殫癉簞撣膽誕彈憚襠擋黨讜碭蕩島搗禱盜燾燈鄧鐙鏑滌敵糴覿詆墑締諦顛巔癲鈿墊鯛釣調諜鰈疊釘頂錠丟銩鶇凍崠竇獨瀆櫝牘犢讀黷賭篤鍍緞鍛斷籪兌隊對懟鐓噸躉鈍頓燉奪鐸綞墮訛鋨額鵝惡堊軛餓諤閼鍔顎鶚鱷鮞鴯爾鉺餌邇貳罰閥琺釩煩礬販飯鈁魴紡飛緋鯡誹費廢鐨紛墳僨憤奮糞楓瘋鋒豐灃馮縫諷鳳麩紱紼鳧輻輔撫訃負婦復賦駙縛鮒賻鰒釓該賅鈣蓋尷桿稈趕紺贛岡剛綱鋼崗戇睪縞鎬誥鋯紇擱鴿閣鎘鉻給賡綆鯁亙宮龔鞏貢溝鉤緱夠詬覯鴣轂鶻詁鈷鵠蠱錮鴰剮掛詿鰥觀貫慣摜鸛獷規媯閨鮭龜歸軌匭詭貴劊劌鱖袞滾緄輥鯀咼堝鍋蟈幗摑槨過鉿駭韓釬漢頷絎頏顥灝訶閡頜闔鶴橫轟紅葒閎鴻黌訌鱟壺鶘滸芐滬華嘩鏵驊畫樺懷壞環鍰繯緩奐喚換渙煥瘓鯇黃鰉謊揮暉琿詼輝匯毀賄誨噦澮薈諱檜燴穢繢繪葷閽渾餛諢鈥貨禍獲鑊嘰緝璣積擊磯績雞譏饑躋齏羈級極輯幾擠蟣紀茍計跡際劑薊嚌濟覬鯽繼霽鱭驥夾浹鎵郟莢蛺鋏頰賈鉀駕戔堅間監箋緘縑艱殲鶼鰹韉揀減筧戩儉撿檢瞼繭鹼見漸劍澗賤踐諫餞檻濺艦鑒漿韁蔣槳獎講將絳醬嬌澆膠鮫驕鷦絞腳僥鉸餃撟矯繳攪較嶠轎階癤訐結節詰潔頡鮚屆誡巹僅盡緊錦謹饉勁晉縉藎燼覲贐荊涇莖經鯨驚剄頸凈弳徑逕脛痙靚靜競坰糾鳩鬮廄舊鷲鋦駒舉櫸齟詎鉅劇據窶鋸屨颶懼鵑鐫錈雋絹決玨絕譎覺鈞皸駿凱剴塏愷鍇鎧愾龕堿闞鈧閌銬軻鈳顆緙課錁騍墾懇鏗摳庫褲嚳塊儈鄶噲獪膾寬髖誆誑貺鄺壙曠礦纊窺虧巋匱憒潰蕢簣聵饋錕鯤閫擴闊臘蠟來崍徠淶萊錸睞賚賴瀨癩籟嵐藍闌襤攔瀾籃蘭斕欄讕鑭懶覽攬欖纜濫爛瑯鋃閬撈嘮嶗癆鐒銠澇鰳縲鐳誄壘淚貍縭離蘺籬驪鱺鸝鋰鯉邐鱧蒞厲勵癘隸嚦壢櫟瀝礪藶麗櫪礫糲蠣儷酈躒轢靂倆漣蓮奩憐褳簾鐮鰱璉斂臉襝蘞煉練殮瀲戀涼糧魎諒輛遼繚鐐鷯釕獵鄰臨轔鱗稟凜廩檁藺躪鈴綾鯪齡靈欞嶺劉瀏鎦餾騮綹鷚龍嚨瀧蘢朧櫳瓏礱籠聾隴壟攏婁僂嘍蔞耬螻髏嶁摟簍瘺鏤嚕擼盧壚廬瀘蘆櫨爐臚艫轤顱鱸鸕鹵虜魯擄櫓氌淥祿賂輅濾轆鷺閭櫚驢呂侶屢鋁褸縷綠慮孌孿巒攣欒臠灤鑾鸞亂鋝掄侖倫圇淪綸輪論腡羅鏍騾玀蘿邏欏籮鑼犖駱濼嘸媽嬤馬瑪螞嘜榪罵嗎買脈麥勱邁顢瞞饅鰻蠻滿縵謾鏝貓錨鉚沒鎂門捫鍆悶燜懣夢錳瞇謎彌禰獼羋覓冪謐綿緬緲廟滅緡閔黽閩憫銘鳴繆謬麼謨饃歿鏌驀謀畝鉬吶納鈉難撓蟯鐃惱鬧訥餒鈮鯢擬膩鯰輦攆釀鳥裊蔦隉嚙聶鎳囁躡鑷寧嚀擰獰檸聹濘紐鈕農儂噥濃膿駑釹瘧儺諾歐毆甌謳鷗嘔慪漚蹣龐拋皰賠轡噴鵬紕鈹羆駢諞騙縹飄貧嬪顰評憑蘋釙潑頗撲鋪鏷樸鐠棲榿頎齊臍騎騏蘄蠐鰭豈啟綺訖棄磧薺牽僉鉛慳遷謙簽騫鈐鉗蕁錢淺潛繾譴塹槧嗆戧槍錆蹌鏘鏹強墻嬙薔檣搶羥熗磽鍬繰蹺喬僑蕎橋譙殼誚竅翹愜篋鍥竊親寢鋟欽撳氫傾輕鯖頃煢窮瓊鰍巰賕詘嶇趨軀驅鴝齲闃覷詮輇銓顴綣勸卻愨確闋闕鵲讓蕘橈饒嬈擾繞熱紉軔韌飪認絨嶸蠑銣縟銳閏潤灑颯薩鰓賽毿傘糝顙喪繅騷掃嗇銫澀穡紗鎩鯊篩曬刪姍釤訕繕贍騸鱔傷殤觴燒賒厙懾灄紳詵審諗嬸瀋腎滲聲澠繩勝師獅詩濕釃塒蒔蝕識鰣駛貰勢弒軾鈰適謚釋壽綬獸書紓樞攄贖數豎樹帥閂駘賧綈靦鋌誒陜搟蜆鐔銚齦潁畬驏苧顓";
            var ss = "1369285wqichejkruWQICHEJKRU做座坐的资着着着桌准的的洲周州重众的的钟的中中中置智致质治制志至指的的的的职值直知的之之的正整的的银音因意易的的业的的的的的想想响香相的线现的显鲜先夏的的的系的喜的席习的希的的的物务的的午五的的的的的的的的的文温味位的卫委维围为为为微的的往王一万的的的外的托的的的团土的的的的的统的的通的的的的铁的条天天体题提的的的的坦的态的一的他他他他的所的随虽算算速素的苏送松的的不的的司丝说说说顺的水谁双数树束术熟书的的首守手收的适是是是是是室的视势事事式示市世士始使史的实识时时时时石什十诗师的盛圣胜声生生生升甚神深身社设的的上上上上商的善山沙一森的的三赛塞萨若入如如一容日仍任认的人人人人的的然然群确的的的全趣去去的取曲区的的的碃请情清轻青琴亲且切强的的前千器汽气起起棋奇其期的七普的平品的片的的朋跑旁的的牌排拍的欧的的的的的的一一的年年年的的的的能能呢的以的的的的纳那那那内哪拿目木的的某的莫模的明名民的的的密秘米的的的们们们们门的美每没没么么毛的的满的的吗玛马的的洛罗论伦的律旅路录鲁的楼六留流刘另令领的临林的列料了了了了了量亮两良的练的联连例利的立历力理里里里李礼的的稜类的的的乐的的的兰莱来来来来拉的况快块的的口的的的课客的克可可科的的康看看开开卡的的的的据剧具巨句举局居就就就的的的久九的静境竟的景精睛的经京的进近的的的金今界介解的的的的结杰节街接教较叫的角的的奖讲将江渐健建见的间坚的架价家家加继济既际技纪记计己几集的的即级吉及激基迹机的河和和和何合的公工的高刚感的做座坐作作左一的的的组的足的总自自自字的的的资着着着桌准的的装的专著注助住属主的洲周州重众的的钟的中中中置智致质治制志至指的的的的职值直知的之之的正整的的的真珍这这这这者照的招的章张站战展增曾的的则的早的在在在在的的运云的的的的的的原园员元的的的语的与的余于于右又有有有有友游油由优用用永拥影营英应印引银音因意易的的艺的义以以以已的的依的衣伊一一一一一的叶业的的的的的的的的的样样养洋阳的的的研的的的的的的的的的的学学选宣续许需的须修的的的幸的型形行星兴信新的的的的的些的校的的的的的项向想想响香相的线现的显鲜先夏的的的系的喜的席习的希的的的物务的的午五的的的的的的的的的文温味位的卫委维围为为为微的的往王一万的的的外的托的的的团土的的的的的统的的通的的的的铁的条天天体题提的的的的坦的态的一的他他他他的所的随虽算算速素的苏送松的的的的的司丝说说说顺的水谁双数树束术熟书的的首守手收的适是是是是是室的视势事事式示市世士始使史的实识时时时时石什十诗师的盛圣胜声生生生升甚神深身社设的的上上上上商的善山沙一森的的三赛塞萨若入如如一容日仍任认的人人人人的的然然群确的的的全趣去去的取曲区的的的碃请情清轻青琴亲且切强的的前千器汽气起起棋奇其期的七普的平品的片的的朋跑旁的的牌排拍的欧的的的的的的一一的年年年的的的的能能呢的以的的的的纳那那那内哪拿目木的的某的莫模的明名民的的的密秘米的的的们们们们门的美每没没么么毛的的满的的吗玛马的的洛罗论伦的律旅路录鲁的楼六留流刘另令领的临林的列料了了了了了量亮两良的练的联连例利的立历力理里里里李礼的的稜类的的的乐的的的兰莱来来来来拉的况快块的的口的的的课客的克可可科的的康看看开开卡的的的的据剧具巨句举局居就就就的的的久九的静境竟的景精睛的经京的进近的的的金今界介解的的的的结杰节街接教较叫的角的的奖讲将江渐健建见的间坚的架价家家加继济既际技纪记计己几集的的即级吉及激基迹机的的的的的的的会会会的的的的皇的的的的的的的话画划化华花护的的的的候的的的红的的河和和和何合的号好好的汉的的的海的的的果国国国贵的的广光的的的的的的的的的的的的的的共的供功公工更跟根给各个个个个格革歌的的高刚感的的的的的的富副复的的付的府福夫否的的的份分的的的放房方范的的的凡的的发发的的的的的的的多多顿对对队的段的端度的读的都都动懂东定顶的的的的的典第第帝的地地地的的的登灯的的的的的德得得得道道到到到到的岛导的当当的但担单戴袋待带代大大大打答达的存的从的此词的创的窗船的的处的的出出出的的持的程城承成成称陈的车朝超的场常长产的的的层的的的参的彩采财才部步布的的的的博的波的并的的的表标遍的便的边的的的比本的的的的的的的报保宝包帮伴的办板般班的百的的把的巴八的的的按安的的的的的的的的富副复的的的德得得得道道到的岛导的当的但担单戴袋待带代大大打答达的存词的创的窗船的的处的的出的的持的程城承称陈的车的场常长产的层的参的彩采财才部步布的的的的博的波的并的的的表标遍的便的边的的的比本的的的的的的的报保宝包帮伴的办板般班的百的的把的巴八的的的按安的的的做座坐作作左一的的的组的足的总自自自字的的的资着着着桌准的的装的专著注助住属主的洲周州重众的的钟的中中中置智致质治制志至指的的的的职值直知的之之的正整的的的真珍这这这这者照的招的章张站战展增曾的的则的早的在在在在的的运云的的的的的的原园员元的的的语的与的余于于右又有有有有友游油由优用用永拥影营英应印引银音因意易的的艺的义以以以已的的依的衣伊一一一一一的叶业的的的的的的的的的样样养洋阳的的的研的的的的的的的的的的学学选宣续许需的须修的的的幸的型形行星兴信新的的的的的些的校的的的的的项向想想响香相的线现的显鲜先夏的的的系的喜的席习的希的的的物务的的午五的的的的的的的的的文温味位的卫委维围为为为微的的往王一万的的的外的托的的的团土的的的的的统的的通的的的的铁的条天天体题提的的的的坦的态的一的他他他他的所的随虽算算速素的苏送松的的的的的司丝说说说顺的水谁双数树束术熟书的的首守手收的适是是是是是室的视势事事式示市世士始使史的实识时时时时石什十诗师的盛圣胜声生生生升甚神深身社设的的上上上上商的善山沙一森的的三赛塞萨若入如如一容日仍任认的人人人人的的然然群确的的的全趣去去的取曲区的的的碃请情清轻青琴亲且切强的的前千器汽气起起棋奇其期的七普的平品的片的的朋跑旁的的牌排拍的欧的的的的的的一一的年年年的的的的能能呢的以的的的的纳那那那内哪拿目木的的某的莫模的明名民的的的密秘米的的的们们们们门的美每没没么么毛的的满的的吗玛马的的洛罗论伦的律旅路录鲁的楼六留流刘另令领的临林的列料了了了了了量亮两良的练的联连例利的立历力理里里里李礼的的稜类的的的乐的的的兰莱来来来来拉的况快块的的口的的的课客的克可可科的的康看看开开卡的的的的据剧具巨句举局居就就就的的的久九的静境竟的景精睛的经京的进近的的的金今界介解的的的的结杰节街接教较叫的角的的奖讲将江渐健建见的间坚的架价家家加继济既际技纪记计己几集的的即级吉及激基迹机的的的的的的的会会会的的的的皇的的的的的的的话画划化华花护的的的的候的的的红的的河和和和何合的号好好的汉的的的海的的的果国国国贵的的广光的的的的的的的的的的的的的的共的供功公工更跟根给各个个个个格革歌的的高刚感的的的的的的富副复的的付的府福夫否的的的份分的的的放房方范的的的凡的的发发的的的的的的的多多顿对对队的段的端度的读的都都动懂东定顶的的的的的典第第帝的地地地的的的登灯的的的的的德得得得道道到到到到的岛导的当当的但担单戴袋待带代大大大打答达的存的从的此词的创的窗船的的处的的出出出的的持的程城承成成称陈的车朝超的场常长产的的的层的的的参的彩采财才部步布的的的的博的波的并的的的表标遍的便的边的的的比本的的的的的的的报保宝包帮伴的办板般班的百的的把的巴八的的的按安的的的齦銚鐔蜆搟陜誒鋌靦綈賧駘閂帥樹紓書獸綬壽釋謚適飾鈰軾試弒勢貰視駛鰣識蝕實蒔塒時釃濕聲滲腎瀋嬸諗審詵紳觴殤傷鱔騸贍繕訕閃釤姍刪曬篩鯊鎩紗殺傘毿賽鰓薩颯灑潤閏銳軟縟銣蠑嶸榮絨認飪韌軔紉熱繞愨卻勸綣顴權銓輇詮覷闃齲鴝驅軀趨嶇詘區輕傾氫撳欽鋟寢親竊鍥篋愜翹竅誚殼譙橋蕎僑喬蹺繰鍬磽熗羥搶檣薔嬙墻強鏹鏘蹌錆鉗鈐騫簽謙遷慳鉛僉牽薺磧棄訖氣綺啟豈鰭蠐鐠譜樸鏷鋪撲頗潑釙蘋憑諞駢羆鈹紕鵬噴轡賠皰拋龐蹣盤漚慪嘔駑膿濃噥儂農鈕紐濘聹檸獰擰嚀寧鑷躡鳥釀攆輦鯰膩擬鯢鈮內難鈉納吶鉬畝謀驀鏌歿饃謨麼謬繆鳴銘憫閩黽閔廟緲緬綿冪覓羋獼禰彌謎瞇錳夢們懣燜悶鍆捫門鎂沒貿鉚錨貓鏝謾縵滿蠻鰻饅瞞顢邁賣勱麥脈買嗎罵榪嘜螞碼瑪馬嬤媽嘸濼駱犖絡鑼籮欏邏蘿玀騾鏍羅腡論輪綸淪圇倫侖掄鋝亂鸞鑾灤臠欒攣巒孿孌慮綠縷褸鋁屢侶呂驢櫚閭鷺轆濾錄輅賂祿淥陸氌櫓擄魯虜鹵鸕鱸顱轤艫臚爐櫨蘆瀘廬壚盧擼嚕鏤瘺簍摟嶁髏螻耬樓蔞嘍僂婁攏壟隴聾籠礱瓏櫳朧蘢瀧嚨龍鷚綹騮餾鎦瀏劉嶺領欞靈齡鯪綾鈴躪藺賃檁廩凜稟鱗轔臨鄰獵釕鷯鐐繚療遼輛諒魎兩糧涼戀瀲鏈殮練煉蘞襝臉斂璉鰱鐮簾聯褳憐奩蓮漣連倆靂轢躒酈儷蠣糲礫櫪麗藶礪瀝櫟壢嚦隸癘歷勵厲蒞鱧邐鯉禮鋰鸝鱺驪籬蘺離縭貍類淚壘誄鐳縲鰳樂澇銠鐒癆嶗嘮勞撈閬鋃瑯爛濫纜欖攬覽懶鑭讕欄斕蘭籃瀾攔襤闌藍嵐籟癩瀨賴賚睞錸萊淶徠崍來蠟臘闊擴閫鯤錕饋聵簣蕢潰憒匱巋虧窺纊礦曠壙鄺貺況誑誆髖寬膾獪噲鄶儈塊嚳褲庫摳鏗懇墾騍錁課緙顆鈳軻銬閌鈧闞堿龕愾鎧鍇愷塏剴凱開駿皸鈞軍覺譎絕玨決絹雋錈鐫鵑懼颶屨鋸窶據劇鉅詎齟櫸舉駒鋦鷲舊廄鬮鳩糾坰競鏡靜靚痙脛逕徑弳凈頸剄驚鯨經莖涇荊贐覲燼藎縉進晉勁饉謹錦緊盡僅巹誡屆鮚頡潔詰節結訐癤階轎嶠較攪繳矯撟餃鉸僥腳絞鷦驕鮫膠澆嬌醬絳將講獎槳蔣韁漿鑒艦濺檻餞鍵諫薦踐賤澗劍漸見鹼繭簡瞼檢撿儉戩筧減揀韉鰹鶼殲艱縑緘箋監間堅戔駕價鉀賈頰鋏蛺莢郟鎵浹夾驥鱭霽繼鯽覬濟嚌薊劑際跡記計茍紀蟣擠幾輯極級羈齏躋饑譏雞績磯擊積璣機緝嘰鑊獲禍貨鈥諢餛渾閽葷繪繢穢燴檜諱薈澮噦誨賄毀會匯輝詼琿暉揮謊鰉黃鯇瘓煥渙換喚奐緩繯鍰環還歡壞懷樺劃話畫驊鏵嘩華護滬芐戶滸鶘壺鱟訌黌鴻閎葒紅轟橫鶴賀闔頜閡訶灝顥號頏絎頷漢釬韓駭鉿過槨摑幗國蟈鍋堝咼鯀輥緄滾袞鱖劌劊貴詭匭軌歸龜鮭閨媯規獷廣鸛摜慣貫館觀鰥關詿掛剮鴰顧錮蠱鵠鈷詁鶻轂鴣購覯構詬夠緱鉤溝貢鞏龔宮亙鯁綆賡給鉻個鎘閣鴿擱紇鋯誥鎬縞睪戇崗鋼綱剛岡贛紺趕稈桿尷蓋鈣賅該釓鰒賻鮒縛駙賦復婦負訃撫輔輻鳧紼紱麩膚鳳諷縫馮灃豐鋒瘋楓風糞奮憤僨墳紛鐨廢費誹鯡緋飛訪紡魴鈁飯販礬煩釩琺閥罰發貳邇餌鉺爾鴯鮞兒鱷鶚顎鍔閼諤餓軛堊惡鵝額鋨訛墮綞鐸奪燉頓鈍躉噸鐓懟對隊兌籪斷鍛緞鍍篤賭黷讀犢牘櫝瀆獨竇棟崠動凍鶇東銩丟錠訂頂釘疊鰈諜調釣鯛墊電鈿點癲巔顛諦締墑遞詆覿糴敵滌鏑鐙鄧燈燾盜禱導搗島檔蕩碭讜黨擋襠當憚彈誕膽撣簞癉殫擔鄲單貸紿帶韃達噠錯銼鹺竄躥攛輳湊叢驄聰樅蔥蓯從囪賜鶿辭詞齪輟綽鶉純錘愴創闖瘡釧傳觸處絀礎儲躕櫥雛鋤廚芻讎躊籌疇幬儔綢銃寵蟲衝沖熾飭齒恥遲馳癡鴟騁懲鋮誠棖鐺蟶檉撐讖襯櫬齔稱磣諶塵陳徹硨車鈔暢悵廠場償嘗腸萇長鯧閶倀顫懺囅闡鏟諂蕆產饞讒纏蟬禪嬋攙摻覘蠆儕釵詫剎鍤層測惻廁側冊艙蒼滄傖倉燦黲慘蠶慚殘驂參財補鈽蘗鵓駁鉑鈸餑撥缽餅檳鬢髕臏殯擯鑌繽瀕濱儐賓癟別鱉鰾鑣驃飆鏢標颮變辯辮緶貶籩邊編蹕斃篳潷幣鉍蓽嗶閉畢筆繃錛賁憊鋇輩備狽貝鵯鮑報寶鴇飽齙剝鎊謗綁幫辦絆鈑頒敗唄擺壩罷鈀驁奧襖媼鰲骯銨鵪諳礙璦曖嬡愛靄藹噯皚錒";

            var ret = new StringBuilder();
            for (int i = 0; i < 原文.Length; i++)
            {
                var d = 原文[i];
                bool b = true;
                // Scans the first table from the start and takes the first hit, so the cost grows
                // with text length times table length; the second table must be at least as long
                // as the first for its index to be valid.
                for (int j = 0; j < s.Length; j++)
                {
                    if (d == s[j])
                    {
                        ret.Append(ss[j]);
                        b = false;
                        break;
                    }
                }
                if (b)
                    ret.Append(d);
            }

            return ret.ToString();
        }
        /// <summary>
        /// 转换为排序索引位置。
        /// </summary>
        /// <param name="s">文件格式</param>
        /// <returns></returns>
        public static int 转换为排序索引位置(this 文件格式 s)
        {
            // Rank for sorting by type: images and Flash 0, pages of either kind 1, css/js 2,
            // anything else 99; the first matching case gives the value.
            return s.Switch().CaseReturn(f => f.In(文件格式.图像, 文件格式.Flash动画), 0)
                .CaseReturn(f => f.In(文件格式.静态网页, 文件格式.动态网页), 1)
                .CaseReturn(文件格式.附属, 2)
                .DefaultReturn(99).ReturnValue;
        }
        /// <summary>
        /// Each visible text node with non-empty cleaned text is replaced by its substituted form;
        /// since the whole matched group is replaced, whitespace and &amp;nbsp; around the text
        /// disappear from the output. Files are rewritten only when changed.
        /// </summary>
        internal static int 替换网页文件表面文字内容为无意义字符(params FileInfo[] 文件路径列表)
        {
            int 涉及文件量 = 0;
            string readAll, s;
            Dictionary<Match, string> mc;

            foreach (FileInfo fi in 文件路径列表)
            {
                readAll = 读取文件内容(fi.FullName);
                s = readAll;
                mc = new Dictionary<Match, string>();

                foreach (Match m in 获取网页表面文字匹配项(s))
                {
                    string ts = m.Groups[1].Value.去除首尾空白及占位符();
                    if (!ts.IsNullOrEmpty())
                        mc.Add(m, 替换为无意义的文字(ts));
                }

                s = 替换内容(s, mc);

                if (s != readAll)
                {
                    ++涉及文件量;
                    写入文件内容(s, fi.FullName);
                }
            }

            return 涉及文件量;
        }

        /// <summary>
        /// 判断网址是否允许克隆
        /// </summary>
        /// <param name="网址">网址。</param>
        /// <returns></returns>
        internal static string 判断网址是否允许克隆(string 网址)
        {
            // The Uri constructor throws UriFormatException for a relative or malformed address.
            return 判断网址是否允许克隆(new Uri(网址));
        }
        /// <summary>
        /// 判断网址是否允许克隆
        /// </summary>
        /// <param name="uri">网址。</param>
        /// <returns></returns>
        internal static string 判断网址是否允许克隆(Uri uri)
        {
            // Cases are tried in order and the first true one gives the refusal text: education or
            // government host suffixes, the blocked-host list, then the location check, which
            // pings the host and queries a web service and is listed last.
            return uri.Switch().CaseReturn(f => f.Host.Trim().ToLower().In((a, b) => a.EndsWith(b), ".edu.cn", ".gov.cn"), "政府或教育网站")
                .CaseReturn(f => 判断网址是否处于屏蔽列表中(f), "禁止克隆的网站")
                .CaseReturn(f => 判断网址是否隶属禁止IP中(f), "非中国大陆网站")
                .ReturnValue;
        }

        /// <summary>
        /// 判断网址是否隶属禁止IP中
        /// </summary>
        /// <param name="uri">网址</param>
        /// <returns>判断结果</returns>
        private static bool 判断网址是否隶属禁止IP中(Uri uri)
        {
            // True only when the host answers a ping and the location reply lacks the text 中国; a
            // failed ping, a lookup error, or a reply containing that text all return false.
            // Ping.Send itself throws when the host name cannot be resolved.
            var ping = new System.Net.NetworkInformation.Ping();
            var pr = ping.Send(uri.Host);
            if (pr.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                WebClient wc = new WebClient();
                try
                {
                    // The ping reply's address, not the host name, is what gets looked up.
                    var result = wc.DownloadString("http://iplocation.example/location/?ip=" + pr.Address);
                    if (result.IndexOf("中国") >= 0)
                        return false;
                }
                catch
                {
                    return false;
                }
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// 判断网址是否处于屏蔽列表中。
        /// </summary>
        /// <param name="uri">网址。</param>
        /// <returns>判断结果。</returns>
        private static bool 判断网址是否处于屏蔽列表中(Uri uri)
        {
            var r = new Regex(@"^(.+?\.)?([^\.\r\n]+?)\.(com|net|biz|name|org|gov|edu|cn|tw|hk|us|uk|com.cn|net.cn|org.cn|gov.cn|edu.cn)\s*$", RegexOptions.IgnoreCase);
            return 屏蔽主机列表.Any(f => uri.Host.ToLower() == f.ToLower() || r.Replace(uri.Host.ToLower(), "$2.$3") == f.ToLower());
        }

        /// <summary>
        /// Unlike 生成Url列表, every file in the folder is read whatever its type, and every link from
        /// GetLinks is added, repeats included, with Groups[1] taken as the address.
        /// </summary>
        internal static List<UrlInfo> 获取超链接列表(string 目录路径)
        {
            List<UrlInfo> 查找到的地址集合 = new List<UrlInfo>();

            Directory.GetFiles(目录路径).ForEach(f =>
            {
                string readAll = 读取文件内容(f);
                readAll.AsHtmlString().GetLinks().ForEach(d =>
                {
                    var 链接信息 = new UrlInfo(d.Groups[1].Value, f);
                    链接信息.更新链接信息(readAll);
                    查找到的地址集合.Add(链接信息);
                });
            });

            return 查找到的地址集合;
        }

        internal static bool 判断是否为网络地址(string 路径)
        {
            // Unanchored match: true if an http(s) address appears anywhere in the string.
            return Url匹配表达式.IsMatch(路径);
        }

        internal static string 获取首页文件名(string 目录路径)
        {
            // Takes the first page after sorting, so a home page if one exists, otherwise the
            // smallest page; with no static page in the folder First() throws
            // InvalidOperationException.
            return 获取网页文件信息列表(目录路径).First().Name;
        }

        internal static void 存储首页信息(string 映射文件路径, string 首页网址)
        {
            // Same load-modify-save pattern as 存储文件映射列表: the file list is kept, minus entries
            // whose files are gone, and only Homepage changes.
            var files = 映射文件路径.AsPathString().FileExists ? 读取文件索引(映射文件路径) : new ResourcesFileIndex();
            files.Homepage = 首页网址;
            存储文件索引(files, 映射文件路径);
        }

        internal static string 读取首页信息(string 文件路径)
        {
            // The index file is opened directly, so a missing file throws.
            return 读取文件索引(文件路径).Homepage;
        }

        internal static void 清理下载网页的无意义附加代码(params string[] 文件路径)
        {
            string readAll, b;
            foreach (var filePath in 文件路径)
            {
                readAll = Center.读取文件内容(filePath);
                b = readAll;
                // Removes meta keywords and description tags, but only those where the name value
                // is followed directly by '>', that is with content placed before name.
                b = b.RegexReplace(@"<meta[^>]+?name=[""']?(keywords|description)[""']?>", "", RegexOptions.IgnoreCase);
                // Removes HTML comments; without Singleline '.' does not cross line breaks, so
                // only comments on a single line are removed.
                b = b.RegexReplace(@"<!--.+?-->", "", RegexOptions.IgnoreCase);

                if (b != readAll)
                    Center.写入文件内容(b, filePath);
            }
        }

        /// <summary>
        /// 屏蔽主机列表。
        /// </summary>
        public static List<string> 屏蔽主机列表
        {
            get { return _屏蔽主机列表; }
        }

        static List<string> _屏蔽主机列表;

        /// <summary>
        /// 获取屏蔽主机列表的目录。
        /// </summary>
        public static DirectoryInfo 屏蔽主机列表目录
        {
            get
            {
                // A PassHost folder under the program's start-up folder.
                return new DirectoryInfo(Application.StartupPath.AsPathString().Combine(@"PassHost/"));
            }
        }

        /// <summary>
        /// 根据屏蔽主机列表的目录，加载屏蔽主机数据并存储到列表中。
        /// </summary>
        internal static void 加载屏蔽主机数据()
        {
            // Rebuilt from scratch on each call: a few fixed hosts first, then each non-empty line
            // of every .txt file in the folder and its subfolders, trimmed and lowercased,
            // skipping entries already present.
            屏蔽主机列表.Clear();
            屏蔽主机列表.Add("studio-one.example");
            屏蔽主机列表.Add("cloner-site.example");
            屏蔽主机列表.Add("cloner-site-cn.example");
            屏蔽主机列表.Add("cloner-site2.example");
            屏蔽主机列表.Add("sub.studio-one.example");

            // GetFiles throws DirectoryNotFoundException when the PassHost folder does not exist.
            屏蔽主机列表目录.GetFiles("*.txt", SearchOption.AllDirectories).ForEach(f =>
            {
                // Without an explicit encoding the reader uses UTF-8, or the encoding a byte order
                // mark indicates.
                StreamReader r = new StreamReader(f.FullName);
                while (!r.EndOfStream)
                {
                    string passHost = r.ReadLine().Trim().ToLower();
                    if (!passHost.IsNullOrEmpty() && !屏蔽主机列表.Contains(passHost))
                        屏蔽主机列表.Add(passHost);
                }
                r.Close();
            });
        }

        /// <summary>
        /// 根据来源页面的地址，获取待修正URL地址的绝对地址。
        /// </summary>
        /// <param name="网址">待修正的URL地址</param>
        /// <param name="来源页面地址">来源页面的地址</param>
        /// <returns>修正后的绝对地址。</returns>
        public static string 获取绝对网址(string 网址, string 来源页面地址)
        {
            return 来源页面地址.AsUriString().CombineRelativePath(网址);
        }

        internal static List<Match> 获取文件内Email地址链接匹配项(string[] 网页文件列表)
        {
            List<Match> ret = new List<Match>();
            foreach (var f in 网页文件列表)
            {
                读取文件内容(f).AsHtmlString().GetLinks().ForEach(d =>
                {
                    // Keeps link matches whose address (Groups[1]) starts with mailto:, ignoring
                    // case, across all given files.
                    if (d.Groups[1].Value.ToLower().StartsWith("mailto:"))
                        ret.Add(d);
                });
            }
            return ret;
        }

        internal static int 迁移未被引用的附属文件(string 路径)
        {
            // A null extension list makes every unreferenced image, Flash, css or js file eligible
            // for removal.
            return 迁移未被引用的附属文件(路径, null);
        }
        internal static int 迁移未被引用的附属文件(string 路径, List<string> 支持扩展名列表)
        {
            // Backs up and deletes files in the folder that nothing refers to. First files are
            // sorted into referrers (pages, css, js) and candidates (css, js, images, Flash); then
            // each candidate whose bare name appears in any referrer is marked; finally unmarked
            // candidates are backed up and deleted, and their count is returned.
            int ret = 0;
            List<string> 网页文件列表 = new List<string>();
            Dictionary<string, bool> 网页相关文件存在情况字典 = new Dictionary<string, bool>();
            foreach (var f in Directory.GetFiles(路径))
            {
                switch (检验文件格式(f))
                {
                    // Unknown files are skipped, and dynamic pages have no case, so they are
                    // neither scanned nor deleted.
                    case 文件格式.未知: continue;
                    case 文件格式.静态网页:
                        网页文件列表.Add(f);
                        break;
                    // css/js are both referrers and candidates, so a style sheet used only by
                    // another style sheet is kept.
                    case 文件格式.附属:
                        网页文件列表.Add(f);
                        网页相关文件存在情况字典.Add(f, false);
                        break;
                    case 文件格式.图像:
                    case 文件格式.Flash动画:
                        网页相关文件存在情况字典.Add(f, false);
                        break;
                }
            }

            foreach (var g in 网页文件列表)
            {
                string s = 读取文件内容(g);
                // A ToList copy of the keys is needed because setting a value while enumerating
                // Keys directly would throw.
                foreach (var 键名 in 网页相关文件存在情况字典.Keys.ToList())
                {
                    // Passing false makes this a case-insensitive substring search even for pages,
                    // so a name mentioned in text or a comment counts as used, and a.jpg is also
                    // found inside ba.jpg.
                    if (!网页相关文件存在情况字典[键名] && 检验内容中是否引用文件(s, Path.GetFileName(键名), false))
                        网页相关文件存在情况字典[键名] = true;
                }
                Application.DoEvents();
            }

            foreach (var 键名 in 网页相关文件存在情况字典.Keys)
            {
                // The extension filter compares the end of the path, e.g. a list holding only css
                // limits deletion to *.css files.
                if (支持扩展名列表 != null)
                    if (!键名.In((e, d) => e.ToLower().EndsWith("." + d), 支持扩展名列表.ToArray()))
                        continue;

                if (!网页相关文件存在情况字典[键名])
                {
                    // Backup comes first; if the copy throws, the file is not deleted.
                    Center.备份文件(键名);
                    File.Delete(键名);
                    ++ret;
                }
            }

            return ret;
        }

        public static string 下载文件(Uri Uri, string 存放目录)
        {
            System.Net.WebRequest wReq = System.Net.WebRequest.Create(Uri);
            // GetResponse throws WebException on an HTTP error status or connection failure,
            // before any file is created.
            System.Net.WebResponse wResp = wReq.GetResponse();
            Stream S = wResp.GetResponseStream();
            BinaryReader br = new BinaryReader(S);

            // The file name comes from the URL path, with the extension implied by the
            // Content-Type.
            string 下载文件路径 = 生成下载文件存放路径(存放目录, Uri, wResp.ContentType);
            FileStream fs = new FileStream(下载文件路径, FileMode.Create, FileAccess.Write);
            try
            {
                byte[] 数据;
                // With a known Content-Length exactly that many bytes are requested; when it is -1
                // (not sent) the stream is copied to its end instead.
                if (wResp.ContentLength >= 0)
                    数据 = br.ReadBytes((int)wResp.ContentLength);
                else
                {
                    MemoryStream ms = new MemoryStream();
                    S.CopyTo(ms);
                    数据 = ms.ToArray();
                }
                fs.Write(数据, 0, 数据.Length);
            }
            finally
            {
                // Closes the file and the response streams whether or not the copy succeeds.
                fs.Close();
                br.Close();
                S.Close();
            }

            return 下载文件路径;
        }

        private static string 生成下载文件存放路径(string 存放目录, Uri Uri, string ContentType)
        {
            string Extension = 获取对应扩展名(ContentType);

            // With a recognized Content-Type the URL name's extension is swapped, e.g.
            // /img/pic.php served as image/gif becomes pic.gif; otherwise the URL's file name is
            // kept as it is.
            string 原始文件名 =
                Extension.IsNullOrEmpty() ?
                Uri.LocalPath.AsPathString().FileName :
                Uri.LocalPath.AsPathString().FileNameWithoutExtension + '.' + Extension;

            string 随时更换新的文件名 = 存放目录.AsPathString().Combine(原始文件名);

            // Appends 1, 2, ... before the extension until the name is free, always starting from
            // 原始文件名: pic.gif, then pic1.gif, then pic2.gif.
            for (int i = 1; 随时更换新的文件名.AsPathString().FileExists; )
                随时更换新的文件名 = 存放目录.AsPathString().Combine(原始文件名.AsPathString().FileNameWithoutExtension + (i++).ToString() + 原始文件名.AsPathString().Extension);

            return 随时更换新的文件名;
        }

        private static string 获取对应扩展名(string ContentType)
        {
            // The table is rebuilt on every call and maps extension to MIME type; lookup runs the
            // other way, so where several extensions share a type the first key enumerated with it
            // wins.
            Dictionary<string, string> 扩展名类型对照表 = new Dictionary<string, string>();
            扩展名类型对照表.Add("323", "text/h323");
            扩展名类型对照表.Add("acx", "application/internet-property-stream");
            扩展名类型对照表.Add("ai", "application/postscript");
            扩展名类型对照表.Add("aif", "audio/x-aiff");
            扩展名类型对照表.Add("aifc", "audio/x-aiff");
            扩展名类型对照表.Add("aiff", "audio/x-aiff");
            扩展名类型对照表.Add("asf", "video/x-ms-asf");
            扩展名类型对照表.Add("asr", "video/x-ms-asf");
            扩展名类型对照表.Add("asx", "video/x-ms-asf");
            扩展名类型对照表.Add("au", "audio/basic");
            扩展名类型对照表.Add("avi", "video/x-msvideo");
            扩展名类型对照表.Add("axs", "application/olescript");
            扩展名类型对照表.Add("bas", "text/plain");
            扩展名类型对照表.Add("bcpio", "application/x-bcpio");
            扩展名类型对照表.Add("bin", "application/octet-stream");
            扩展名类型对照表.Add("bmp", "image/bmp");
            扩展名类型对照表.Add("c", "text/plain");
            扩展名类型对照表.Add("cat", "application/vnd.ms-pkiseccat");
            扩展名类型对照表.Add("cdf", "application/x-cdf");
            扩展名类型对照表.Add("cer", "application/x-x509-ca-cert");
            扩展名类型对照表.Add("class", "application/octet-stream");
            扩展名类型对照表.Add("clp", "application/x-msclip");
            扩展名类型对照表.Add("cmx", "image/x-cmx");
            扩展名类型对照表.Add("cod", "image/cis-cod");
            扩展名类型对照表.Add("cpio", "application/x-cpio");
            扩展名类型对照表.Add("crd", "application/x-mscardfile");
            扩展名类型对照表.Add("crl", "application/pkix-crl");
            扩展名类型对照表.Add("crt", "application/x-x509-ca-cert");
            扩展名类型对照表.Add("csh", "application/x-csh");
            扩展名类型对照表.Add("css", "text/css");
            扩展名类型对照表.Add("dcr", "application/x-director");
            扩展名类型对照表.Add("der", "application/x-x509-ca-cert");
            扩展名类型对照表.Add("dir", "application/x-director");
            扩展名类型对照表.Add("dll", "application/x-msdownload");
            扩展名类型对照表.Add("dms", "application/octet-stream");
            扩展名类型对照表.Add("doc", "application/msword");
            扩展名类型对照表.Add("dot", "application/msword");
            扩展名类型对照表.Add("dvi", "application/x-dvi");
            扩展名类型对照表.Add("dxr", "application/x-director");
            扩展名类型对照表.Add("eps", "application/postscript");
            扩展名类型对照表.Add("etx", "text/x-setext");
            扩展名类型对照表.Add("evy", "application/envoy");
            扩展名类型对照表.Add("exe", "application/octet-stream");
            扩展名类型对照表.Add("fif", "application/fractals");
            扩展名类型对照表.Add("flr", "x-world/x-vrml");
            扩展名类型对照表.Add("gif", "image/gif");
            扩展名类型对照表.Add("gtar", "application/x-gtar");
            扩展名类型对照表.Add("gz", "application/x-gzip");
            扩展名类型对照表.Add("h", "text/plain");
            扩展名类型对照表.Add("hdf", "application/x-hdf");
            扩展名类型对照表.Add("hlp", "application/winhlp");
            扩展名类型对照表.Add("hqx", "application/mac-binhex40");
            扩展名类型对照表.Add("hta", "application/hta");
            扩展名类型对照表.Add("htc", "text/x-component");
            扩展名类型对照表.Add("htm", "text/html");
            扩展名类型对照表.Add("html", "text/html");
            扩展名类型对照表.Add("htt", "text/webviewhtml");
            扩展名类型对照表.Add("ico", "image/x-icon");
            扩展名类型对照表.Add("ief", "image/ief");
            扩展名类型对照表.Add("iii", "application/x-iphone");
            扩展名类型对照表.Add("ins", "application/x-internet-signup");
            扩展名类型对照表.Add("isp", "application/x-internet-signup");
            扩展名类型对照表.Add("jpg", "image/jpeg");
            扩展名类型对照表.Add("jpe", "image/jpeg");
            扩展名类型对照表.Add("jpeg", "image/jpeg");
            扩展名类型对照表.Add("jfif", "image/pipeg");
            扩展名类型对照表.Add("js", "application/x-javascript");
            扩展名类型对照表.Add("latex", "application/x-latex");
            扩展名类型对照表.Add("lha", "application/octet-stream");
            扩展名类型对照表.Add("lsf", "video/x-la-asf");
            扩展名类型对照表.Add("lsx", "video/x-la-asf");
            扩展名类型对照表.Add("lzh", "application/octet-stream");
            扩展名类型对照表.Add("m13", "application/x-msmediaview");
            扩展名类型对照表.Add("m14", "application/x-msmediaview");
            扩展名类型对照表.Add("m3u", "audio/x-mpegurl");
            扩展名类型对照表.Add("man", "application/x-troff-man");
            扩展名类型对照表.Add("mdb", "application/x-msaccess");
            扩展名类型对照表.Add("me", "application/x-troff-me");
            扩展名类型对照表.Add("mht", "message/rfc822");
            扩展名类型对照表.Add("mhtml", "message/rfc822");
            扩展名类型对照表.Add("mid", "audio/mid");
            扩展名类型对照表.Add("mny", "application/x-msmoney");
            扩展名类型对照表.Add("mov", "video/quicktime");
            扩展名类型对照表.Add("movie", "video/x-sgi-movie");
            扩展名类型对照表.Add("mp2", "video/mpeg");
            扩展名类型对照表.Add("mp3", "audio/mpeg");
            扩展名类型对照表.Add("mpa", "video/mpeg");
            扩展名类型对照表.Add("mpe", "video/mpeg");
            扩展名类型对照表.Add("mpeg", "video/mpeg");
            扩展名类型对照表.Add("mpg", "video/mpeg");
            扩展名类型对照表.Add("mpp", "application/vnd.ms-project");
            扩展名类型对照表.Add("mpv2", "video/mpeg");
            扩展名类型对照表.Add("ms", "application/x-troff-ms");
            扩展名类型对照表.Add("mvb", "application/x-msmediaview");
            扩展名类型对照表.Add("nws", "message/rfc822");
            扩展名类型对照表.Add("oda", "application/oda");
            扩展名类型对照表.Add("p10", "application/pkcs10");
            扩展名类型对照表.Add("p12", "application/x-pkcs12");
            扩展名类型对照表.Add("p7b", "application/x-pkcs7-certificates");
            扩展名类型对照表.Add("p7c", "application/x-pkcs7-mime");
            扩展名类型对照表.Add("p7m", "application/x-pkcs7-mime");
            扩展名类型对照表.Add("p7r", "application/x-pkcs7-certreqresp");
            扩展名类型对照表.Add("p7s", "application/x-pkcs7-signature");
            扩展名类型对照表.Add("pbm", "image/x-portable-bitmap");
            扩展名类型对照表.Add("pdf", "application/pdf");
            扩展名类型对照表.Add("pfx", "application/x-pkcs12");
            扩展名类型对照表.Add("pgm", "image/x-portable-graymap");
            扩展名类型对照表.Add("pko", "application/ynd.ms-pkipko");
            扩展名类型对照表.Add("pma", "application/x-perfmon");
            扩展名类型对照表.Add("pmc", "application/x-perfmon");
            扩展名类型对照表.Add("pml", "application/x-perfmon");
            扩展名类型对照表.Add("pmr", "application/x-perfmon");
            扩展名类型对照表.Add("pmw", "application/x-perfmon");
            扩展名类型对照表.Add("pnm", "image/x-portable-anymap");
            扩展名类型对照表.Add("pot", "application/vnd.ms-powerpoint");
            扩展名类型对照表.Add("ppm", "image/x-portable-pixmap");
            扩展名类型对照表.Add("pps", "application/vnd.ms-powerpoint");
            扩展名类型对照表.Add("ppt", "application/vnd.ms-powerpoint");
            扩展名类型对照表.Add("prf", "application/pics-rules");
            扩展名类型对照表.Add("ps", "application/postscript");
            扩展名类型对照表.Add("pub", "application/x-mspublisher");
            扩展名类型对照表.Add("qt", "video/quicktime");
            扩展名类型对照表.Add("ra", "audio/x-pn-realaudio");
            扩展名类型对照表.Add("ram", "audio/x-pn-realaudio");
            扩展名类型对照表.Add("ras", "image/x-cmu-raster");
            扩展名类型对照表.Add("rgb", "image/x-rgb");
            扩展名类型对照表.Add("rmi", "audio/mid");
            扩展名类型对照表.Add("roff", "application/x-troff");
            扩展名类型对照表.Add("rtf", "application/rtf");
            扩展名类型对照表.Add("rtx", "text/richtext");
            扩展名类型对照表.Add("scd", "application/x-msschedule");
            扩展名类型对照表.Add("sct", "text/scriptlet");
            扩展名类型对照表.Add("setpay", "application/set-payment-initiation");
            扩展名类型对照表.Add("setreg", "application/set-registration-initiation");
            扩展名类型对照表.Add("sh", "application/x-sh");
            扩展名类型对照表.Add("shar", "application/x-shar");
            扩展名类型对照表.Add("sit", "application/x-stuffit");
            扩展名类型对照表.Add("snd", "audio/basic");
            扩展名类型对照表.Add("spc", "application/x-pkcs7-certificates");
            扩展名类型对照表.Add("spl", "application/futuresplash");
            扩展名类型对照表.Add("src", "application/x-wais-source");
            扩展名类型对照表.Add("sst", "application/vnd.ms-pkicertstore");
            扩展名类型对照表.Add("stl", "application/vnd.ms-pkistl");
            扩展名类型对照表.Add("stm", "text/html");
            扩展名类型对照表.Add("svg", "image/svg+xml");
            扩展名类型对照表.Add("sv4cpio", "application/x-sv4cpio");
            扩展名类型对照表.Add("sv4crc", "application/x-sv4crc");
            扩展名类型对照表.Add("swf", "application/x-shockwave-flash");
            扩展名类型对照表.Add("t", "application/x-troff");
            扩展名类型对照表.Add("tar", "application/x-tar");
            扩展名类型对照表.Add("tcl", "application/x-tcl");
            扩展名类型对照表.Add("tex", "application/x-tex");
            扩展名类型对照表.Add("texi", "application/x-texinfo");
            扩展名类型对照表.Add("texinfo", "application/x-texinfo");
            扩展名类型对照表.Add("tgz", "application/x-compressed");
            扩展名类型对照表.Add("tif", "image/tiff");
            扩展名类型对照表.Add("tiff", "image/tiff");
            扩展名类型对照表.Add("tr", "application/x-troff");
            扩展名类型对照表.Add("trm", "application/x-msterminal");
            扩展名类型对照表.Add("tsv", "text/tab-separated-values");
            扩展名类型对照表.Add("txt", "text/plain");
            扩展名类型对照表.Add("uls", "text/iuls");
            扩展名类型对照表.Add("ustar", "application/x-ustar");
            扩展名类型对照表.Add("vcf", "text/x-vcard");
            扩展名类型对照表.Add("vrml", "x-world/x-vrml");
            扩展名类型对照表.Add("wav", "audio/x-wav");
            扩展名类型对照表.Add("wcm", "application/vnd.ms-works");
            扩展名类型对照表.Add("wdb", "application/vnd.ms-works");
            扩展名类型对照表.Add("wks", "application/vnd.ms-works");
            扩展名类型对照表.Add("wmf", "application/x-msmetafile");
            扩展名类型对照表.Add("wps", "application/vnd.ms-works");
            扩展名类型对照表.Add("wri", "application/x-mswrite");
            扩展名类型对照表.Add("wrl", "x-world/x-vrml");
            扩展名类型对照表.Add("wrz", "x-world/x-vrml");
            扩展名类型对照表.Add("xaf", "x-world/x-vrml");
            扩展名类型对照表.Add("xbm", "image/x-xbitmap");
            扩展名类型对照表.Add("xla", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xlc", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xlm", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xls", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xlt", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xlw", "application/vnd.ms-excel");
            扩展名类型对照表.Add("xof", "x-world/x-vrml");
            扩展名类型对照表.Add("xpm", "image/x-xpixmap");
            扩展名类型对照表.Add("xwd", "image/x-xwindowdump");
            扩展名类型对照表.Add("z", "application/x-compress");
            扩展名类型对照表.Add("zip", "application/zip");
            扩展名类型对照表.Add("xml", "application/xml");

            // First pass: exact, case-insensitive match of the whole Content-Type.
            foreach (string key in 扩展名类型对照表.Keys)
                if (ContentType.ToLower() == 扩展名类型对照表[key].ToLower())
                    return key;

            // Second pass: containment, so a header with parameters such as text/html;
            // charset=utf-8 still maps to a text/html key; null when neither pass finds one.
            foreach (string key in 扩展名类型对照表.Keys)
                if (ContentType.ToLower().IndexOf(扩展名类型对照表[key].ToLower()) >= 0)
                    return key;

            return null;
        }

        /// <summary>
        /// HTML标记属性项处理方式委托。
        /// </summary>
        /// <param name="匹配属性项">匹配的HTML属性项。</param>
        /// <param name="所属匹配标记项">对应匹配的HTML标记项。</param>
        private delegate void HTML标记属性项处理(Match 匹配属性项, Match 所属匹配标记项);

        /// <summary>
        /// Turns relative file paths in attribute values into absolute http addresses on the home
        /// page's host and strips trailing query strings; the page is normalized first so unquoted
        /// values are included, and the count of rewritten files is returned.
        /// </summary>
        internal static int 对下载网页的代码进行修正(Uri 首页地址, params string[] 文件列表)
        {
            int n = 0;

            foreach (var filePathName in 文件列表)
            {
                var html = 读取文件内容(filePathName);
                // The normalized text is also written back, so a file changes whenever it had
                // unquoted attribute values.
                var s = 规范化HTML内容(html);

                int offset = 0;
                处理HTML标记属性项列表(s, (p, c) =>
                {
                    var source = p.Groups["value"].Value;
                    // Splits on |, = and & so paths inside query strings or separated lists are
                    // examined one piece at a time.
                    var spList = source.Split(new char[] { '|', '=', '&', });
                    foreach (var sp in spList)
                    {
                        if (sp.RegexIsMatch(@"^(/?[^/\r\n]+)(/[^/\r\n]+)+?\.\w+$") && Center.检验文件格式(sp) != 文件格式.未知)
                            source = source.Replace(sp, @"http://{0}".FormatWith(首页地址.Host) + ("/" + sp).Replace(@"//", "/"));
                    }

                    // 修正 样式文件链接地址 —— 清除 时间戳 占位符。
                    source = source.RegexReplace(@"(?<!^http://.+)\?\w+=.*$", "");

                    if (source != p.Groups["value"].Value)
                        替换内容片段(ref s, p.Groups["value"].Value, source, 索引位置: p.Groups["value"].Index + c.Groups[1].Index, 索引修正值: ref offset);
                });

                if (s != html)
                {
                    写入文件内容(s, filePathName);
                    ++n;
                }
            }

            return n;
        }

        public static int 删除文件到回收站(string path)
        {
            Center._SHFILEOPSTRUCT FileOp = new Center._SHFILEOPSTRUCT();
            FileOp.wFunc = FO_DELETE;
            // The shell expects a list ended by two NUL characters; the explicit '\0' plus the
            // marshalled string terminator supply them.
            FileOp.pFrom = path + '\0';   // 需要删除的文件名
            FileOp.pTo = null;
            FileOp.fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION; // 允许放入回收站，没有提示

            // Returns the shell call's result, 0 on success, rather than throwing on failure.
            return SHFileOperation(FileOp);
        }

        /// <summary>
        /// Field order and types must match the native structure exactly, since it is marshalled
        /// sequentially as Unicode; reordering or resizing a field breaks the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class _SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public uint wFunc;  // UINT -> uint
            public string pFrom;
            public string pTo;
            public ushort fFlags;  // FILEOP_FLAGS -> ushort
            public int fAnyOperationsAborted;  // BOOL -> int
            public IntPtr hNameMappings;  // LPVOID -> IntPtr
            public string lpszProgressTitle;
        }

        /// <summary>
        /// The structure is a class, so it is passed by reference, and [In, Out] lets the shell
        /// write fields such as fAnyOperationsAborted back.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int SHFileOperation([In, Out] _SHFILEOPSTRUCT str);

        /// <summary>
        /// 删除备份目录内的所有文件到Windows系统回收站。
        /// </summary>
        public static void 删除备份文件目录内所有文件到回收站()
        {
            // Top-level files of the backup folder only; an exception on one file is swallowed and
            // the loop continues with the next.
            foreach (var file in Directory.GetFiles(Center.文件备份目录))
            {
                try
                {
                    Center.删除文件到回收站(file);
                }
                catch { }
            }
        }

        internal static long 统计目录占用存储空间(string 目录)
        {
            // Sums the sizes of all files in the folder and every subfolder; folders themselves
            // add nothing.
            long ret = 0;
            foreach (var file in Directory.GetFiles(目录, "*", SearchOption.AllDirectories))
            {
                var f = new FileInfo(file);
                ret += f.Length;
            }
            return ret;
        }

        internal static void 复制文件到剪贴板(params string[] 文件路径)
        {
            StringCollection sc = new StringCollection();
            sc.AddRange(文件路径);
            // Places the paths on the clipboard as a file drop list so they can be pasted in the
            // file manager; Clipboard calls need an STA thread.
            Clipboard.SetFileDropList(sc);
        }

        internal static void 开始获取验证信息()
        {
            // Runs the authorization check on a background thread and returns at once; 已授权 stays
            // null until b_DoWork finishes.
            var bw = new BackgroundWorker();
            bw.DoWork += new DoWorkEventHandler(b_DoWork);
            bw.RunWorkerAsync();
        }

        private static bool? 已授权
        {
            get { return _已授权; }
            set { _已授权 = value; }
        }
        /// <summary>
        /// Three states: null means no result yet, true or false is the last result set by
        /// b_DoWork.
        /// </summary>
        static bool? _已授权 = null;

        static void b_DoWork(object sender, DoWorkEventArgs e)
        {
            // CID is built once from a GUID kept in the application settings (created and saved on
            // first use) joined with the CPU serial, so the same settings on the same processor
            // give the same CID.
            if (CID.IsNullOrEmpty())
            {
                if (本地静态网站图片调整.App.Default.GID == default(Guid))
                {
                    本地静态网站图片调整.App.Default.GID = Guid.NewGuid();
                    本地静态网站图片调整.App.Default.Save();
                }
                CID = 本地静态网站图片调整.App.Default.GID + Core.变量.环境.CPU序列号;
            }
            // The service client is closed in finally whether or not the call succeeds.
            var client = new 本地静态网站图片调整.ServiceReference.ServiceSoapClient();
            try
            {
                已授权 = client.InspectionAuthorizationStatus(CID);
            }
            catch
            {
                // When the service call throws, the flag is set to true.
                已授权 = true;
            }
            finally
            {
                client.Close();
            }
        }
        public static bool 验证并提示是否获得授权()
        {
            // While no result exists it shows the first-time message and returns false; otherwise
            // it shows a different message when not authorized and returns the stored result.
            if (已授权 == null)
            {
                MessageBox.Show(@"需要获得授权才能使用本功能；
请（事先）点击软件窗口上的“免费获得授权”按钮进行相关的操作和验证。
在各类网站上发贴介绍和评论本软件之后，经过验证，可以免费获得授权。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            if (!已授权.Value)
                MessageBox.Show(@"本功能属于高级功能。您可以免费使用高级功能，但是，在使用高级功能之前需要免费获得授权。
请点击主窗口上的“6 免费获得授权”按钮，从而获得10天-10年的免费授权期限。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return 已授权.Value;
        }
    }
}
