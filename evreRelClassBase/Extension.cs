/*
 * Static helpers for filtering an untyped list into a typed one, finding a visual ancestor of an
 * exact type, deleting and copying files and folder trees, and formatting milliseconds as a time.
 * The file methods work directly on paths. DeleteFile, Copy and CopyDirectory catch exceptions and
 * report through their return value, while DeleteFolder and DeleteDirectory let exceptions reach
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace evreRelClassBase
{
    ///IList转换成List
    public static class Extension
    {
        /// <summary>
        /// Items that are null or are not a T are dropped rather than raising an error.
        /// </summary>
        public static List<T> ToList<T>(this IList In) where T : class
        {
            List<T> _reval = new List<T>();
            foreach (var item in In)
            {
                T _item = item as T;
                if (_item != null)
                {
                    _reval.Add(_item);
                }
            }
            return _reval;
        }
        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Compares exact runtime types, so a subclass of T does not stop the walk; returns
            // null when no ancestor matches.
            while (source != null && source.GetType ()!= typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }

        #region 删除文件夹以及文件
        /// <summary>
        ///  删除文件夹中的文件以及子文件夹
        /// </summary>
        /// <param name="dir">文件夹路径</param>
        public static void DeleteFolder(string dir)
        {
            // Empties the folder but leaves the folder itself in place.
            foreach (var d in Directory.GetFileSystemEntries(dir))
            {
                if (File.Exists(d))
                {
                    FileInfo fi = new FileInfo(d);
                    // Read-only files are reset to Normal before deleting.
                    if (fi.Attributes.ToString().IndexOf("ReadOnly") != -1)
                        fi.Attributes = FileAttributes.Normal;
                    File.Delete(d);
                }
                else
                {
                    DirectoryInfo d1 = new DirectoryInfo(d);
                    if (d1.GetFileSystemInfos().Length != 0)
                    {
                        // Contents are cleared first because Directory.Delete without recursion
                        // needs an empty folder.
                        DeleteFolder(d1.FullName);
                    }
                    Directory.Delete(d);
                }
            }
        }
        #endregion

        public static void DeleteFile(string DirectoryPath)
        {
            // Any exception from the delete is ignored.
            try
            {
                if (DirectoryPath != "")
                {
                    File.Delete(DirectoryPath);
                }
            }
            catch
            { }
        }


        public static void DeleteDirectory(string deleteDirectory)
        {
            if (Directory.Exists(deleteDirectory))
            {
                // Removes every file in the tree and recurses into subfolders, but keeps the
                // folders themselves.
                foreach (var d in Directory.GetFileSystemEntries(deleteDirectory))
                {
                    if (File.Exists(d)) File.Delete(d);
                    else DeleteDirectory(d);
                }
            }
        }
        /// <summary>
        /// 将源文件拷贝到目标文件夹下
        /// </summary>
        public static bool Copy(string sourcePath, string destinationPath)
        {
            try
            {
                // The copy keeps the source file name inside destinationPath. File.Copy without
                // overwrite fails if that file already exists, and the method then returns false.
                string sDirName = Path.Combine(destinationPath, Path.GetFileName(sourcePath));
                File.Copy(sourcePath, sDirName);
                return true;
            }
            catch
            {
                return false;
            }

        }

        public static bool CopyDirectory(string source, string destination)
        {
            // The destination folder must already exist. At this level the first exception stops
            // the loop with false, leaving the entries already copied.
            DirectoryInfo dir = new DirectoryInfo(source);
            FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();

            //逐级目录循环   
            foreach (FileSystemInfo fsinfo in fileinfo)
            {
                string destName = Path.Combine(destination, fsinfo.Name);

                try
                {
                    if (fsinfo is FileInfo) //判断是否文件   
                        File.Copy(fsinfo.FullName, destName); //copy文件   
                    else
                    {
                        Directory.CreateDirectory(destName); //创建目录   
                        CopyDirectory(fsinfo.FullName, destName); //递归copy子目录
                    }
                }
                catch
                {
                    return false;
                }

            }
            return true;
        }

        /// <summary>
        /// 把毫秒转换成如:0:20:01这样的格式
        /// </summary>
        public static string GetTimeFromMilSecond(int t)
        {
            if (t == 0)
            {
                return string.Empty;
            }
            // Sub-second remainders are cut off. Example: 1201000 ms gives 1201 s and "00:20:01";
            // zero returns an empty string instead of "00:00:00".
            TimeSpan ts = new TimeSpan(0, 0, t / 1000);
            return ts.ToString();
        }
    }
}
