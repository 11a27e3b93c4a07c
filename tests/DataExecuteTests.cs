/*
 * End-to-end xUnit checks of DataBusiness against a real data folder. DataFolderFixture runs once
 * for the class through IClassFixture: it creates the folder, points CONFIG PATH at it and loads
 * the temporary user. Because DataBusiness and UserData keep static state that all these tests
 * share, each test uses fresh random names and filters classes or lessons by them instead of
 * counting everything. A restart is imitated by replacing the UserData instance and calling
 * LoadTempUser, after which the saved data is expected back from disk.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DataExecute;
using evreRelClassBase;
using TPTBase;
using UNoteSDK;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DataBusiness keeps one user in static state, so its jobs share one data folder, set once through CONFIG PATH.
    /// </summary>
    public class DataFolderFixture
    {
        /// <summary>
        /// Unique per fixture, so a run does not see lessons left by earlier runs.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "evreRelData" + Guid.NewGuid().ToString("N"));

        public DataFolderFixture()
        {
            Directory.CreateDirectory(Root);
            // PATH is written before LoadTempUser so the user data is loaded from Root; a named
            // user's folder is expected under Root as well.
            XMLHelper.WriteXMLValue(PathHelper.GetConfigFile(), "CONFIG", "PATH", Root);
            DataBusiness.LoadTempUser();
        }
    }

    public class DataExecuteTests : IClassFixture<DataFolderFixture>
    {
        private readonly DataFolderFixture data;

        public DataExecuteTests(DataFolderFixture data)
        {
            this.data = data;
        }

        private static string NewName(string prefix)
        {
            // Six hex digits of a GUID keep names distinct among tests that share static state.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        private static int IndexOfClass(string strClassName)
        {
            DataTable classes = DataBusiness.GetClassTable();
            // The row's position is the index that SetCurrentClassByIndex and UpdateClassCourses
            // take; Single throws when the name is missing or repeated.
            return classes.Rows.IndexOf(classes.AsEnumerable().Single(r => r[DataConstant.NAME].ToString() == strClassName));
        }

        private static TeachData NewCurrentLesson(string strClassName)
        {
            string lesson = NewName("lesson");
            DataBusiness.AddTeach(lesson, strClassName);
            // SetCurrentTeach with no argument is expected to make the lesson just added current,
            // and UpdateCurrentTeachDirectory then gives it a folder.
            DataBusiness.SetCurrentTeach();
            DataBusiness.UpdateCurrentTeachDirectory();
            // An empty filter returns all lessons, narrowed here by the unique upload name.
            return DataBusiness.GetTeaches(new Dictionary<string, string>()).Single(t => t.UploadName == lesson);
        }

        [Fact]
        public void UserIsSavedAndReloadedForTheTemporaryTeacherAndANamedUser()
        {
            DataBusiness.LoadTempUser();
            string tempId = DataBusiness.GetUserID();
            // Saving, replacing UserData and reloading must give the same temporary id, so the id
            // is stored rather than made anew.
            DataBusiness.SaveUser();
            UserData.SetInstance(new UserData());
            DataBusiness.LoadTempUser();
            Assert.Equal(tempId, DataBusiness.GetUserID());

            DataBusiness.LoadUser("u-01", "王老师", "wang", "secret");
            DataBusiness.SaveUser();
            // A named user is saved in a folder named after its login name inside Root.
            Assert.True(File.Exists(Path.Combine(data.Root, "wang", "User.dat")));
            UserData.SetInstance(new UserData());
            DataBusiness.LoadTempUser();
            // Loading the named user does not replace the temporary one: after a reset
            // LoadTempUser still yields the temporary id.
            Assert.Equal(tempId, DataBusiness.GetUserID());
            DataBusiness.LoadUser("u-01", "王老师", "wang", "secret");
            Assert.Equal("u-01", DataBusiness.GetUserID());
            Assert.Equal("wang", UserData.GetInstance().LoginName);
            // Ends on the temporary user because later tests share this static state.
            DataBusiness.LoadTempUser();
        }

        [Fact]
        public void LocalClassIsAddedListedChosenAndDeleted()
        {
            string name = NewName("class");
            DataTable students = DataBaseExecute.CreateStudentTable();
            students.Rows.Add("1", "s1", "张三", "01", "1");
            students.Rows.Add("2", "s2", "李四", "02", "0");
            DataBusiness.UpdateLocalClass(name, students);

            DataBusiness.SetCurrentClassByIndex(IndexOfClass(name));
            Assert.Equal(name, DataBusiness.GetCurrentClassName());
            // Only the first student, whose row ends in "1", is expected among the current class's
            // students; the row ending in "0" is left out.
            Assert.Equal(new[] { "张三" }, DataBusiness.GetCurrentClassStudent().AsEnumerable().Select(r => r[DataConstant.NAME].ToString()));
            // A local class is expected in the course table with its name as ID.
            Assert.Contains(DataBusiness.GetClassCourseTable(false).AsEnumerable(), r => r[DataConstant.ID].ToString() == name);

            DataBusiness.DeleteLocalClass(name);
            Assert.DoesNotContain(DataBusiness.GetClassTable().AsEnumerable(), r => r[DataConstant.NAME].ToString() == name);
            // An index equal to the row count is one past the end and must raise exactly
            // Exception, not a subtype.
            Assert.Throws<Exception>(() => DataBusiness.SetCurrentClassByIndex(DataBusiness.GetClassTable().Rows.Count));
        }

        [Fact]
        public void ServerClassUpdatesReachTheClassChosenFromTheValidList()
        {
            string hidden = NewName("gone"), kept = NewName("kept");
            DataTable classes = new DataTable();
            classes.Columns.Add("id");
            classes.Columns.Add("name");
            classes.Rows.Add(hidden, hidden);
            classes.Rows.Add(kept, kept);
            DataBusiness.UpdateClasses(classes);
            classes.Rows.RemoveAt(0);
            // The second update leaves hidden out of the server list; kept must still be found by
            // name afterwards.
            DataBusiness.UpdateClasses(classes);

            int index = IndexOfClass(kept);
            DataTable courses = new DataTable();
            courses.Columns.Add("id");
            courses.Columns.Add("name");
            courses.Rows.Add("c1", "数学");
            courses.Rows.Add("c2", "物理");
            DataBusiness.UpdateClassCourses(index, courses);
            courses.Rows.RemoveAt(0);
            // Likewise c1 is dropped, so only the c2 course is expected among the valid courses.
            DataBusiness.UpdateClassCourses(index, courses);
            DataTable students = new DataTable();
            students.Columns.Add("id");
            students.Columns.Add("name");
            students.Columns.Add(DataConstant.STUDENT_CODE);
            students.Rows.Add("s9", "王五", "09");
            DataBusiness.UpdateClassStudents(index, students);

            DataBusiness.SetCurrentClassByIndex(index);
            Assert.Equal(new[] { "物理" }, DataBusiness.GetCurrentClassValidCourse().AsEnumerable().Select(r => r[DataConstant.NAME].ToString()));
            Assert.Equal(new[] { "王五" }, DataBusiness.GetCurrentClassStudent().AsEnumerable().Select(r => r[DataConstant.NAME].ToString()));

            string lesson = NewName("online");
            // Course index 0 counts among valid courses only: with c1 dropped it picks the c2
            // course, as the assertion below checks.
            DataBusiness.AddTeach(lesson, index, 0);
            // Server classes are filtered by their id, here the same string as the name.
            TeachData teach = DataBusiness.GetTeaches(new Dictionary<string, string>() { { SearchConstant.TEACHDATA_CLASSID, kept } }).Single();
            Assert.Equal(lesson, teach.UploadName);
            Assert.Equal("物理", teach.CourseName);
        }

        [Fact]
        public void LessonIsSavedExportedImportedAndDeleted()
        {
            string className = NewName("class");
            TeachData lesson = NewCurrentLesson(className);
            DirectoryInfo folder = lesson.Directory;
            Assert.True(folder.Exists);
            // The folder is named with the upload name followed by the class name in full-width
            // parentheses.
            Assert.Equal(lesson.UploadName + "（" + className + "）", folder.Name);
            // The returned path is used as a prefix, so it is expected to end with a separator.
            File.WriteAllText(DataBusiness.CreateCurrentTeachFilePath("Blackboards") + "page1.png", "png");

            UserData.SetInstance(new UserData());
            DataBusiness.LoadTempUser();
            TeachData reloaded = DataBusiness.GetTeaches(new Dictionary<string, string>() { { SearchConstant.TEACHDATA_UPLOADNAME, lesson.UploadName } }).Single();
            // After the reset the lesson is read back from disk pointing at the same folder.
            Assert.Equal(folder.FullName, reloaded.Directory.FullName);

            DirectoryInfo output = Directory.CreateDirectory(Path.Combine(data.Root, NewName("export")));
            DataBusiness.SetCurrentTeach(reloaded);
            DataBusiness.OutputCurrentTeach(output);
            Assert.True(File.Exists(Path.Combine(output.FullName, "Blackboards", "page1.png")));
            // Exporting copies the files into output but leaves the lesson pointing at its own
            // folder.
            Assert.Equal(folder.FullName, reloaded.Directory.FullName);

            TeachData imported = DataBusiness.LoadTeach(DataBusiness.GetTeachFile(output));
            DataBusiness.ImportTeach(imported, output, false);
            // Importing beside a lesson of the same name adds " (1)" to the folder name, and the
            // class then has two lessons.
            Assert.Equal(folder.Name + " (1)", imported.Directory.Name);
            Assert.Equal("png", File.ReadAllText(Path.Combine(imported.Directory.FullName, "Blackboards", "page1.png")));
            Assert.Equal(2, DataBusiness.GetTeaches(new Dictionary<string, string>() { { SearchConstant.TEACHDATA_CLASSNAME, className } }).Count);

            DataBusiness.SetCurrentTeach(imported);
            // Deleting the imported copy and reloading leaves only the original.
            DataBusiness.DeleteCurrentTeach();
            UserData.SetInstance(new UserData());
            DataBusiness.LoadTempUser();
            Assert.Single(DataBusiness.GetTeaches(new Dictionary<string, string>() { { SearchConstant.TEACHDATA_CLASSNAME, className } }));

            DirectoryInfo empty = Directory.CreateDirectory(Path.Combine(data.Root, NewName("empty")));
            // A folder with no lesson file makes LoadTeach throw an Exception whose message starts
            // with a fixed prefix.
            Exception missing = Assert.Throws<Exception>(() => DataBusiness.LoadTeach(DataBusiness.GetTeachFile(empty)));
            Assert.StartsWith("加载课程数据失败", missing.Message);
        }

        [Fact]
        public void QuestionsAreAnsweredSavedWithTheLessonAndReadBack()
        {
            TeachData lesson = NewCurrentLesson(NewName("class"));

            // Two entries make two items; each student's VoteResult holds one answer per item,
            // null where none was given.
            DataBusiness.CreateTempChoiceQuestion(new[] { "A", "C" });
            Student[] voters =
            {
                new Student() { ID = "s1", Name = "张三", VoteResult = new[] { new StudentChoiceAnswer() { Answer = "A", Time = "3" }, null } },
                new Student() { ID = "s2", Name = "李四", VoteResult = new StudentChoiceAnswer[] { null, null } }
            };
            DataBusiness.UpdateCurrentAnswer("1", voters, false);
            Assert.Equal(2, DataBusiness.GetCurrentQuestionCount());
            DataTable choice = DataBusiness.GetCurrentQuestionAnswerTable(0);
            Assert.Equal("A", choice.Rows[0][DataConstant.CHOICE_ANSWER]);
            // No student answered the second item, so no answer table is expected for it.
            Assert.Null(DataBusiness.GetCurrentQuestionAnswerTable(1));
            DataBusiness.SaveAllQuestions();

            DataBusiness.CreateTempWriteQuestion();
            Student[] writers =
            {
                new Student() { ID = "s1", Name = "张三", Page = new[] { "p1", "p2" } },
                new Student() { ID = "s2", Name = "李四", Page = new string[] { null, "p2" } }
            };
            // Type "2" is a writing question; each Page entry becomes Name_PageN with N its
            // 1-based position, and null pages are skipped, so the second student gives only
            // Page2.
            DataBusiness.UpdateCurrentAnswer("2", writers);
            // Only this one image is written, which the later GetCurrentQuestionFiles check
            // counts.
            File.WriteAllText(DataBusiness.GetCurrentQuestionPath("张三_Page1.png"), "ink");
            DataTable written = DataBusiness.GetCurrentQuestionAnswerTable();
            Assert.Equal(new List<string>() { "张三_Page1", "张三_Page2" }, DataBusiness.GetCurrentAnswerFileList(written.Rows[0]));
            Assert.Equal(new List<string>() { "李四_Page2" }, DataBusiness.GetCurrentAnswerFileList(written.Rows[1]));
            DataBusiness.SaveAllQuestions();

            UserData.SetInstance(new UserData());
            DataBusiness.LoadTempUser();
            TeachData reloaded = DataBusiness.GetTeaches(new Dictionary<string, string>() { { SearchConstant.TEACHDATA_UPLOADNAME, lesson.UploadName } }).Single();
            QuestionData[] questions = DataBusiness.GetTeachQuestions(reloaded);
            // After reload both saved questions come back in order, the choice question with A as
            // its stored right answer and the first student's vote.
            Assert.Equal(new[] { "1", "2" }, questions.Select(q => q.Type));
            Assert.Equal("A", questions[0].RightAnswer);
            Assert.Equal("A", questions[0].Answer.Rows[0][DataConstant.CHOICE_ANSWER]);

            DataBusiness.SetCurrentTeach(reloaded);
            // Index 1 selects the writing question, saved second.
            DataBusiness.SetCurrentQuestionByIndex(1);
            Assert.Equal("2", DataBusiness.GetCurrentQuestionType());
            Assert.Single(DataBusiness.GetCurrentQuestionFiles("*.png"));
            Assert.Equal("张三_Page1", DataBusiness.GetCurrentAnswerFileList(DataBusiness.GetCurrentQuestionAnswerTable().Rows[0])[0]);
        }
    }
}
