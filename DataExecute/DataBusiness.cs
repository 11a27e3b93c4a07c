/*
 * Keeps one session's state in static fields and routes each screen-level request to DataControl,
 * persisting the result afterwards. The state is the per-login user folder, a single "current"
 * object that is either a class or a lesson, a flag for whether that lesson lives outside the user
 * folder, and a pending array of questions that have not yet been added to the lesson. LoadUser or
 * LoadTempUser must run first, because every save builds its path from the user folder. The
 * question flow is: create or pick the pending questions, record answers into them, then
 * SaveAllQuestions adds them to the current lesson and saves it. Private path helpers build folder
 * strings under a lesson folder, and CopyFiles moves the lesson's subfolders in and out for import
 * and export.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TPTBase;
using UNoteSDK;
using evreRelClassBase;
using zalneDor;

namespace DataExecute
{
    /// <summary>
    /// Every member is static, so the whole process shares one user, one current object and one set
    /// of pending questions. Methods that read CurrentData cast it to ClassData or TeachData, so
    /// each caller must first set the matching kind with SetCurrentClassByIndex or SetCurrentTeach.
    /// </summary>
    public class DataBusiness : BaseData
    {
        /// <summary>
        /// 是否忽略保存
        /// </summary>
        public static bool blnIgnoreSave = false;

        /// <summary>
        /// 用户目录
        /// </summary>
        private static DirectoryInfo UserDirectory = null;

        /// <summary>
        /// 当前数据（班级或课程）
        /// </summary>
        private static object CurrentData = null;

        /// <summary>
        /// 临时题目数据
        /// </summary>
        private static QuestionData[] TempQuestionDatas = null;

        /// <summary>
        /// 是否临时课程
        /// </summary>
        private static bool IsTemp = false;

        /// <summary>
        /// 储存用户数据
        /// </summary>
        public static void SaveUser()
        {
            // Writes the in-memory user data to User.dat in the user folder. UserDirectory must
            // already have been set by LoadUser or LoadTempUser; otherwise GetUserFile
            // dereferences null and the error reaches the caller. Most of the methods below that
            // change data end by calling this.
            try
            {
                DataControl.SaveUserData(GetUserFile());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加载临时用户数据
        /// </summary>
        public static void LoadTempUser()
        {
            // Every temporary session uses the same fixed login name, so all of them share one
            // subfolder and one User.dat. If that file exists it is loaded; if not, data is
            // created in memory only, and this method writes no file itself.
            try
            {
                // 临时用户
                string strLoginName = "临时教师";

                // 获取用户路径
                SetUserPath(strLoginName);

                // 加载用户配置
                string strUserFile = GetUserFile();

                // 判断数据文件是否存在
                if (File.Exists(strUserFile))
                {
                    // 加载数据
                    DataControl.LoadUserData(strUserFile);
                }
                else
                {
                    // 创建临时用户数据
                    DataControl.CreateTempUserData(strLoginName);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 加载用户数据
        /// </summary>
        /// <param name="strUserId">用户KEY</param>
        /// <param name="strUserName">用户名称</param>
        /// <param name="strLoginName">登录名</param>
        /// <param name="strPassword">登录密码</param>
        public static void LoadUser(string strUserId, string strUserName, string strLoginName, string strPassword)
        {
            // The login name alone chooses the folder. An existing User.dat is updated with the
            // given id, name and password. A login with no file gets a new record, which is built
            // from the name, login and password and not from the id.
            try
            {
                // 获取用户路径
                SetUserPath(strLoginName);

                // 加载用户配置
                string strUserFile = GetUserFile();

                // 判断数据文件是否存在
                if (File.Exists(strUserFile))
                {
                    // 更新用户数据
                    DataControl.UpdateUserData(strUserFile, strUserId, strUserName, strPassword);
                }
                else
                {
                    // 创建新用户数据
                    DataControl.CreateUserData(strUserName, strLoginName, strPassword);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除本地班级
        /// </summary>
        /// <param name="strClassName">班级名称</param>
        public static void DeleteLocalClass(string strClassName)
        {
            try
            {
                // Removes the class by name and then rewrites User.dat, so the deletion is
                // persisted only if SaveUser also succeeds.
                DataControl.DeleteClassDataByName(strClassName);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新本地班级
        /// </summary>
        /// <param name="strClassName">班级名称</param>
        /// <param name="dtStudent">学生列表</param>
        public static void UpdateLocalClass(string strClassName, DataTable dtStudent)
        {
            try
            {
                // Replaces the student list of the named local class, then persists it.
                DataControl.UpdateLocalClassData(strClassName, dtStudent);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新班级列表
        /// </summary>
        /// <param name="dtClass">班级列表</param>
        public static void UpdateClasses(DataTable dtClass)
        {
            try
            {
                // The order matters: every class is marked hidden first, so the update in the next
                // line is applied last to the stored classes before the save.
                DataControl.HideAllClassData();

                DataControl.UpdateClassData(dtClass);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新班级课程
        /// </summary>
        /// <param name="intClassIndex">班级ID</param>
        /// <param name="dtCourse">课程列表</param>
        public static void UpdateClassCourses(int intClassIndex, DataTable dtCourse)
        {
            try
            {
                // Same hide-then-update order as UpdateClasses, but limited to the courses of the
                // class at intClassIndex.
                DataControl.HideAllCourseData(intClassIndex);

                DataControl.UpdateClassCourseData(intClassIndex, dtCourse);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新班级学生
        /// </summary>
        /// <param name="intClassIndex">班级ID</param>
        /// <param name="dtStudent">学生列表</param>
        public static void UpdateClassStudents(int intClassIndex, DataTable dtStudent)
        {
            try
            {
                // Same hide-then-update order, applied to the students of the class at
                // intClassIndex.
                DataControl.HideAllStudentData(intClassIndex);

                DataControl.UpdateClassStudentData(intClassIndex, dtStudent);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取用户ID
        /// </summary>
        /// <returns>用户ID</returns>
        public static string GetUserID()
        {
            // Delegates directly to DataControl; any failure reaches the caller.
            try
            {
                // 获取用户ID
                return DataControl.GetUserIDData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取班级列表表格
        /// </summary>
        /// <returns>有效班级列表</returns>
        public static DataTable GetClassTable()
        {
            try
            {
                // 获取所有班级列表
                var currentAllClassDatas = DataControl.GetAllValidClassData();

                // The table schema comes from DataBaseExecute. Each class that DataControl reports
                // as valid becomes one row, and only ID and NAME are filled in.
                DataTable dataTable = DataBaseExecute.CreateClassTable();

                foreach (var classData in currentAllClassDatas)
                {
                    var dataRow = dataTable.NewRow();

                    // 赋值ID
                    dataRow[DataConstant.ID] = classData.ClassID;

                    // 赋值名称
                    dataRow[DataConstant.NAME] = classData.Name;

                    dataTable.Rows.Add(dataRow);
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取班级课程列表
        /// </summary>
        /// <param name="blnIsOnlineData">是否上线</param>
        /// <returns>班级课程列表</returns>
        public static DataTable GetClassCourseTable(bool blnIsOnlineData)
        {
            // Builds a two-column selector table. It reads every class from GetAllClassData,
            // unlike GetClassTable, which reads only the valid ones.
            DataTable dtClassCourse = new DataTable();
            dtClassCourse.Columns.Add(DataConstant.ID);
            dtClassCourse.Columns.Add(DataConstant.NAME);

            // The first row is an "all" choice with an empty ID, so a caller can treat an empty ID
            // as "no class filter".
            dtClassCourse.Rows.Add(string.Empty, "全部");

            foreach (ClassData classData in DataControl.GetAllClassData())
            {
                // 上线数据
                if (blnIsOnlineData)
                {
                    // Online mode adds one row per course of each class, so a class with no course
                    // rows adds nothing.
                    foreach (DataRow course in classData.Course.Rows)
                    {
                        DataRow dr = dtClassCourse.NewRow();
                        // Composite ID: class ID, a comma, then course ID. Class 3 with course 7
                        // gives "3,7", and the name becomes "<class name> - <course name>".
                        dr[DataConstant.ID] = classData.ClassID + "," + course[DataConstant.COURSEID].ToString();
                        dr[DataConstant.NAME] = classData.Name + " - " + course[DataConstant.NAME].ToString();
                        dtClassCourse.Rows.Add(dr);
                    }
                }

                // 本地数据
                else
                {
                    // Local mode adds one row per class, and both ID and NAME hold the class name,
                    // because local lessons are matched by name.
                    DataRow dr = dtClassCourse.NewRow();
                    dr[DataConstant.ID] = classData.Name;
                    dr[DataConstant.NAME] = classData.Name;
                    dtClassCourse.Rows.Add(dr);
                }
            }

            return dtClassCourse;
        }

        /// <summary>
        /// 加载课程
        /// </summary>
        /// <param name="strTeachFilePath">课程数据文件</param>
        /// <returns>课程数据</returns>
        public static TeachData LoadTeach(string strTeachFilePath)
        {
            try
            {
                // Only delegates. The returned lesson still points at the folder it was read from
                // until UpdateTeachDirectory moves it.
                return DataControl.LoadTeachData(strTeachFilePath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 导入课程
        /// </summary>
        /// <param name="teachData">课程数据</param>
        /// <param name="diriImport">课程目录</param>
        /// <param name="blnIsOnlineData">是否上线</param>
        public static void ImportTeach(TeachData teachData, DirectoryInfo diriImport, bool blnIsOnlineData)
        {
            // The steps must run in this order. First the lesson is re-homed under the user
            // folder, which passes null and so falls back to UserDirectory. Then its blackboard
            // images, slides and each question folder are copied from diriImport into that new
            // folder. Last, the lesson is registered and User.dat saved. On Windows a "*.ppt"
            // pattern also matches longer extensions such as .pptx.
            try
            {
                // 更新课程路径
                UpdateTeachDirectory(ref teachData, null);

                // 复制课程文件
                CopyFiles(diriImport, teachData.Directory, "Blackboards", "*.png");
                CopyFiles(diriImport, teachData.Directory, "PPTs", "*.ppt");

                // 复制课程题目
                foreach (QuestionData questionData in teachData.Question)
                {
                    // Question folders are named from each question's start time and copied with
                    // the default "*.*" pattern. A question whose folder is missing in the import
                    // source is skipped by CopyFiles.
                    CopyFiles(diriImport, teachData.Directory, GetQuestionDirectory(questionData));
                }

                // 添加课程
                AddTeach(teachData, blnIsOnlineData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加本地课程
        /// </summary>
        /// <param name="strTeachName">课程名称</param>
        /// <param name="strClassName">班级名称</param>
        public static void AddTeach(string strTeachName, string strClassName)
        {
            try
            {
                // Creates a local lesson tied to a class by name, then persists User.dat.
                DataControl.AddLocalTeachData(strTeachName, strClassName);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加上线课程
        /// </summary>
        /// <param name="strTeachName">课程名称</param>
        /// <param name="intClassIndex">班级ID</param>
        /// <param name="intCourseIndex">课程ID</param>
        public static void AddTeach(string strTeachName, int intClassIndex, int intCourseIndex)
        {
            try
            {
                // Creates an online lesson tied to class and course indexes, then persists
                // User.dat.
                DataControl.AddOnlineTeachData(strTeachName, intClassIndex, intCourseIndex);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 添加课程
        /// </summary>
        /// <param name="teachData">课程数据</param>
        /// <param name="blnIsOnlineData">是否上线</param>
        public static void AddTeach(TeachData teachData, bool blnIsOnlineData)
        {
            try
            {
                // The flag chooses which DataControl import runs. In both cases User.dat is saved
                // afterwards.
                if (blnIsOnlineData)
                {
                    // 添加上线课程
                    DataControl.ImportOnlineTeachData(teachData);
                }
                else
                {
                    // 添加本地课程
                    DataControl.ImportLocalTeachData(teachData);
                }

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新课程路径
        /// </summary>
        /// <param name="teachData">课程数据</param>
        /// <param name="diriTarget">目标目录</param>
        public static void UpdateTeachDirectory(ref TeachData teachData, DirectoryInfo diriTarget = null)
        {
            // The lesson is replaced through ref with the object DataControl returns, so callers
            // keep using the re-homed instance. A null target means the user folder, which must
            // already be set.
            try
            {
                // 更新用户课程数据
                teachData = DataControl.UpdateTeachDirectoryData(teachData, diriTarget ?? UserDirectory);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取以字典格式的课程列表
        /// </summary>
        /// <param name="dicSearch">查询条件</param>
        /// <returns>课程列表</returns>
        public static List<TeachData> GetTeaches(Dictionary<string, string> dicSearch)
        {
            List<TeachData> teaches;
            // Each key found in dicSearch narrows the list further, so the filters combine as AND,
            // and keys that are absent are not applied. The result is sorted newest first by Date
            // at the end.
            try
            {
                // 获取列表
                teaches = DataControl.GetAllTeachData();

                // 按列表筛选
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_CLASSID))
                {
                    // Class ID, course ID, class name and course name use exact string equality.
                    teaches = teaches.Where(p => p.ClassID == dicSearch[SearchConstant.TEACHDATA_CLASSID]).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_COURSEID))
                {
                    teaches = teaches.Where(p => p.CourseID == dicSearch[SearchConstant.TEACHDATA_COURSEID]).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_CLASSNAME))
                {
                    teaches = teaches.Where(p => p.ClassName == dicSearch[SearchConstant.TEACHDATA_CLASSNAME]).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_COURSENAME))
                {
                    teaches = teaches.Where(p => p.CourseName == dicSearch[SearchConstant.TEACHDATA_COURSENAME]).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_YEAR))
                {
                    // Year, month and day are compared separately. With month "3" and day "5" but
                    // no year, lessons from the 5th of month 3 in any year are kept. A value that
                    // is not a number makes Convert.ToInt32 throw, and that exception reaches the
                    // caller.
                    teaches = teaches.Where(p => p.Date.Year == Convert.ToInt32(dicSearch[SearchConstant.TEACHDATA_YEAR])).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_MONTH))
                {
                    teaches = teaches.Where(p => p.Date.Month == Convert.ToInt32(dicSearch[SearchConstant.TEACHDATA_MONTH])).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_DAY))
                {
                    teaches = teaches.Where(p => p.Date.Day == Convert.ToInt32(dicSearch[SearchConstant.TEACHDATA_DAY])).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_UPLOADNAME))
                {
                    // Uploader name matches as a substring (String.Contains, case-sensitive), not
                    // as an exact value.
                    teaches = teaches.Where(p => p.UploadName.Contains(dicSearch[SearchConstant.TEACHDATA_UPLOADNAME])).ToList();
                }
                if (dicSearch.ContainsKey(SearchConstant.TEACHDATA_UPLOAD))
                {
                    // Only the presence of this key counts; its value is ignored, and lessons
                    // whose IsUpload is false are kept.
                    teaches = teaches.Where(p => p.IsUpload == false).ToList();
                }

                // 给课程列表排序
                teaches = teaches.OrderByDescending(p => p.Date).ToList();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Returned sorted by Date descending; an empty result is an empty list, not null.
            return teaches;
        }

        /// <summary>
        /// 获取课程ID
        /// </summary>
        /// <returns>课程ID</returns>
        public static string GetTeachId()
        {
            // Delegates to DataControl to get a lesson ID.
            try
            {
                // 获取课程ID
                return DataControl.GetTeachIDData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取课程题目数组
        /// </summary>
        /// <param name="teachData">课程</param>
        /// <returns>课程题目数组</returns>
        public static QuestionData[] GetTeachQuestions(TeachData teachData)
        {
            // ToArray makes a new array each call, so resizing it does not change the lesson's
            // list, but the elements are the same QuestionData objects.
            return teachData.Question.ToArray();
        }

        /// <summary>
        /// 清理当前课程数据
        /// </summary>
        public static void ClearCurrentData()
        {
            // 清理当前课程数据
            CurrentData = null;
        }

        /// <summary>
        /// 设置当前课程班级
        /// </summary>
        /// <param name="intClassIndex">班级ID</param>
        public static void SetCurrentClassByIndex(int intClassIndex)
        {
            // After this CurrentData holds a ClassData, so the lesson methods below, which cast to
            // TeachData, throw until SetCurrentTeach is called.
            try
            {
                // 设置当前课程班级
                CurrentData = DataControl.GetValidClassDataByIndex(intClassIndex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取当前课程班级名称
        /// </summary>
        /// <returns>班级名称</returns>
        public static string GetCurrentClassName()
        {
            // Null or a lesson in CurrentData makes the cast or member access throw, and the
            // exception is rethrown.
            try
            {
                // 获取当前课程班级名称
                return ((ClassData)CurrentData).Name;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取当前课程班级学生表格
        /// </summary>
        /// <returns>学生表格</returns>
        public static DataTable GetCurrentClassStudent()
        {
            try
            {
                // 获取学生列表
                DataRow[] drStudents = DataControl.GetValidStudentData((ClassData)CurrentData);

                // 设置学生表格
                DataTable dtStudent = DataBaseExecute.CreateStudentTable();

                // ImportRow copies each stored row into the new table, so edits to the returned
                // table leave the class data unchanged.
                foreach (DataRow dr in drStudents)
                {
                    dtStudent.ImportRow(dr);
                }

                return dtStudent;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取当前课程班级课程表格
        /// </summary>
        /// <returns>课程表格</returns>
        public static DataTable GetCurrentClassValidCourse()
        {
            try
            {
                // 获取课程列表
                DataRow[] drCourses = DataControl.GetValidCourseData((ClassData)CurrentData);

                // 设置课程表格
                DataTable dtCourse = DataBaseExecute.CreateCourseTable();

                // Same copy-into-a-fresh-table approach as for students, using the course schema.
                foreach (DataRow dr in drCourses)
                {
                    dtCourse.ImportRow(dr);
                }

                return dtCourse;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置当前课程
        /// </summary>
        public static void SetCurrentTeach()
        {
            // Makes the lesson DataControl reports as the most recent one current.
            try
            {
                // 设置当前课程
                CurrentData = DataControl.GetLastTeachData();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置当前课程
        /// </summary>
        /// <param name="teachData">当前课程</param>
        public static void SetCurrentTeach(TeachData teachData)
        {
            // Stores the caller's reference itself, so later changes made through this class, such
            // as SaveAllQuestions, change the caller's object too.
            try
            {
                // 设置当前课程
                CurrentData = teachData;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置当前课程题目
        /// </summary>
        /// <param name="intIndex">当前题目序号</param>
        public static void SetCurrentQuestionByIndex(int intIndex)
        {
            // Replaces any pending questions with one entry that refers to an existing question of
            // the current lesson. An index outside the list throws, and CurrentData must be a
            // lesson.
            TempQuestionDatas = new QuestionData[1];
            TempQuestionDatas[0] = ((TeachData)CurrentData).Question[intIndex];
        }

        /// <summary>
        /// 储存当前课程
        /// </summary>
        public static void SaveCurrentTeach()
        {
            // With no current object, saving is silently skipped.
            if (CurrentData == null)
            {
                return;
            }
            try
            {
                // IsTemp is set only by UpdateCurrentTeachDirectory. When it is true the lesson is
                // written to Teach.dat in its own folder. Otherwise it is stored as the user's
                // last lesson inside User.dat.
                TeachData teachData = ((TeachData)CurrentData);

                // 获取临时课程
                if (IsTemp)
                {
                    // 保存课程数据
                    DataControl.SaveTeachData(teachData, GetTeachFile(teachData.Directory));
                }
                else
                {
                    // 保存最近课程
                    DataControl.UpdateLastTeachData(teachData);

                    // 设置用户课程数据
                    SaveUser();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 储存当前课程
        /// </summary>
        /// <param name="diriSave">储存的目录</param>
        public static void SaveCurrentTeach(DirectoryInfo diriSave)
        {
            try
            {
                // 获取当前课程数据
                TeachData teachData = ((TeachData)CurrentData);

                // The stored copy names the save directory; the current lesson keeps its own.
                DirectoryInfo diriCurrent = teachData.Directory;
                teachData.Directory = diriSave;

                // 设置用户课程数据
                try
                {
                    // Teach.dat is written into diriSave while the lesson temporarily names
                    // diriSave as its folder.
                    DataControl.SaveTeachData(teachData, GetTeachFile(diriSave));
                }
                finally
                {
                    // finally restores the folder even when the write fails, so the current lesson
                    // never stays pointed at the save folder.
                    teachData.Directory = diriCurrent;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 导出当前课程
        /// </summary>
        /// <param name="diriOutput">导出的目录</param>
        public static void OutputCurrentTeach(DirectoryInfo diriOutput)
        {
            // Mirrors ImportTeach in the other direction. The blackboards, slides and question
            // folders are copied from the lesson's folder into diriOutput, and then Teach.dat is
            // written there naming diriOutput. CurrentData keeps its own folder afterwards.
            try
            {
                // 获取当前课程数据
                TeachData teachData = ((TeachData)CurrentData);

                // 复制课程文件
                CopyFiles(teachData.Directory, diriOutput, "Blackboards", "*.png");
                CopyFiles(teachData.Directory, diriOutput, "PPTs", "*.ppt");

                // 复制课程题目
                foreach (QuestionData questionData in teachData.Question)
                {
                    // Passes "*.*" explicitly, so every file in each question folder is exported.
                    CopyFiles(teachData.Directory, diriOutput, GetQuestionDirectory(questionData), "*.*");
                }

                // 储存课程到导出目录
                SaveCurrentTeach(diriOutput);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 保存所有题目
        /// </summary>
        public static void SaveAllQuestions()
        {
            // Appends every non-null pending question to the current lesson in array order,
            // skipping empty slots. The pending array must exist, since a null array throws here.
            // The array is not cleared afterwards.
            try
            {
                for (int i = 0; i < TempQuestionDatas.Length; i++)
                {
                    if (TempQuestionDatas[i] != null)
                    {
                        ((TeachData)CurrentData).Question.Add(TempQuestionDatas[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // 保存当前课程
            SaveCurrentTeach();
        }

        /// <summary>
        /// 创建当前课程目录
        /// </summary>
        /// <param name="strFilePath">目录追加路径</param>
        /// <returns>当前课程目录</returns>
        public static string CreateCurrentTeachFilePath(string strFilePath = "")
        {
            try
            {
                // Passes blnCreate as true, so the folder, or the subfolder strFilePath, is
                // created if missing. Any error is logged and an empty string returned instead of
                // thrown.
                return GetTeachFilePath(((TeachData)CurrentData).Directory, strFilePath, true);
            }
            catch(Exception ex) 
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentTeachFilePath", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 创建临时书写题目
        /// </summary>
        public static void CreateTempWriteQuestion()
        {
            try
            {
                // Type "2" is the code UpdateCurrentAnswer handles on its single-question path.
                // The one entry gets an empty right answer.
                TempQuestionDatas = new QuestionData[1];
                TempQuestionDatas[0] = DataControl.CreateQuestionData("2", string.Empty);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 创建临时选择题目
        /// </summary>
        /// <param name="strRightAnswers">正确答案</param>
        public static void CreateTempChoiceQuestion(string[] strRightAnswers)
        {
            try
            {
                // One pending question of type "1" is made per right answer, in order: {"A","C"}
                // gives two entries with right answers "A" and "C". An empty array leaves zero
                // pending questions.
                TempQuestionDatas = new QuestionData[strRightAnswers.Length];
                for (int i = 0; i < strRightAnswers.Length; i++)
                {
                    TempQuestionDatas[i] = DataControl.CreateQuestionData("1", strRightAnswers[i]);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除当前课程
        /// </summary>
        public static void DeleteCurrentTeach()
        {
            try
            {
                // Removes the current lesson from the user data and persists it. CurrentData still
                // refers to the deleted lesson afterwards.
                DataControl.DeleteTeachData((TeachData)CurrentData);

                SaveUser();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 删除当前题目
        /// </summary>
        public static void DeleteCurrentQuestion()
        {
            try
            {
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新当前课程路径
        /// </summary>
        /// <param name="diriTarget">目标目录</param>
        public static void UpdateCurrentTeachDirectory(DirectoryInfo diriTarget = null)
        {
            try
            {
                // 更新用户课程数据
                CurrentData = DataControl.UpdateTeachDirectoryData((TeachData)CurrentData, diriTarget ?? UserDirectory);

                // A non-null target marks the lesson as temporary, so this and later saves write
                // Teach.dat into that folder instead of User.dat. A null target clears the mark.
                // It must be set before the save below.
                IsTemp = diriTarget != null;

                SaveCurrentTeach();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新当前课程上线状态
        /// </summary>
        /// <param name="strTeachId">课程上线ID</param>
        public static void UpdateCurrentTeachUploadStatus(string strTeachId)
        {
            try
            {
                // The lesson is passed by ref to DataControl, then saved through CurrentData using
                // the mode chosen by IsTemp.
                TeachData teachData = ((TeachData)CurrentData);

                // 更新当前课程上线状态
                DataControl.UpdateTeachUploadData(ref teachData, strTeachId);

                SaveCurrentTeach();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新当前题目上线状态
        /// </summary>
        /// <param name="strQuestionId">题目上线ID</param>
        /// <param name="intIndex">题目序号</param>
        public static void UpdateCurrentQuestionUploadStatus(string strQuestionId, int intIndex = 0)
        {
            try
            {
                // Only a non-empty ID marks the question as uploaded; the empty string clears the
                // mark, while null counts as uploaded because it is not equal to "".
                TempQuestionDatas[intIndex].ID = strQuestionId;
                TempQuestionDatas[intIndex].IsUpload = strQuestionId != string.Empty;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新当前题目的答题情况
        /// </summary>
        /// <param name="strQuestionType">题目类型</param>
        /// <param name="students">答题情况</param>
        /// <param name="blnIsUpload">上线情况</param>
        public static void UpdateCurrentAnswer(string strQuestionType, Student[] students, bool? blnIsUpload = null)
        {
            try
            {
                // Type "1" updates every pending question and passes its position i, so each
                // choice entry is matched with the same student answers at its own index. Type "2"
                // updates only the first entry. Any other type changes nothing.
                switch (strQuestionType)
                {
                    case "1":
                        for (int i = 0; i < TempQuestionDatas.Length; i++)
                        {
                            TempQuestionDatas[i] = DataControl.UpdateChoiceAnswerData(TempQuestionDatas[i], students, blnIsUpload, i);
                        }
                        break;
                    case "2":
                        TempQuestionDatas[0] = DataControl.UpdateWriteAnswerData(TempQuestionDatas[0], students, blnIsUpload);
                        break;
                }
            }
            catch (Exception ex)
            {
                // On any failure the pending questions are discarded, so the getters below return
                // empty or null and SaveAllQuestions cannot add half-updated data.
                TempQuestionDatas = null;

                throw ex;
            }
        }

        /// <summary>
        /// 获取当前课程目录
        /// </summary>
        /// <param name="strFilePath">目录追加路径</param>
        /// <returns>当前课程目录</returns>
        public static string GetCurrentTeachFilePath(string strFilePath = "")
        {
            try
            {
                // Same path as CreateCurrentTeachFilePath but without creating the folder, so the
                // returned path may not exist.
                return GetTeachFilePath(((TeachData)CurrentData).Directory, strFilePath);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentTeachFilePath", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程目录
        /// </summary>
        /// <returns>当前课程目录名称</returns>
        public static string GetCurrentTeachDirectory()
        {
            try
            {
                // Only the folder's name is returned, not its full path.
                return ((TeachData)CurrentData).Directory.Name;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentTeachDirectory", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程题目目录
        /// </summary>
        /// <param name="strFile">后续目录</param>
        /// <returns>当前课程题目目录</returns>
        public static string GetCurrentQuestionPath(string strFile = "")
        {
            // With no pending questions there is no folder to name, so an empty string is
            // returned.
            if (TempQuestionDatas == null)
            {
                return string.Empty;
            }

            try
            {
                // The question folder path ends with a separator, so strFile is appended directly:
                // start time "10:05:30" gives "<lesson>\10：05：30\" + strFile. This getter also
                // creates the folder if it is missing.
                return GetTeachQuestionPath(((TeachData)CurrentData).Directory, TempQuestionDatas[0]) + strFile;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionPath", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程题目目录
        /// </summary>
        /// <returns>当前课程题目目录</returns>
        public static string GetCurrentQuestionDirectory()
        {
            try
            {
                return GetQuestionDirectory(TempQuestionDatas[0]);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionDirectory", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程题目描述文件
        /// </summary>
        /// <param name="strFileName">描述文件名称</param>
        /// <returns>当前课程题目目录集合</returns>
        public static FileInfo[] GetCurrentQuestionFiles(string strFileName = "")
        {
            try
            {
                // Resolves, and creates if missing, the first pending question's folder, then
                // lists the files matching strFileName used as the search pattern. Errors are
                // logged and give an empty array.
                DirectoryInfo diriParent = new DirectoryInfo(GetTeachQuestionPath(((TeachData)CurrentData).Directory, TempQuestionDatas[0]));

                return diriParent.GetFiles(strFileName);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionFiles", ex.Message);
                return new FileInfo[0];
            }
        }

        /// <summary>
        /// 获取当前课程题目数量
        /// </summary>
        /// <returns>当前课程题目数量</returns>
        public static int GetCurrentQuestionCount()
        {
            // Not wrapped like the getters around it: with no pending questions this throws
            // NullReferenceException instead of returning a default.
            return TempQuestionDatas.Length;
        }

        /// <summary>
        /// 获取当前课程题目类型
        /// </summary>
        /// <returns>当前课程题目类型</returns>
        public static string GetCurrentQuestionType()
        {
            try
            {
                // Reads the type of the first pending entry only; every entry from one create call
                // shares that type.
                return TempQuestionDatas[0].Type;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionType", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程题目开始时间
        /// </summary>
        /// <returns>当前课程题目开始时间</returns>
        public static string GetCurrentQuestionStartTime()
        {
            try
            {
                // The start time also names the question's folder through GetQuestionDirectory.
                return TempQuestionDatas[0].StartTime;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionStartTime", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 获取当前课程所有题目正确答案
        /// </summary>
        /// <returns>当前课程题目正确答案</returns>
        public static string[] GetCurrentAllQuestionRightAnswer()
        {
            try
            {
                if (TempQuestionDatas == null)
                {
                    return null;
                }
                // Returns one right answer per pending entry, in array order; a choice set made
                // from {"A","C"} gives {"A","C"}.
                return TempQuestionDatas.Select(p => p.RightAnswer).ToArray();
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionRightAnswer", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取当前课程题目正确答案
        /// </summary>
        /// <param name="intIndex">题目序号</param>
        /// <returns>当前课程题目正确答案</returns>
        public static string GetCurrentQuestionRightAnswer(int intIndex = 0)
        {
            try
            {
                if (TempQuestionDatas == null)
                {
                    return null;
                }
                // An index outside the pending array is caught, logged and gives null.
                return TempQuestionDatas[intIndex].RightAnswer;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionRightAnswer", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取当前课程题目答题情况
        /// </summary>
        /// <param name="intIndex">题目序号（需要根据班级课程再定）</param>
        /// <returns>当前课程题目答题情况</returns>
        public static DataTable GetCurrentQuestionAnswerTable(int intIndex = 0)
        {
            try
            {
                // Returns the answer table of the chosen entry; errors such as no pending
                // questions give null.
                return TempQuestionDatas[intIndex].Answer;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionAnswerTable", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 获取当前课程题目答题情况书写文件
        /// </summary>
        /// <param name="drAnswer">答题情况</param>
        /// <returns>当前课程题目答题情况书写文件</returns>
        public static List<string> GetCurrentAnswerFileList(DataRow drAnswer)
        {
            try
            {
                // The write-file column holds file names joined by '|': "a.png|b.png" gives two
                // items. An empty or DBNull value gives a list holding one empty string, not an
                // empty list.
                return drAnswer[DataConstant.WRITE_FILE].ToString().Split('|').ToList();
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCurrentQuestionAnswerTable", ex.Message);
                return new List<string>();
            }
        }

        #region 共用方法

        /// <summary>
        /// 设置用户目录
        /// </summary>
        /// <param name="strLoginName">登录名</param>
        private static void SetUserPath(string strLoginName)
        {
            // The folder is resolved again only when no folder is set or the login name differs
            // from the folder's name, so repeated loads of one user reuse it.
            try
            {
                // 判断用户目录是否已经为该登录名设置
                if (UserDirectory == null || UserDirectory.Name != strLoginName)
                {
                    // 从配置文件中读取目录值
                    string userPath = XMLHelper.ReadXMLValue(PathHelper.GetConfigFile(), "CONFIG", "PATH");
                    // A missing or empty PATH value in the config file falls back to the default
                    // data path.
                    if (string.IsNullOrEmpty(userPath))
                    {
                        // 无用户目录，则使用默认路径
                        userPath = PathExecute.GetFilePath().FullName;
                    }

                    // 用户路径根据登录名创建一个独立
                    UserDirectory = new DirectoryInfo(userPath).CreateSubdirectory(strLoginName);
                }
            }
            catch (Exception ex)
            {
                // The failure is logged, then replaced by a new exception that carries only the
                // original message.
                zalneDorController.GetInstance().WriteErrorLog("SetUserPath", ex.Message);
                throw new Exception("设置用户路径失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取用户数据文件路径
        /// </summary>
        /// <returns>用户数据文件路径</returns>
        private static string GetUserFile()
        {
            // The user data file is always User.dat directly inside the login's folder.
            return UserDirectory.FullName + Path.DirectorySeparatorChar + "User.dat";
        }

        /// <summary>
        /// 获取课程指定路径
        /// </summary>
        /// <param name="strFilePath">指定路径</param>
        /// <returns>课程指定路径</returns>
        public static string GetTeachFilePath(DirectoryInfo diriTeach, string strFilePath = "", bool blnCreate = false)
        {
            // The result always ends with a separator: "<dir>\" for an empty strFilePath and
            // "<dir>\PPTs\" for "PPTs". That is why callers append file names directly.
            string path = string.Format("{0}{1}{2}", diriTeach.FullName, Path.DirectorySeparatorChar, strFilePath);
            if (!string.IsNullOrEmpty(strFilePath))
            {
                path = string.Format("{0}{1}", path, Path.DirectorySeparatorChar);
            }
            // A missing folder is created only when blnCreate is true; otherwise the path is
            // returned even if it does not exist.
            if (!Directory.Exists(path))
            {
                if (blnCreate)
                {
                    Directory.CreateDirectory(path);
                }
            }
            return path;
        }

        /// <summary>
        /// 获取课程文件路径
        /// </summary>
        /// <returns>课程路径</returns>
        public static string GetTeachFile(DirectoryInfo diriTeach)
        {
            // 先获取课程目录
            string strTeachFilePath = GetTeachFilePath(diriTeach);

            // 如果课程目录不存在
            if (string.IsNullOrEmpty(strTeachFilePath))
            {
                throw new Exception("找不到课程目录");
            }

            // 返回课程文件路径
            return GetTeachFilePath(diriTeach) + "Teach.dat";
        }

        /// <summary>
        /// 获取课程指定路径
        /// </summary>
        /// <param name="strSecondPath">一级目录</param>
        /// <param name="strFile">文件名称</param>
        /// <returns>课程文件集合</returns>
        public static string[] GetTeachFiles(DirectoryInfo diriTeach, string strSecondPath, string strFile)
        {
            // Unlike GetTeachFilePath there is no trailing separator here. A missing subfolder
            // gives an empty array instead of an exception.
            string path = string.Format("{0}{1}{2}", diriTeach.FullName, Path.DirectorySeparatorChar, strSecondPath);
            if (Directory.Exists(path))
            {
                return Directory.GetFiles(path, strFile);
            }
            else
            {
                return new string[0];
            }
        }

        /// <summary>
        /// Gives the question's folder under the lesson folder and creates it on demand, ending
        /// with a separator.
        /// </summary>
        private static string GetTeachQuestionPath(DirectoryInfo diriTeach, QuestionData questionData)
        {
            return GetTeachFilePath(diriTeach,  GetQuestionDirectory(questionData), true);
        }

        /// <summary>
        /// ASCII colons are replaced with full-width ones because ':' is not allowed in Windows
        /// file names: "08:30:15" becomes "08：30：15".
        /// </summary>
        private static string GetQuestionDirectory(QuestionData questionData)
        {
            return questionData.StartTime.Replace(":", "：");
        }

        /// <summary>
        /// 复制课程文件
        /// </summary>
        /// <param name="diriSource">原始目录</param>
        /// <param name="diriTarget">目标目录</param>
        /// <param name="strFolder">子目录名称</param>
        /// <param name="strFileType">文件类型</param>
        private static void CopyFiles(DirectoryInfo diriSource, DirectoryInfo diriTarget, string strFolder, string strFileType = "*.*")
        {
            // Source is the subfolder inside diriSource. If it is missing, nothing is copied and
            // no target folder is created.
            string strSource = GetTeachFilePath(diriSource, strFolder);
            if (!Directory.Exists(strSource))
            {
                return;
            }

            string[] strFiles = Directory.GetFiles(strSource, strFileType);
            // The same applies when no file matches the pattern, so empty subfolders are never
            // created in the target.
            if (strFiles.Length == 0)
            {
                return;
            }

            // CreateSubdirectory returns the folder even when it already exists, so repeated
            // copies reuse it.
            DirectoryInfo diriSub = diriTarget.CreateSubdirectory(strFolder);
            foreach (var strFile in strFiles)
            {
                // Copies the files at the top of the folder only (no recursion), overwriting files
                // of the same name in the target.
                File.Copy(strFile, diriSub.FullName + Path.DirectorySeparatorChar + Path.GetFileName(strFile), true);
            }
        }
        #endregion
    }
    /// <summary>
    /// Key names that GetTeaches looks for in its search dictionary. A caller must use these exact
    /// strings, and the lookup uses the dictionary's own comparer.
    /// </summary>
    public class SearchConstant
    {
        public const string TEACHDATA_CLASSID = "ClassID";
        public const string TEACHDATA_COURSEID = "CourseID";
        public const string TEACHDATA_CLASSNAME = "ClassName";
        public const string TEACHDATA_COURSENAME = "CourseName";
        public const string TEACHDATA_YEAR = "year";
        public const string TEACHDATA_MONTH = "month";
        public const string TEACHDATA_DAY = "day";
        public const string TEACHDATA_UPLOADNAME = "uploadName";
        public const string TEACHDATA_UPLOAD = "upload";
    }
}
