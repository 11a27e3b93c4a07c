/*
 * Builds the program's file locations: Config.xml beside the executable, UserConfig.xml in an
 * evreRelClass folder under roaming AppData, and a photo folder of the same name under My
 * Pictures. The user getters create any missing folder on every call. The first GetUserConfigFile
 * call also creates the file and passes it to XMLHelper.
 */
using System;
using System.IO;

namespace evreRelClassBase
{
    /// <summary>
    /// 配置文件与用户目录路径
    /// </summary>
    public static class PathHelper
    {
        private const string CONFIG_FILE = "Config.xml";
        private const string USER_DIRECTORY = "evreRelClass";
        private const string USER_CONFIG_FILE = "UserConfig.xml";

        /// <summary>
        /// 程序目录下的配置文件（CONFIG）
        /// </summary>
        public static string GetConfigFile()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_FILE);
        }

        /// <summary>
        /// 用户配置文件（USER），不存在时以默认值创建
        /// </summary>
        public static string GetUserConfigFile()
        {
            string strDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), USER_DIRECTORY);
            Directory.CreateDirectory(strDirectory);
            string strFile = Path.Combine(strDirectory, USER_CONFIG_FILE);
            if (!File.Exists(strFile))
            {
                // File.Create leaves a stream open, and closing it releases the file before
                // XMLHelper.CreateUserConfigFile uses it.
                File.Create(strFile).Close();
                XMLHelper.CreateUserConfigFile(strFile);
            }
            return strFile;
        }

        /// <summary>
        /// 拍照保存目录
        /// </summary>
        public static string GetUserPhotoDir()
        {
            // CreateDirectory does nothing if the folder exists and returns its DirectoryInfo,
            // whose FullName is the absolute path.
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), USER_DIRECTORY)).FullName;
        }

        /// <summary>
        /// 去掉扩展名的完整路径
        /// </summary>
        public static string GetPathFileNameWithoutEx(string strPath)
        {
            // For "C:\p\a.b.png" the extension ".png" is 4 characters, which gives "C:\p\a.b". A
            // path with no extension is returned whole.
            return strPath.Substring(0, strPath.Length - Path.GetExtension(strPath).Length);
        }
    }
}
