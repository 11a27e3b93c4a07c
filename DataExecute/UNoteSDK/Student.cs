using System;

namespace UNoteSDK
{
    /// <summary>
    /// 学生作答情况
    /// </summary>
    public class Student
    {
        public string ID;
        public string Name;
        /// <summary>
        /// 选择题答案，第 i 项对应第 i 个题目，未作答为 null
        /// </summary>
        public StudentChoiceAnswer[] VoteResult;
        /// <summary>
        /// 书写页，第 i 项对应第 i+1 页，未书写为 null
        /// </summary>
        public string[] Page;
    }

    /// <summary>
    /// 选择题作答
    /// </summary>
    public class StudentChoiceAnswer
    {
        public string Answer;
        public string Time;
    }
}
