/*
 * Small path utilities: the program folder without its trailing separator, the .png files of one
 * folder, and the last segment of a path.
 */
using System;
using System.IO;
using System.Linq;

namespace evreRelClassBase
{
    /// <summary>
    /// 目录操作帮助类
    /// </summary>
    public static class DirectoryHelp
    {
        /// <summary>
        /// 程序所在目录
        /// </summary>
        public static string GetCurrent()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 目录下的全部png文件，目录不存在时为空
        /// </summary>
        public static string[] GetAllFile(string strDirectory)
        {
            // A missing folder gives an empty array, not an exception, and subfolders are not
            // searched.
            return Directory.Exists(strDirectory) ? Directory.GetFiles(strDirectory, "*.png") : new string[0];
        }

        /// <summary>
        /// 路径的最后一段
        /// </summary>
        public static string GetTheLastDir(string strPath)
        {
            // Both separator kinds split the path and empty pieces are dropped, so "C:\a\b\" gives
            // "b". An empty or separator-only string leaves nothing, and Last() throws.
            return strPath.Split(new[] { '\\', '/' }, StringSplitOptions.RemoveEmptyEntries).Last();
        }
    }
}
