using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace TPTBase
{
    /// <summary>
    /// 数据基类
    /// </summary>
    [Serializable]
    public class BaseData
    {
    }

    /// <summary>
    /// 用户数据（单例），保存在用户目录的 User.dat 中
    /// </summary>
    [Serializable]
    public class UserData : BaseData
    {
        private static UserData instance = null;

        public static UserData GetInstance()
        {
            if (instance == null)
            {
                instance = new UserData();
            }
            return instance;
        }

        public static void SetInstance(UserData userData)
        {
            instance = userData;
        }

        public string ID;
        public string Name;
        public string LoginName;
        public string Password;
        /// <summary>
        /// 班级
        /// </summary>
        public List<ClassData> Class = new List<ClassData>();
        /// <summary>
        /// 课程
        /// </summary>
        public List<TeachData> Teach = new List<TeachData>();
    }

    /// <summary>
    /// 班级数据
    /// </summary>
    [Serializable]
    public class ClassData : BaseData
    {
        public string ID;
        /// <summary>
        /// 服务器上的班级ID，本地班级为空
        /// </summary>
        public string ClassID;
        public string Name;
        /// <summary>
        /// 学科表
        /// </summary>
        public DataTable Course;
        /// <summary>
        /// 学生表
        /// </summary>
        public DataTable Student;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Vaild = true;
    }

    /// <summary>
    /// 课程数据
    /// </summary>
    [Serializable]
    public class TeachData : BaseData
    {
        /// <summary>
        /// 上线ID
        /// </summary>
        public string ID;
        public string ClassID;
        public string ClassName;
        public string CourseID;
        public string CourseName;
        /// <summary>
        /// 课程名称
        /// </summary>
        public string UploadName;
        public DateTime Date;
        public bool IsUpload;
        /// <summary>
        /// 课程目录
        /// </summary>
        public DirectoryInfo Directory;
        /// <summary>
        /// 题目
        /// </summary>
        public List<QuestionData> Question = new List<QuestionData>();
    }

    /// <summary>
    /// 题目数据，Type "1" 为选择题，"2" 为书写题
    /// </summary>
    [Serializable]
    public class QuestionData : BaseData
    {
        public string ID;
        public string Type;
        public string RightAnswer;
        public string StartTime;
        /// <summary>
        /// 答题情况
        /// </summary>
        public DataTable Answer;
        public bool IsUpload;
    }
}
