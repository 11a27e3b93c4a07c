/*
 * Holds the table column names and static helpers for local data: a GUID-based id, binary file
 * storage of any object graph, factories for empty DataTables with fixed column sets, and the
 * per-user data folder. Every table factory goes through CreateTable, which adds each name as a
 * string column in the order given. The ChoiceAnswer and WriteAnswer tables have no id column and
 * start with studentId.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace TPTBase
{
    /// <summary>
    /// 数据表列名
    /// </summary>
    public static class DataConstant
    {
        public const string ID = "id";
        public const string NAME = "name";
        public const string COURSEID = "courseId";
        public const string STUDENTID = "studentId";
        public const string STUDENT_CODE = "code";
        public const string ENABLED = "enabled";
        public const string ANSWER_NAME = "studentName";
        public const string UPLOAD = "upload";
        public const string CHOICE_ANSWER = "answer";
        public const string CHOICE_TIME = "time";
        public const string WRITE_FILE = "file";
    }

    /// <summary>
    /// 数据文件与数据表
    /// </summary>
    public static class DataBaseExecute
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        public static string GetIdString()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 将数据写入文件
        /// </summary>
        public static void Serialize<T>(T data, string strFilePath)
        {
            // FileMode.Create overwrites an existing file. The using block closes the stream even
            // if serialization throws.
            using (FileStream fs = new FileStream(strFilePath, FileMode.Create))
            {
                // BinaryFormatter needs every object in the graph to be marked [Serializable].
                new BinaryFormatter().Serialize(fs, data);
            }
        }

        /// <summary>
        /// 从文件读取数据
        /// </summary>
        public static T DeSerialize<T>(string strFilePath)
        {
            // FileMode.Open throws if the file doesn't exist.
            using (FileStream fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
            {
                // The cast throws if the stored object isn't a T.
                return (T)new BinaryFormatter().Deserialize(fs);
            }
        }

        public static DataTable CreateClassTable()
        {
            return CreateTable("Class", DataConstant.ID, DataConstant.NAME);
        }

        public static DataTable CreateCourseTable()
        {
            return CreateTable("Course", DataConstant.ID, DataConstant.COURSEID, DataConstant.NAME, DataConstant.ENABLED);
        }

        public static DataTable CreateStudentTable()
        {
            return CreateTable("Student", DataConstant.ID, DataConstant.STUDENTID, DataConstant.NAME, DataConstant.STUDENT_CODE, DataConstant.ENABLED);
        }

        public static DataTable CreateChoiceAnswerTable()
        {
            return CreateTable("ChoiceAnswer", DataConstant.STUDENTID, DataConstant.ANSWER_NAME, DataConstant.UPLOAD, DataConstant.CHOICE_ANSWER, DataConstant.CHOICE_TIME);
        }

        public static DataTable CreateWriteAnswerTable()
        {
            return CreateTable("WriteAnswer", DataConstant.STUDENTID, DataConstant.ANSWER_NAME, DataConstant.UPLOAD, DataConstant.WRITE_FILE);
        }

        private static DataTable CreateTable(string strTableName, params string[] strColumns)
        {
            DataTable dt = new DataTable(strTableName);
            // A repeated column name makes Columns.Add throw.
            foreach (string strColumn in strColumns)
            {
                dt.Columns.Add(strColumn);
            }
            return dt;
        }
    }

    /// <summary>
    /// 默认数据目录
    /// </summary>
    public static class PathExecute
    {
        /// <summary>
        /// 配置中未设置 PATH 时的用户数据目录（我的文档下）
        /// </summary>
        public static DirectoryInfo GetFilePath()
        {
            // CreateDirectory returns the existing folder if it is already there, so repeated
            // calls are harmless.
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "evreRelClass"));
        }
    }
}
