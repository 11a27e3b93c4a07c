/*
 * Keeps the shared user record reached through UserData.GetInstance() in step with local files and
 * server tables: who the user is, a list of ClassData entries (each holding a Course and a Student
 * DataTable), and a list of TeachData sessions. Classes, courses and students are never removed
 * here; they are switched off through Vaild or an ENABLED column of "0"/"1", so a HideAll call
 * followed by the matching Update call leaves enabled only what the new table lists. Every
 * index-taking method counts only valid classes, as returned by GetAllValidClassData, and the
 * current session is always the last entry of Teach. Failures inside try blocks are written
 * through zalneDorController and rethrown as a plain Exception carrying a Chinese prefix and the
 * original message.
 */
using System;
using System.IO;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

using TPTBase;
using UNoteSDK;
using zalneDor;

namespace DataExecute
{
	/// <summary>
	/// Every member is static and reads or writes the single instance behind
	/// UserData.GetInstance(), so any change made here is seen by all later callers until
	/// LoadUserData swaps that instance.
	/// </summary>
	internal class DataControl : BaseData
	{
		#region 用户数据
		/// <summary>
		/// Only ID and Name are changed on the existing instance, so LoginName, Password and any
		/// loaded classes and sessions stay as they were.
		/// </summary>
		internal static void CreateTempUserData(string strUserName)//创建临时用户数据
		{
			try
			{
                //将ID设置成唯一
                UserData.GetInstance().ID = DataBaseExecute.GetIdString();
				//保存当前用户姓名到用户数据结构
				UserData.GetInstance().Name = strUserName;
			}
			catch(Exception ex)
			{
                // The rethrown Exception holds only the message text, not the caught exception, so
                // callers see neither the original type nor its stack.
                zalneDorController.GetInstance().WriteErrorLog("CreateTempUserData", ex.Message);
                throw new Exception("创建临时用户数据失败：" + ex.Message);
			}
		}

		/// <summary>
		/// Gives the current user a newly generated ID plus the given name, login name and
		/// password; nothing is written to disk until SaveUserData is called.
		/// </summary>
		internal static void CreateUserData(string strUserName, string strLoginName, string strPassword)//创建用户数据
		{
			try
			{
				//将ID设置成唯一
                UserData.GetInstance().ID = DataBaseExecute.GetIdString();
				//保存当前用户姓名、密码到用户数据结构
                UserData.GetInstance().Name = strUserName;
                UserData.GetInstance().LoginName = strLoginName;
                UserData.GetInstance().Password = strPassword;
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("CreateUserData", ex.Message);
                throw new Exception("创建用户数据失败：" + ex.Message);
			}
		}
        
		/// <summary>
		/// Writes the whole current user record, including its classes and sessions, to the given
		/// path.
		/// </summary>
		internal static void SaveUserData(string strUserFilePath)//保存用户数据 
		{
			try
			{
				//将当前用户数据结构序列化
                DataBaseExecute.Serialize<UserData>(UserData.GetInstance(), strUserFilePath);
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("SaveUserData", ex.Message);
                // Whatever file sits at the path is deleted after a failed write, so a failed save
                // leaves no file there, not even an earlier good copy.
                if (File.Exists(strUserFilePath))
                {
                    File.Delete(strUserFilePath);
                }
				throw new Exception("保存用户数据失败：" + ex.Message); 
			}
		}

		/// <summary>
		/// SetInstance replaces the shared record, so lists obtained earlier through
		/// GetAllClassData or GetAllTeachData belong to the old record and no longer reflect the
		/// loaded one.
		/// </summary>
		internal static void LoadUserData(string strUserFilePath) //加载用户数据
		{
			try
			{
				UserData.SetInstance(DataBaseExecute.DeSerialize<UserData>(strUserFilePath));
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("LoadUserData", ex.Message);
				throw new Exception("加载用户数据失败：" + ex.Message);
			}
		}

