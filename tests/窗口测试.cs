/*
 * Tests the desktop side of Center: previewing files in a browser window, opening files with
 * external programs, moving files to the trash, and copying files to the clipboard. External
 * commands are resolved from the stubs/bin directory, which the test places at the front of PATH.
 * Their calls are checked through the log named by STUB_OPEN_LOG. Trash contents are checked under
 * HOME/.local/share/Trash/files, and windows are closed and recorded by 测试辅助.关闭弹出的窗口.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace 本地静态网站图片调整.Tests
{
    /// <summary>
    /// 浏览器窗口、外部程序、回收站与剪贴板（工作 18-21），在 Xvfb 下经 stubs/ 中的替身。
    /// </summary>
    public class 窗口测试
    {
        [Fact]
        public void 以浏览器窗口预览()
        {
            var 目录 = 测试辅助.新建目录();
            var 网页 = 测试辅助.写入(目录, "a.htm", "<title>预览</title>");
            var 样式 = 测试辅助.写入(目录, "a.css", "p{}");
            // Creates Center.临时文件目录, under which the preview copy of the .htm page is expected to
            // appear.
            Center.创建临时文件目录();

            // Each open is wrapped separately so that each yields only its own windows. Only the
            // part before the first '|' is kept, and the assertions treat that title as a file
            // path.
            var 窗口 = 测试辅助.关闭弹出的窗口(() => Center.以浏览器打开(网页)).Concat(测试辅助.关闭弹出的窗口(() => Center.以浏览器打开(样式))).Select(f => f.Split('|')[0]).ToList();
            Assert.Equal(2, 窗口.Count);
            // The expectations are that an .htm page is previewed from an unchanged copy in the
            // temp directory renamed to .html, and that a .css file is shown as .txt.
            Assert.StartsWith(Center.临时文件目录, 窗口[0]);
            Assert.EndsWith(".html", 窗口[0]);
            Assert.EndsWith(".txt", 窗口[1]);
            Assert.Equal("<title>预览</title>", 测试辅助.读出(窗口[0]));

            // With false as the second argument, the window title is the original path, so no temp
            // copy is expected.
            Assert.Equal(网页, Assert.Single(测试辅助.关闭弹出的窗口(() => Center.以浏览器打开(网页, false))).Split('|')[0]);
        }

        [Fact]
        public void 以外部程序打开()
        {
            var 目录 = 测试辅助.新建目录();
            var 日志 = Path.Combine(目录, "打开.log");
            // Four levels up from the test binary directory is the folder holding stubs/bin. PATH
            // entries are joined with ':' as on Unix.
            var 替身目录 = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bin"));
            Environment.SetEnvironmentVariable("PATH", 替身目录 + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("STUB_OPEN_LOG", 日志);
            var 网页 = Path.Combine(目录, "a.html");
            var 文本 = Path.Combine(目录, "说明.txt");
            var 脚本 = Path.Combine(目录, "run.sh");
            File.WriteAllText(网页, "<html><title>公司简介</title></html>");
            File.WriteAllText(文本, "记事本里的文字");
            File.WriteAllText(脚本, "#!/bin/sh\necho 脚本已运行 >> \"$STUB_OPEN_LOG\"\n");
            // The script must be executable before 打开程序或文件 can run it. WaitForExit ensures chmod
            // has finished first.
            System.Diagnostics.Process.Start("chmod", "+x " + 脚本).WaitForExit();

            Center.以IE浏览器打开(网页);
            Center.以记事本打开(文本);
            Center.打开程序或文件(脚本);
            // The launches run asynchronously, so this polls up to 100 × 100 ms = 10 s until the
            // log has at least three lines, one per launch.
            for (int i = 0; i < 100 && (!File.Exists(日志) || File.ReadAllLines(日志).Length < 3); i++)
                Thread.Sleep(100);

            var 行 = File.ReadAllLines(日志);
            Assert.Contains("iexplore.exe 打开 " + 网页 + " 标题：公司简介", 行);
            Assert.Contains("notepad.exe 打开 " + 文本 + " 文字：记事本里的文字", 行);
            Assert.Contains("脚本已运行", 行);
        }

        [Fact]
        public void 删除文件到回收站()
        {
            var 回收站 = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local/share/Trash/files");
            var 名称 = "回收" + Guid.NewGuid().ToString("N");
            // The GUID-based name keeps the files distinct from anything earlier runs left in the
            // trash.
            var 文件 = 测试辅助.写入(Center.文件备份目录, 名称 + ".html", "x");
            测试辅助.写入(Center.文件备份目录, 名称 + ".css", "x");

            // A return of 0 means the file went to the trash. Deleting the same, now missing, file
            // again must return nonzero.
            Assert.Equal(0, Center.删除文件到回收站(文件));
            Assert.False(File.Exists(文件));
            Assert.True(File.Exists(Path.Combine(回收站, 名称 + ".html")));
            Assert.NotEqual(0, Center.删除文件到回收站(文件));

            // Empties the whole backup directory, so the .css written above must also end up in
            // the trash.
            Center.删除备份文件目录内所有文件到回收站();
            Assert.Empty(Directory.GetFiles(Center.文件备份目录));
            Assert.True(File.Exists(Path.Combine(回收站, 名称 + ".css")));
        }

        [Fact]
        public void 复制文件到剪贴板()
        {
            var 目录 = 测试辅助.新建目录();
            var 文件 = new[] { 测试辅助.写入(目录, "a.html", "a"), 测试辅助.写入(目录, "b.gif", "b") };
            Center.复制文件到剪贴板(文件);
            // The clipboard file list must hold the same paths in the same order.
            Assert.Equal(文件, Clipboard.GetFileDropList().Cast<string>());
        }
    }
}
