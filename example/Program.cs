/*
 * Prints the format that Center assigns to each file directly inside the directory named by the
 * first argument. For static web pages it also reads the content and prints each surface text,
 * which is group 1 of each match with leading and trailing whitespace and placeholders removed,
 * and then each address in Center's URL index dictionary.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using 本地静态网站图片调整;

namespace 示例
{
    /// <summary>
    /// 示例：列出网站目录中各文件的格式，以及各网页的表面文字和链接地址。
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // UTF8Encoding(false) writes no byte-order mark, so Chinese output does not start with
            // stray bytes.
            Console.OutputEncoding = new UTF8Encoding(false);
            if (args.Length == 0 || !Directory.Exists(args[0]))
            {
                Console.WriteLine("用法：mono 示例.exe 网站目录");
                return;
            }

            // GetFiles does not descend into subdirectories, so pages in subfolders are not
            // listed.
            foreach (var 文件 in Directory.GetFiles(args[0]))
            {
                var 格式 = Center.检验文件格式(文件);
                Console.WriteLine("{0}：{1}", Path.GetFileName(文件), 格式);
                if (格式 != Center.文件格式.静态网页)
                    continue;

                var 内容 = Center.读取文件内容(文件);
                foreach (Match m in Center.获取网页表面文字匹配项(内容))
                    Console.WriteLine("  文字：" + m.Groups[1].Value.去除首尾空白及占位符());
                foreach (var 地址 in Center.获取内容Url索引字典(内容, true).Values)
                    Console.WriteLine("  链接：" + 地址);
            }
        }
    }
}