        /// <summary>
        /// Reloads from the file first, then overwrites ID, Name and Password, while LoginName,
        /// classes and sessions keep their stored values; the result stays in memory until
        /// SaveUserData writes it back.
        /// </summary>
        internal static void UpdateUserData(string strUserFilePath, string strUserId, string strUserName, string strPassword)//更新用户数据
        {
            try
            {
                // If the load fails, the wrapped message from LoadUserData is wrapped a second
                // time here, so it carries both prefixes.
                LoadUserData(strUserFilePath);
                //重新设置id，姓名和密码
                UserData.GetInstance().ID = strUserId;
                UserData.GetInstance().Name = strUserName;
                UserData.GetInstance().Password = strPassword;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("UpdateUserData", ex.Message);
                throw new Exception("更新用户数据失败：" + ex.Message);
            }
        }
        
        /// <summary>
        /// Reads the ID set by CreateUserData, CreateTempUserData, UpdateUserData or the loaded
        /// file.
        /// </summary>
        internal static string GetUserIDData()//获取当前用户ID数据
		{
			try
			{
                return UserData.GetInstance().ID;
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("GetUserIDData", ex.Message);
                throw new Exception("获取用户ID数据失败：" + ex.Message);
			}
		}
		#endregion

		#region 班级数据
        /// <summary>
        /// Every class with that exact name is marked invalid, duplicates included, and a name that
        /// matches nothing changes nothing; the entries stay in Class, so the positions used by the
        /// index-based methods shift.
        /// </summary>
        internal static void DeleteClassDataByName(string strClassName)//删除指定名称班级数据
        {
            try
            {
                //找到指定名称的班级数据，将其标记为无效
                var classdatas = from classdata in UserData.GetInstance().Class
                                 where classdata.Name == strClassName
                                 select classdata;
                foreach (var classdata in classdatas)
                {
                    classdata.Vaild = false;
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("DeleteClassDataByName", ex.Message);
                throw new Exception("删除指定名称的班级数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Looks the class up by Name and takes the first match; a new entry gets a fresh ID and an
        /// empty course table but no ClassID.
        /// </summary>
        internal static void UpdateLocalClassData(string strClassName, DataTable dtStudent)//更新本地班级数据
        {
            try
            {
                //写入当前班级信息到本地数据结构
                List<ClassData> classDataList = UserData.GetInstance().Class;
                ClassData classDataNode = classDataList.FirstOrDefault(p => p.Name == strClassName);
                //如果找到对应班级数据，则修改；否则，新建一个班级数据
                if (classDataNode == null)
                {
                    classDataNode = new ClassData();
                    classDataNode.ID = DataBaseExecute.GetIdString();
                    classDataNode.Name = strClassName;
                    classDataNode.Course = DataBaseExecute.CreateCourseTable();
                    // The passed table object itself is stored, not a copy, so later edits by the
                    // caller show up in the class.
                    classDataNode.Student = dtStudent;
                    classDataList.Add(classDataNode);
                }
                else
                {
                    // An existing class is made valid again and only its Student table is
                    // replaced; its Course table and IDs are kept.
                    classDataNode.Vaild = true;
                    classDataNode.Student = dtStudent;
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("UpdateLocalClassData", ex.Message);
                throw new Exception("更新本地班级数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// dtClass must have "id" and "name" columns, and classes are matched on ClassID rather
        /// than name. For example, with local A and B and a dtClass listing B and C, calling
        /// HideAllClassData first and then this method leaves A invalid, B valid again, and C
        /// appended.
        /// </summary>
        internal static void UpdateClassData(DataTable dtClass)//更新班级数据
        {
            try
            {
                //保存到本地班级信息
                foreach (DataRow drClass in dtClass.Rows)
                {
                    //根据ClassID查找班级数据
                    ClassData classDataNode = UserData.GetInstance().Class.FirstOrDefault(p => p.ClassID == drClass["id"].ToString());
                    //如果找到班级数据，则修改；否则新建一个班级数据
                    if (classDataNode == null)
                    {
                        classDataNode = new ClassData();
                        classDataNode.ID = DataBaseExecute.GetIdString();
                        classDataNode.ClassID = drClass["id"].ToString();
                        classDataNode.Name = drClass["name"].ToString();
                        classDataNode.Course = DataBaseExecute.CreateCourseTable();
                        classDataNode.Student = DataBaseExecute.CreateStudentTable();
                        // A new class starts with empty course and student tables, to be filled
                        // later through UpdateClassCourseData and UpdateClassStudentData.
                        UserData.GetInstance().Class.Add(classDataNode);
                    }
                    else
                    {
                        // Only the valid flag is refreshed here; a class renamed on the server
                        // keeps its old local Name.
                        classDataNode.Vaild = true;
                    }
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("UpdateClassData", ex.Message);
                throw new Exception("更新班级数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Marks every class invalid so that a following UpdateClassData turns back on only those
        /// still listed.
        /// </summary>
        internal static void HideAllClassData()//屏蔽所有班级数据
        {
            try
            {
                //将所有班级均设置为不可用
                foreach (ClassData classDataNode in UserData.GetInstance().Class)
                {
                    classDataNode.Vaild = false;
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("HideAllClassData", ex.Message);
                throw new Exception("屏蔽所有班级数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// intClassIndex counts among valid classes only. Each incoming row's "id" is matched
        /// against COURSEID: a match is re-enabled, otherwise a row with a fresh local ID, the
        /// course ID and name, and ENABLED "1" is appended.
        /// </summary>
        internal static void UpdateClassCourseData(int intClassIndex, DataTable dtNewCourse)//更新班级学科数据
		{
			try
			{
				//获取指定班级的学科表
				DataTable dtCourseTable = DataControl.GetValidClassDataByIndex(intClassIndex).Course;
				//遍历学科数据表，保存到本地班级信息
				foreach(DataRow drCourse in dtNewCourse.Rows)
				{
					//根据当前遍历的学科ID查找本地班级信息
					DataRow[] drCurRow = dtCourseTable.Select(DataConstant.COURSEID + " = '" + drCourse["id"] + "'");
					//找到则修改，否则新加
					if (drCurRow.Length > 0)
					{
						drCurRow[0][DataConstant.ENABLED] = "1";
					}
					else
					{
						DataRow drCourseDate = dtCourseTable.NewRow();
                        drCourseDate[DataConstant.ID] = DataBaseExecute.GetIdString();
						drCourseDate[DataConstant.COURSEID] = drCourse["id"];
						drCourseDate[DataConstant.NAME] = drCourse["name"];
						drCourseDate[DataConstant.ENABLED] = "1";
                        // The class is looked up again by index, which rebuilds the valid list;
                        // this resolves to the same class as long as no validity flag changed in
                        // between.
                        DataControl.GetValidClassDataByIndex(intClassIndex).Course.Rows.Add(drCourseDate);
					}
				}
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("UpdateClassCourseData", ex.Message);
                throw new Exception("更新班级学科数据失败：" + ex.Message);
			}
		}

        /// <summary>
        /// Sets every course row of the indexed valid class to "0"; pairing this with
        /// UpdateClassCourseData leaves enabled only the courses in the new table.
        /// </summary>
        internal static void HideAllCourseData(int intClassIndex)//屏蔽所有学科数据
        {
            try
            {
                foreach (DataRow drCourse in DataControl.GetValidClassDataByIndex(intClassIndex).Course.Rows)
                {
                    drCourse[DataConstant.ENABLED] = "0";
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("HideAllCourseData", ex.Message);
                throw new Exception("屏蔽学科数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Same match-or-append pattern as UpdateClassCourseData, keyed on STUDENTID; dtNewStudent
        /// needs "id", "name" and a STUDENT_CODE column.
        /// </summary>
        internal static void UpdateClassStudentData(int intClassIndex, DataTable dtNewStudent)//更新班级学生数据
		{
			try
			{
				DataTable dtStudentTable = DataControl.GetValidClassDataByIndex(intClassIndex).Student;
				//遍历学生数据表，保存到本地班级信息
				foreach(DataRow drStudent in dtNewStudent.Rows)
				{
					//根据当前遍历的学生ID查找本地班级信息
					DataRow[] drCurRow = dtStudentTable.Select(DataConstant.STUDENTID + " = '" + drStudent["id"] + "'");
					//找到则修改
					if (drCurRow.Length > 0)
					{
						// An existing student is only re-enabled; its stored name and code are not
						// refreshed from the incoming row.
						drCurRow[0][DataConstant.ENABLED] = "1";
					}
					//未找到则新增
					else
					{
						DataRow drStudentData = dtStudentTable.NewRow();
                        drStudentData[DataConstant.ID] = DataBaseExecute.GetIdString();
						drStudentData[DataConstant.STUDENTID] = drStudent["id"];
						drStudentData[DataConstant.NAME] = drStudent["name"];
						// The student code is copied from a column named by the same constant, so
						// the incoming table must use that column name.
						drStudentData[DataConstant.STUDENT_CODE] = drStudent[DataConstant.STUDENT_CODE];
						drStudentData[DataConstant.ENABLED] = "1";
                        DataControl.GetValidClassDataByIndex(intClassIndex).Student.Rows.Add(drStudentData);
					}
				}
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("UpdateClassStudentData", ex.Message);
                throw new Exception("更新班级学生数据失败：" + ex.Message);
			}
		}

        /// <summary>
        /// Sets every student row of the indexed valid class to "0", ahead of
        /// UpdateClassStudentData turning the current ones back on.
        /// </summary>
        internal static void HideAllStudentData(int intClassIndex)//屏蔽所有学生数据
        {
            try
            {
                foreach (DataRow drStudent in DataControl.GetValidClassDataByIndex(intClassIndex).Student.Rows)
                {
                    drStudent[DataConstant.ENABLED] = "0";
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("HideAllStudentData", ex.Message);
                throw new Exception("屏蔽学生数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the live list, invalid classes included, so adding to or changing it changes the
        /// shared record directly.
        /// </summary>
        internal static List<ClassData> GetAllClassData()//获取所有班级数据
        {
            try
            {
                return UserData.GetInstance().Class;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetAllClassData", ex.Message);
                throw new Exception("获取所有班级数据失败：" + ex.Message);
            }
        }
        
        /// <summary>
        /// Builds a new list on every call, in the same order as Class, holding the same ClassData
        /// objects, so a class's position here is its index for all index-based methods.
        /// </summary>
        internal static List<ClassData> GetAllValidClassData()//获取所有可用班级数据
        {
            List<ClassData> list;
            try
            {
                list = (from classdata in UserData.GetInstance().Class
                        where classdata.Vaild
                        select classdata).ToList();
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetAllValidClassData", ex.Message);
                throw new Exception("获取所有班级数据失败：" + ex.Message);
            }
            return list;
        }

        /// <summary>
        /// With Class holding A (valid), B (invalid) and C (valid), index 1 gives C; an index
        /// outside the valid list throws, and the error is wrapped here.
        /// </summary>
        internal static ClassData GetValidClassDataByIndex(int intClassIndex)//获取指定序号班级数据
        {
            try
            {
                return DataControl.GetAllValidClassData()[intClassIndex];
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetValidClassDataByIndex", ex.Message);
                throw new Exception("获取班级数据失败：" + ex.Message);
            }
        }
        
        /// <summary>
        /// Searches all classes, invalid ones too, and returns the first match by name, or null
        /// when none matches.
        /// </summary>
        internal static ClassData GetClassDataByName(string strClassName)//获取指定名称班级数据
        {
            ClassData classdata;
            try
            {
                classdata = UserData.GetInstance().Class.FirstOrDefault(p => p.Name == strClassName);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetClassDataByName", ex.Message);
                throw new Exception("获取班级数据失败：" + ex.Message);
            }
            return classdata;
        }
        
        /// <summary>
        /// Returns the rows whose ENABLED is the string "1"; AddOnlineTeachData indexes into this
        /// array, so callers must count courses the same way.
        /// </summary>
        internal static DataRow[] GetValidCourseData(ClassData classData)//获取班级可用学科数据
		{
			try
			{
                return classData.Course.Select(DataConstant.ENABLED + " = '1'");
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("GetValidCourseData", ex.Message);
                throw new Exception("获取学科数据失败：" + ex.Message);
			}
		}

        internal static DataRow GetCourseDataByName(ClassData classData, string strCourseName)//获取班级指定名称学科数据
        {
            try
            {
                // A null name is searched as empty, and single quotes are doubled so that a name
                // such as O'Brien is matched literally inside the filter expression.
                DataRow[] drCurRow = classData.Course.Select(DataConstant.NAME + " = '" + (strCourseName ?? string.Empty).Replace("'", "''") + "'");
                // Returns the first match, or null when no course of that name exists; disabled
                // courses are matched too.
                return drCurRow.Length > 0 ? drCurRow[0] : null;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetCourseDataByName", ex.Message);
                throw new Exception("获取学科数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the student rows whose ENABLED is the string "1".
        /// </summary>
        internal static DataRow[] GetValidStudentData(ClassData classData)//获取班级可用学生数据
		{
			try
			{
                return classData.Student.Select(DataConstant.ENABLED + " = '1'");
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("GetValidStudentData", ex.Message);
                throw new Exception("获取学生数据失败：" + ex.Message);
			}
		}
		#endregion

		#region 课程数据
		/// <summary>
		/// Writes one session to its own file; a failure removes whatever file is at the path, the
		/// same as SaveUserData.
		/// </summary>
		internal static void SaveTeachData(TeachData teachData, string strFilePath)//保存课程数据
		{
			try
			{
                //序列化传入的课程数据结构
                DataBaseExecute.Serialize<TeachData>(teachData, strFilePath);
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("SaveTeachData", ex.Message);
                if (File.Exists(strFilePath))
                {
                    File.Delete(strFilePath);
                }
				throw new Exception("保存课程数据失败：" + ex.Message);
			}
		}

		/// <summary>
		/// Returns the loaded session without adding it to Teach; ImportLocalTeachData or
		/// ImportOnlineTeachData does that.
		/// </summary>
		internal static TeachData LoadTeachData(string strTeachFilePath)//加载课程数据
		{
            try
            {
                return DataBaseExecute.DeSerialize<TeachData>(strTeachFilePath);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("LoadTeachData", ex.Message);
                throw new Exception("加载课程数据失败：" + ex.Message);
            }
		}

        /// <summary>
        /// Records a session tied to a class by name only, with no class or course ID, stamped with
        /// the local time.
        /// </summary>
        internal static void AddLocalTeachData(string strTeachName, string strClassName)//添加本地课程数据
        {
            try
            {
                //新建课程数据，保存课程名、课程日期、班级名并添加到用户数据结构中
                TeachData teachData = new TeachData();
                teachData.ClassName = strClassName;
                teachData.UploadName = strTeachName;
                teachData.Date = DateTime.Now;
                // Appending makes this the current session for GetLastTeachData, GetTeachIDData
                // and GetTeachDirectoryData.
                UserData.GetInstance().Teach.Add(teachData);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("AddLocalTeachData", ex.Message);
                throw new Exception("添加课程数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Makes sure a class of the session's name exists before appending the session.
        /// </summary>
        internal static void ImportLocalTeachData(TeachData teachData)//导入本地课程数据
        {
            try
            {
                List<ClassData> classdatas = UserData.GetInstance().Class;
                ClassData classDataNode = classdatas.FirstOrDefault(p => p.Name == teachData.ClassName);
                // A missing class is added as an invalid placeholder with an empty course table
                // and no student table, so it stays out of the valid list and does not shift any
                // class index.
                if (classDataNode == null)
                {
                    classDataNode = new ClassData();
                    classDataNode.ID = DataBaseExecute.GetIdString();
                    classDataNode.Name = teachData.ClassName;
                    classDataNode.Course = DataBaseExecute.CreateCourseTable();
                    classDataNode.Student = null;
                    classDataNode.Vaild = false;
                    classdatas.Add(classDataNode);
                }
                UserData.GetInstance().Teach.Add(teachData);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("AddLocalTeachData", ex.Message);
                throw new Exception("添加课程数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// intClassIndex counts valid classes; intCourseIndex counts enabled courses of that class,
        /// and -1 records the session without a course.
        /// </summary>
        internal static void AddOnlineTeachData(string strTeachName, int intClassIndex, int intCourseIndex)//添加在线课程数据
        {
            try
            {
                //新建课程数据，保存课程名、课程日期、班级信息到用户数据结构中
                TeachData teachData = new TeachData();
                //获取班级数据
                ClassData classData = DataControl.GetValidClassDataByIndex(intClassIndex);
                teachData.ClassID = classData.ClassID;
                teachData.ClassName = classData.Name;
                if (intCourseIndex > -1)
                {
                    //获取学科数据（序号为可用学科中的序号）
                    DataRow dr = DataControl.GetValidCourseData(classData)[intCourseIndex];
                    teachData.CourseID = dr[DataConstant.COURSEID].ToString();
                    teachData.CourseName = dr[DataConstant.NAME].ToString();
                }
                teachData.UploadName = strTeachName;
                teachData.Date = DateTime.Now;
                UserData.GetInstance().Teach.Add(teachData);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("AddOnlineTeachData", ex.Message);
                throw new Exception("添加课程数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Unlike the local import, the class is matched by ClassID, so a class with the same name
        /// but another ID gets a second entry.
        /// </summary>
        internal static void ImportOnlineTeachData(TeachData teachData)//导入在线课程数据
        {
            try
            {
                List<ClassData> classdatas = UserData.GetInstance().Class;
                ClassData classDataNode = classdatas.FirstOrDefault(p => p.ClassID == teachData.ClassID);
                if (classDataNode == null)
                {
                    classDataNode = new ClassData();
                    classDataNode.ID = DataBaseExecute.GetIdString();
                    classDataNode.ClassID = teachData.ClassID;
                    classDataNode.Name = teachData.ClassName;
                    classDataNode.Course = DataBaseExecute.CreateCourseTable();
                    //自动创建学科表并写入当前课程的学科信息
                    classDataNode.Course.Rows.Add();
                    classDataNode.Course.Rows[0][DataConstant.ID] = DataBaseExecute.GetIdString();
                    classDataNode.Course.Rows[0][DataConstant.COURSEID] = teachData.CourseID;
                    classDataNode.Course.Rows[0][DataConstant.NAME] = teachData.CourseName;
                    // The course is stored disabled, so, like its invalid class, it stays out of
                    // the valid lists until a server update enables it.
                    classDataNode.Course.Rows[0][DataConstant.ENABLED] = "0";
                    classDataNode.Student = null;
                    classDataNode.Vaild = false;
                    classdatas.Add(classDataNode);
                }
                UserData.GetInstance().Teach.Add(teachData);
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("AddOnlineTeachData", ex.Message);
                throw new Exception("添加课程数据失败：" + ex.Message);
            }
        }

		/// <summary>
		/// List.Remove drops the first entry equal to teachData; if none matches, nothing changes
		/// and no error is raised.
		/// </summary>
		internal static void DeleteTeachData(TeachData teachData)//删除课程数据
		{
			try
			{
                UserData.GetInstance().Teach.Remove(teachData);
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("DeleteTeachData", ex.Message);
				throw new Exception("删除课程数据失败：" + ex.Message);
			}
		}

		/// <summary>
		/// Replaces the current session in place; an empty Teach list makes Count - 1 equal to -1,
		/// which throws and is wrapped.
		/// </summary>
		internal static void UpdateLastTeachData(TeachData teachData)//更新上一次的课程日期和名称
		{
			try
			{
                //更新最后一个课程数据
                List<TeachData> teachdatas = UserData.GetInstance().Teach;
                teachdatas[teachdatas.Count - 1] = teachData;
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("GetUserTeachData", ex.Message);
                throw new Exception("获取用户课程数据失败：" + ex.Message);
			}
		}

        /// <summary>
        /// Creates a folder under diriTarget named after the session and its class, stores it in
        /// teachData.Directory, and returns the same object.
        /// </summary>
        public static TeachData UpdateTeachDirectoryData(TeachData teachData, DirectoryInfo diriTarget)//更新课程目录数据
        {
            try
            {
                //用课程名和班级名构造目录名
                string dirName = teachData.UploadName + "（" + teachData.ClassName + "）";
                //构造课程目录路径
                string pathName = diriTarget.FullName + Path.DirectorySeparatorChar + dirName;
                //如果临时存放目录存在同名目录
                if (Directory.Exists(pathName))
                {
                    //增加序号的后缀
                    int index = 1;
                    // If "Math（3A）" and "Math（3A） (1)" both exist, index climbs to 2 and the
                    // folder becomes "Math（3A） (2)".
                    while (Directory.Exists(pathName + " (" + index.ToString() + ")"))
                    {
                        index++;
                    }
                    dirName = dirName + " (" + index.ToString() + ")";
                }
                teachData.Directory = diriTarget.CreateSubdirectory(dirName);
                return teachData;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, a failure here is not written to the error log before
                // it reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// teachData is taken by ref, but only fields of the passed object change.
        /// </summary>
        internal static void UpdateTeachUploadData(ref TeachData teachData, string strTeachId)//更新课程上传状态数据
		{
			try
			{
                teachData.ID = strTeachId;
                // IsUpload is false only for exactly the empty string; any other value, including
                // null, counts as uploaded.
                teachData.IsUpload = strTeachId != string.Empty;
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("UpdateTeachUploadData", ex.Message);
                throw new Exception("更新课程上传状态数据失败：" + ex.Message);
			}
		}

		/// <summary>
		/// The last entry of Teach is the current session; an empty list throws and the error is
		/// wrapped.
		/// </summary>
		internal static TeachData GetLastTeachData()//获取最近一次的课程数据
		{
			try
			{
                //返回用户课程数据中的最后一个课程
                List<TeachData> teachdatas = UserData.GetInstance().Teach;
                return teachdatas[teachdatas.Count - 1];
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("GetUserTeachData", ex.Message);
                throw new Exception("获取用户课程数据失败：" + ex.Message);
			}
		}

        /// <summary>
        /// Returns the live session list, so changes to it alter the shared record.
        /// </summary>
        internal static List<TeachData> GetAllTeachData()//获取所有课程数据
        {
            try
            {
                return UserData.GetInstance().Teach;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetUserTeachData", ex.Message);
                throw new Exception("获取用户课程数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Reads the ID of the last session, which UpdateTeachUploadData fills in after upload.
        /// </summary>
        internal static string GetTeachIDData()//获取当前课程ID数据
        {
            try
            {
                //返回用户课程数据的最后一个课程ID
                List<TeachData> teachdatas = UserData.GetInstance().Teach;
                return teachdatas[teachdatas.Count - 1].ID;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetTeachIDData", ex.Message);
                throw new Exception("获取当前课程ID数据失败：" + ex.Message);
            }
        }

        /// <summary>
        /// Returns the folder set by UpdateTeachDirectoryData on the last session.
        /// </summary>
        internal static DirectoryInfo GetTeachDirectoryData()//获取当前课程目录数据
        {
            try
            {
                //返回用户课程数据的最后一个课程目录
                List<TeachData> teachdatas = UserData.GetInstance().Teach;
                return teachdatas[teachdatas.Count - 1].Directory;
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("GetTeachDirectoryData", ex.Message);
                throw new Exception("获取当前课程目录数据失败：" + ex.Message);
            }
        }
		#endregion

		#region 问题和答案数据
        /// <summary>
        /// StartTime is local time of day only, in 24-hour form such as "14:05:09", with no date;
        /// RightAnswer defaults to the empty string.
        /// </summary>
        internal static QuestionData CreateQuestionData(string strQuestionType, string strRightAnswer = "")
		{
			try
			{
				//创建问题数据
				string strTimeNow = DateTime.Now.ToString("HH:mm:ss");
                QuestionData questionData = new QuestionData();
				questionData.Type = strQuestionType;
				questionData.RightAnswer = strRightAnswer;
				questionData.StartTime = strTimeNow;
                return questionData;
			}
			catch(Exception ex)
			{
                zalneDorController.GetInstance().WriteErrorLog("CreateQuestionData", ex.Message);
                throw new Exception("创建手写问题数据失败：" + ex.Message);
			}
		}

        //更新作答问题数据
        internal static QuestionData UpdateChoiceAnswerData(QuestionData questionData, Student[] students, bool? blnIsUpload, int intIndex = 0)
        {
            // Builds a new choice-answer table with one row per student, answered or not, using
            // entry intIndex of each student's VoteResult. If at least one entry is non-null, the
            // table replaces questionData.Answer and the same object is returned; otherwise
            // questionData is left untouched and null is returned. There is no try block, so
            // errors reach the caller unlogged and unwrapped.
            bool blnIsAnswer = false;
            DataTable dt = DataBaseExecute.CreateChoiceAnswerTable();
            foreach (Student student in students)
            {
                DataRow drAnswerStudent = dt.NewRow();
                drAnswerStudent[DataConstant.STUDENTID] = student.ID;
                drAnswerStudent[DataConstant.ANSWER_NAME] = student.Name;
                drAnswerStudent[DataConstant.UPLOAD] = blnIsUpload;
                // An intIndex outside VoteResult throws here; a null entry just leaves the answer
                // and time columns unset for that student.
                StudentChoiceAnswer studentAnswer = student.VoteResult[intIndex];
                if (studentAnswer != null)
                {
                    drAnswerStudent[DataConstant.CHOICE_ANSWER] = studentAnswer.Answer;
                    drAnswerStudent[DataConstant.CHOICE_TIME] = studentAnswer.Time;
                    blnIsAnswer = true;
                }
                dt.Rows.Add(drAnswerStudent);
            }
            //如果存在学生答案，更新答案数据，更新问题数据
            if (blnIsAnswer)
            {
                questionData.Answer = dt;
                return questionData;
            }
            else
            {
                return null;
            }
        }

        //更新手写答案数据
        internal static QuestionData UpdateWriteAnswerData(QuestionData questionData, Student[] students, bool? blnIsUpload)
        {
            // Like UpdateChoiceAnswerData, but each row's WRITE_FILE lists which of the student's
            // first two pages are non-null. It returns questionData with the new table when any
            // student has a page, and null otherwise.
            bool blnIsAnswer = false;
            DataTable dt = DataBaseExecute.CreateWriteAnswerTable();
            foreach (Student student in students)
            {
                //遍历存储学生的作答信息
                //保存学生信息
                DataRow drAnswerStudent = dt.NewRow();
                drAnswerStudent[DataConstant.STUDENTID] = student.ID;
                drAnswerStudent[DataConstant.ANSWER_NAME] = student.Name;
                drAnswerStudent[DataConstant.UPLOAD] = blnIsUpload;
                //保存文件名
                string strAnswerFile = string.Empty;
                // Only Page[0] and Page[1] are checked, and names are numbered from 1.
                for (int index = 0; index < 2; index++)
                {
                    if (student.Page[index] != null)
                    {
                        strAnswerFile += "|" + student.Name + "_Page" + (index + 1).ToString();
                        blnIsAnswer = true;
                    }
                }
                // The leading "|" is dropped, so student Li with both pages gives
                // "Li_Page1|Li_Page2", only the second page gives "Li_Page2", and no pages give
                // "".
                drAnswerStudent[DataConstant.WRITE_FILE] = strAnswerFile.Length > 0 ? strAnswerFile.Substring(1) : string.Empty;
                dt.Rows.Add(drAnswerStudent);
            }
            //如果存在学生答案，更新答案数据，更新问题数据
            if (blnIsAnswer)
            {
                questionData.Answer = dt;
                return questionData;
            }
            else
            {
                return null;
            }
        }
		#endregion
	}
}
