/*
 * Drives Office through COM interop and Win32 calls so that a courseware file can be opened,
 * shown, hidden and closed from the host window. The string constructor picks a FileType from the
 * extension. startFileProcess then opens the file in Word, Excel or PowerPoint, or starts it as a
 * process, and first records the process ids already running. For presentations it runs a looping
 * slide show and builds a PPTWriteBoard overlay; hideCourseFile and reDisplayCourseFile close and
 * reopen the presentation and keep the page, click index and drawing mode in fields between the
 * two. Slide moves and the pen, highlighter and eraser switches keep the board's page in step with
 * the show, and killFileProcess quits the application and ends Office processes started after
 * opening.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;

namespace elvoVo
{
    /// <summary>
    /// http://msdn.microsoft.com/zh-tw/library/hb526745.aspx#ID4EBE
    /// 特别注意，使用Microsoft Office运行Office为活塞的应用程序不推荐用于自动化Office这是因为，Office可能表现出异常的断言对话框，阻止程序是不是要求用户直接与对话框也可能导致Office挂起这是因为，Office不能运行未经许可的一个非交互式或不受信任的环境，包括从COM +服务器，DCOM服务器或NT服务。如果您在这些环境中运行Office，可能会遇到问题
    /// </summary>
    public class InterOp : evreRelClassBase.evreRelWindow
    {
        #region 打开正确视图Office文件并切换到显示课件控制台

        ////////////调用动态链接库///////////////////////////
        [DllImport("USER32.DLL")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Brings a window to the front. It is used with the slide show handle and with the board's
        /// handle, so that input reaches whichever is meant to take it.
        /// </summary>
        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Sends a synthetic keyboard event. setPPTForeground calls it twice: once to press the key
        /// and once, with flag 2, to release it.
        /// </summary>
        [DllImport("USER32.DLL")]
        public static extern void keybd_event(
            byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("USER32.DLL")]
        public static extern void ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// The kind of file, chosen by the string constructor. Every branch of startFileProcess and
        /// killFileProcess keys off it, and OTHERS files are started as a process instead of
        /// through an Office object model.
        /// </summary>
        public enum FileType
        {
            WORD,
            PPT,
            EXCEL,
            OTHERS
        }
        /// <summary>
        /// Set by the string constructor. With the parameterless constructor it keeps the enum
        /// default, WORD, its first member.
        /// </summary>
        public FileType Type
        {
            set;
            get;
        }
        /// <summary>
        /// Path of the courseware file. startFileProcess and reDisplayCourseFile return early when
        /// it equals String.Empty, while OnShowChanged returns on null as well as on empty.
        /// </summary>
        public string OfficeFileName
        {
            get;
            set;
        }

        /// <summary>
        /// True while a slide show is running. It is set after Run succeeds in startFileProcess and
        /// reDisplayCourseFile, and cleared by hideCourseFile, killFileProcess and a failed open.
        /// Most PPT methods return early while it is false.
        /// </summary>
        private bool _isPPTShow = false;
        public bool isPPTShow
        {
            set { _isPPTShow = value; }
            get { return _isPPTShow; }
        }
        /// <summary>
        /// Set by the PPT branch of the string constructor or through IsPPTLoad, and cleared at the
        /// end of killFileProcess. Hiding, redisplay and slide moves do nothing while it is false.
        /// </summary>
        private bool _isPPTLoad = false;
        public bool IsPPTLoad
        {
            set { _isPPTLoad = value; }
            get { return _isPPTLoad; }
        }

        /// <summary>
        /// 记录PPT的页码信息
        /// </summary>
        private int _currentPageCount = 1;
        /// <summary>
        /// 当前PPT的页码数
        /// </summary>
        public int CurrentPageCount
        {
            set { _currentPageCount = value; }
            get { return _currentPageCount; }
        }

        /// <summary>
        /// 记录PPT的点击信息
        /// </summary>
        private int _clickIndex = 0;
        /// <summary>
        /// 当前PPT的点击位置
        /// </summary>
        public int CurrentClickIndex
        {
            // Saved by hideCourseFile from GetClickIndex and replayed by toDesignatedPage, so that
            // the animations already played on the slide come back on redisplay.
            get
            {
                return _clickIndex;
            }
            set
            {
                _clickIndex = value;
            }
        }

        /// <summary>
        /// COM objects for the open file. startFileProcess sets only the ones that match Type, and
        /// dispose drops the references to the application objects.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application wordApp = null;
        private Microsoft.Office.Interop.Word.Document wordDoc = null;
        private Microsoft.Office.Interop.PowerPoint.Application pptApp = null;
        /// <summary>
        /// Kept from the presentation so the show can be started. LoopUntilStopped makes the show
        /// wrap past the last slide instead of ending.
        /// </summary>
        private Microsoft.Office.Interop.PowerPoint.SlideShowSettings pptSlideShowSettings = null;
        private Microsoft.Office.Interop.PowerPoint.Presentation pptPresSet = null;
        private Microsoft.Office.Interop.Excel.Application excelApp = null;
        private Microsoft.Office.Interop.Excel.Workbook excelWorkbook = null;
        /// <summary>
        /// Process started for OTHERS files. killFileProcess kills it.
        /// </summary>
        private Process pr = null;

        /// <summary>
        /// Processes already running when startFileProcess began; the close sweep leaves them alone.
        /// </summary>
        private int[] otherProcessIds = new int[0];
        /// <summary>
        /// File dialog filter made of description and pattern pairs separated by '|'. It offers
        /// presentations and Word documents first, then all files.
        /// </summary>
        public const string FILTER_DOCUMENT = "课件(*.ppt;*.pptx;*.doc;*.docx)|*.ppt;*.pptx;*.doc;*.docx|所有文件(All)|*.*";
        /// <summary>
        /// Handle of the running slide show window, read again from SlideShowWindow.HWND each time
        /// the show starts. setPPTForeground returns early while it is IntPtr.Zero.
        /// </summary>
        IntPtr currentPPTWindow = IntPtr.Zero;

        /// <summary>
        /// ppt书写板的句柄
        /// </summary>
        IntPtr pptBoardPtr = IntPtr.Zero;

        /// <summary>
        /// PPT课件书写板
        /// </summary>
        public PPTWriteBoard pptBoard = null;

        /// <summary>
        /// 课件模式的转化
        /// </summary>
        public PPTModeType CurrentPPTMode { get; set; } = PPTModeType.Arrow;

        /// <summary>
        /// 橡皮擦的操作
        /// </summary>
        public bool isPointEraserMemory = true;

        /// <summary>
        /// 初始化InterOp类新实例
        /// </summary>
        public InterOp()
        {
        }

        /// <summary>
        /// 初始化InterOp类新实例并指定OfficeFileName的文件名
        /// </summary>
        /// <param name="strName">课件文件名</param>
        public InterOp(String strName)
            : this()
        {
            OfficeFileName = strName;
            // The extension is lower-cased before comparison. For example, "Lesson.PPTX" gives
            // ".pptx", which selects PPT and marks the presentation as loaded, while "notes.txt"
            // falls through to OTHERS.
            string strFileExtension = Path.GetExtension(strName).ToLower();
            if (strFileExtension.Equals(".ppt") || strFileExtension.Equals(".pptx"))
            {
                Type = FileType.PPT;
                _isPPTLoad = true;
            }
            else if (strFileExtension.Equals(".doc") || strFileExtension.Equals(".docx"))
            {
                Type = FileType.WORD;
            }
            else if (strFileExtension.Equals(".xls") || strFileExtension.Equals(".xlsx"))
            {
                Type = FileType.EXCEL;
            }
            else
            {
                Type = FileType.OTHERS;
            }
        }

        /// <summary>
        /// 打开课件文件
        /// </summary>
        public void startFileProcess()
        {
            //必须先给OfficeFileName赋值方可调用
            if (OfficeFileName == String.Empty)
            {
                return;
            }
            // The snapshot is retaken on every call, so only processes started since the latest
            // call can be killed by the close sweep. A file name equal to String.Empty returns
            // before this line and keeps the earlier snapshot.
            otherProcessIds = Process.GetProcesses().Select(p => p.Id).ToArray();
            ////打开word文件
            if (Type == FileType.WORD)
            {
                try
                {
                    // Creating the Application object starts a Word instance through COM.
                    wordApp = new Microsoft.Office.Interop.Word.Application();
                    // Missing.Value stands in for each optional argument left out of the
                    // by-reference COM signature.
                    Object oMissing = System.Reflection.Missing.Value;
                    Object oFalse = false;
                    Object oFileName = OfficeFileName;

                    // Arguments follow the Documents.Open order. The file name comes first,
                    // ReadOnly (third) is false and Visible (twelfth) is false, and every other
                    // argument is omitted.
                    wordDoc = wordApp.Documents.Open(ref oFileName, ref oMissing, ref oFalse, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oFalse, ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                    wordApp.Visible = true;
                }
                catch (Exception ex)
                {
                    // On failure the Word instance is quit if it was created, the reference is
                    // dropped and a collection is forced. The error is then rethrown with a prefix
                    // and only the original message.
                    Object oQuit = System.Reflection.Missing.Value;
                    if (wordApp != null)
                    {
                        wordApp.Quit(ref oQuit, ref oQuit, ref oQuit);
                    }
                    wordApp = null;
                    GC.Collect();
                    throw new Exception("打开word文件错误：" + ex.Message);
                }
            }


            //打开ppt文档
            if (Type == FileType.PPT)
            {
                try
                {
                    // The first attempt to create PowerPoint is retried once after 500 ms. A
                    // second failure goes to the outer catch.
                    try
                    {
                        pptApp = new Microsoft.Office.Interop.PowerPoint.Application();
                    }
                    catch
                    {
                        System.Threading.Thread.Sleep(500);
                        pptApp = new Microsoft.Office.Interop.PowerPoint.Application();
                    }

                    // The arguments are FileName, ReadOnly, Untitled and WithWindow. The file is
                    // opened read-only, not as untitled, and without a document window, so only
                    // the slide show appears.
                    pptPresSet = pptApp.Presentations.Open(OfficeFileName,
                   MsoTriState.msoCTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);

                    pptApp.Visible = MsoTriState.msoTrue;
                    pptSlideShowSettings = pptPresSet.SlideShowSettings;
                    pptSlideShowSettings.LoopUntilStopped = MsoTriState.msoTrue;
                    // Run starts the show. The show window exists only after this, which is why
                    // HWND is read on the next line.
                    pptSlideShowSettings.Run();
                    currentPPTWindow = (IntPtr)pptPresSet.SlideShowWindow.HWND;
                    _isPPTShow = true;

                    // The board is built after _isPPTShow is set, because getPPTTotalPageCount
                    // returns 0 while it is false. The starting page is CurrentPageCount, which is
                    // 1 on a new instance.
                    pptBoard = new PPTWriteBoard(getPPTTotalPageCount(), getCurrentPPTPageCount());

                }
                catch (Exception ex)
                {
                    // A failure anywhere in opening, running or building the board marks the show
                    // as not running and quits PowerPoint before the error is rethrown.
                    _isPPTShow = false;
                    if (pptApp != null)
                    {
                        pptApp.Quit();
                    }
                    pptApp = null;
                    GC.Collect();
                    throw new Exception("打开ppt出错：" + ex.Message);
                }
            }

            //打开excel文件
            if (Type == FileType.EXCEL)
            {
                try
                {
                    excelApp = new Microsoft.Office.Interop.Excel.Application();
                    // _Open takes the file name followed by twelve optional arguments. All twelve
                    // are passed as Missing, so Excel's defaults apply.
                    excelWorkbook = excelApp.Application.Workbooks._Open(OfficeFileName, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    excelApp.Visible = true;
                }
                catch (Exception ex)
                {
                    if (excelApp != null)
                    {
                        excelApp.Quit();
                    }
                    excelApp = null;
                    GC.Collect();
                    throw new Exception("打开excel出错：" + ex.Message);
                }
            }
            if (Type == FileType.OTHERS)
            {
                try
                {
                    // Starts a process whose target is the file name itself. killFileProcess later
                    // kills this same Process object.
                    pr = new Process();
                    pr.StartInfo.FileName = OfficeFileName;
                    pr.Start();
                }
                catch (Exception ex)
                {
                    // The process never started, so there is nothing to kill.
                    pr.Dispose();
                    pr = null;
                    GC.Collect();
                    throw new Exception("打开文件出错" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 修改成由带显示课件的转向工作模式
        /// </summary>
        public void hideCourseFile()
        {
            // Acts only on a loaded presentation whose show is running.
            if (!_isPPTLoad)
            {
                return;
            }
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            try
            {
                try
                {
                    // Position and click index are read before closing so that reDisplayCourseFile
                    // can reopen at the same place. For example, slide 5 after two animation
                    // clicks gives CurrentPageCount 5 and CurrentClickIndex 2.
                    CurrentPageCount = pptPresSet.SlideShowWindow.View.CurrentShowPosition;
                    CurrentClickIndex = pptPresSet.SlideShowWindow.View.GetClickIndex();
                }
                catch (Exception pptExc)
                {
                    // Only this exact COM message is taken to mean the show was already closed.
                    // Any other read error is swallowed, and the close goes ahead with the earlier
                    // page values.
                    if (pptExc.Message.Equals("Presentation (unknown member) : Object does not exist."))
                    {
                        //可以理解成PPT已经被关闭了的
                        _isPPTShow = false;
                        return;
                    }
                }
                // The presentation is closed rather than hidden, so reDisplayCourseFile must open
                // the file again. PowerPoint stays running but minimized, and the board is hidden
                // rather than closed, so the same board object is reused.
                SetForegroundWindow(currentPPTWindow);
                pptPresSet.Close();
                pptBoard.Hide();
                pptApp.WindowState = Microsoft.Office.Interop.PowerPoint.PpWindowState.ppWindowMinimized;
                _isPPTShow = false;
            }
            catch (Exception ex)
            {
                throw new Exception("隐藏ppt出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 修改成由工作模式转向带课件的模式
        /// </summary>
        public void reDisplayCourseFile()
        {
            // Runs only for a loaded presentation whose show is stopped, which is the state
            // hideCourseFile leaves behind.
            if (!_isPPTLoad)
            {
                return;
            }
            if (_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (OfficeFileName == String.Empty)
            {
                return;
            }
            // PowerPoint is started again when the application reference has been dropped, as
            // dispose does.
            if (pptApp == null)
            {
                pptApp = new Microsoft.Office.Interop.PowerPoint.Application();
            }
            try
            {
                // Opened with the same read-only, windowless arguments as in startFileProcess.
                pptPresSet = pptApp.Presentations.Open(OfficeFileName,
                 MsoTriState.msoCTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);

                pptSlideShowSettings = pptPresSet.SlideShowSettings;
                pptSlideShowSettings.LoopUntilStopped = MsoTriState.msoTrue;
                pptSlideShowSettings.Run();
                currentPPTWindow = (IntPtr)pptPresSet.SlideShowWindow.HWND;
                // A 20 ms pause separates starting the show from the jump to the saved position.
                System.Threading.Thread.Sleep(20);
                _isPPTShow = true;
                // A saved page of 0 becomes 1, since slides are numbered from 1.
                if (CurrentPageCount == 0)
                {
                    CurrentPageCount = 1;
                }
                toDesignatedPage(CurrentPageCount, CurrentClickIndex);

                // If a drawing mode was active before hiding, the board is lined up with the slide
                // and the same tool is selected again. Arrow needs no action.
                if (CurrentPPTMode != PPTModeType.Arrow)
                {
                    if (pptBoard != null)
                    {
                        // If the board's page differs from the slide index, the board steps back
                        // one page.
                        if (pptBoard.PPTCurrentPage != pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                        {
                            pptBoard.PreviousPage();
                        }

                        switch (CurrentPPTMode)
                        {
                            case PPTModeType.Pen:
                                switchToPen();
                                break;
                            case PPTModeType.NitePen:
                                switchToNitePen();
                                break;
                            case PPTModeType.Erase:
                                // isPointEraserMemory is read before switchToPointErase, because
                                // that call sets it to true. When stroke erasing was active,
                                // switchToStrokeErase then restores it.
                                bool blnStrokeEraser = !isPointEraserMemory;
                                switchToPointErase();
                                if (blnStrokeEraser) switchToStrokeErase();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here leaves _isPPTShow as it was at the failing step and rethrows
                // with a prefix.
                throw new Exception("重新显示ppt错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 退出课件
        /// </summary>
        public void killFileProcess()
        {
            // Only the PPT path of the string constructor sets _isPPTLoad, so a presentation that
            // was never loaded has nothing to close. Word, Excel and other files go on to their
            // own close steps.
            if (Type == FileType.PPT && !_isPPTLoad)
            {
                return;
            }
            try
            {
                // While the show is running, the board is closed, the presentation is closed and
                // both COM objects are released before PowerPoint quits. While it is hidden, only
                // PowerPoint is quit, because hideCourseFile has already closed the presentation.
                if (Type == FileType.PPT)
                {
                    // Returning here skips the process sweep below and leaves _isPPTLoad set.
                    if (pptApp == null)
                    {
                        return;
                    }
                    if (pptPresSet == null)
                    {
                        return;
                    }
                    if (_isPPTShow)
                    {
                        if (pptBoard != null)
                        {
                            pptBoard.Close();
                            pptBoard = null;
                        }
                        pptPresSet.Close();
                        // ReleaseComObject decrements the runtime wrapper's reference count on the
                        // COM object.
                        Marshal.ReleaseComObject(pptPresSet);
                        pptApp.Quit();
                        Marshal.ReleaseComObject(pptApp);
                    }
                    else
                    {
                        pptApp.Quit();
                        Marshal.ReleaseComObject(pptApp);
                        pptApp = null;
                    }
                    _isPPTShow = false;
                }

                if (Type == FileType.WORD)
                {
                    if (wordApp == null)
                    {
                        return;
                    }
                    // Word is quit without handling the document. Missing leaves SaveChanges,
                    // OriginalFormat and RouteDocument at their defaults.
                    wordDoc = null;
                    Object oMissing = System.Reflection.Missing.Value;
                    wordApp.Quit(ref oMissing, ref oMissing, ref oMissing);
                }
                if (Type == FileType.EXCEL)
                {
                    if (excelApp == null)
                    {
                        return;
                    }
                    // The workbook is closed with SaveChanges false, so unsaved edits are
                    // discarded, and then Excel quits.
                    excelWorkbook.Close(false, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    excelWorkbook = null;
                    excelApp.Quit();
                }
                //关闭打开的程序
                if (Type == FileType.OTHERS)
                {
                    if (pr == null)
                    {
                        return;
                    }
                    // Kills the started process, followed by a collection as in the other teardown
                    // paths.
                    pr.Kill();
                    GC.Collect();
                }
                // 关闭后台PPT进程
                Process[] prs = Process.GetProcesses();
                // This ends the processes named POWERPNT, EXCEL or WINWORD, matching the open type,
                // that were started after startFileProcess began; ones already running then are
                // left alone. It runs after the Quit calls above so lingering processes also end.
                foreach (Process p in prs)
                {
                    if (otherProcessIds.Contains(p.Id))
                        continue;
                    // Process names are compared exactly and without the .exe suffix, the form in
                    // which ProcessName reports them.
                    if (p.ProcessName == "POWERPNT" && p != null && Type == FileType.PPT)
                    {
                        p.Kill();
                    }
                    else if (p.ProcessName == "EXCEL" && p != null && Type == FileType.EXCEL)
                    {
                        p.Kill();
                    }
                    else if (p.ProcessName == "WINWORD" && p != null && Type == FileType.WORD)
                    {
                        p.Kill();
                    }
                }
            }
            catch
            {
                //如果出现错误则结束全部关联程序
                Process[] prs = Process.GetProcesses();
                // If any close step throws, the same sweep runs so that Office processes started
                // since the snapshot still end. The error is not rethrown.
                foreach (Process p in prs)
                {
                    if (otherProcessIds.Contains(p.Id))
                        continue;
                    if (p.ProcessName == "POWERPNT" && p != null && Type == FileType.PPT)
                    {
                        p.Kill();
                    }
                    else if (p.ProcessName == "EXCEL" && p != null && Type == FileType.EXCEL)
                    {
                        p.Kill();
                    }
                    else if (p.ProcessName == "WINWORD" && p != null && Type == FileType.WORD)
                    {
                        p.Kill();
                    }
                }
            }
            // _isPPTLoad is cleared on every path that reaches this line, including the error
            // path. After that, hiding, redisplay and slide moves do nothing.
            _isPPTLoad = false;
        }

        /// <summary>
        /// 切换到上一页PPT（如果有动作则执行动作）
        /// </summary>
        public void PreviousSlide()
        {
            // Acts only on a loaded presentation with an application object.
            if (!IsPPTLoad)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptApp != null)
            {
                try
                {
                    // On the first slide nothing happens, so the board is never stepped below page
                    // 1.
                    if (pptPresSet.SlideShowWindow.View.Slide.SlideIndex == 1)
                        return;

                    // setPPTForeground runs before the move, including its synthetic key press and
                    // release to the show window.
                    setPPTForeground();
                    // Previous can step back through an animation without leaving the slide. The
                    // board only steps back when the slide index now differs from the board's
                    // page.
                    pptPresSet.SlideShowWindow.View.Previous();

                    if (CurrentPPTMode != PPTModeType.Arrow)
                    {
                        if (pptBoard != null)
                        {
                            // For example, moving from slide 4 to slide 3 with the board on page 4
                            // steps the board to 3. A step back inside slide 4 leaves both at 4.
                            if (pptBoard.PPTCurrentPage != pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                            {
                                pptBoard.PreviousPage();
                            }

                            switch (CurrentPPTMode)
                            {
                                case PPTModeType.Pen:
                                    switchToPen();
                                    break;
                                case PPTModeType.NitePen:
                                    switchToNitePen();
                                    break;
                                case PPTModeType.Erase:
                                    bool blnStrokeEraser = !isPointEraserMemory;
                                    switchToPointErase();
                                    if (blnStrokeEraser) switchToStrokeErase();
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 切换到下一页PPT（如果有动作则执行动作）
        /// </summary>
        public void NextSlide()
        {
            if (!IsPPTLoad)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptApp != null)
            {
                try
                {
                    // On the last slide nothing happens. While the show runs, getPPTTotalPageCount
                    // returns Slides.Count, for example 12 on a 12-slide deck, so slide 12 stops
                    // here.
                    if (pptPresSet.SlideShowWindow.View.Slide.SlideIndex == getPPTTotalPageCount())
                        return;

                    setPPTForeground();
                    // Next can play the slide's next animation instead of leaving the slide. The
                    // board only moves forward when the index changes.
                    pptPresSet.SlideShowWindow.View.Next();

                    if (CurrentPPTMode != PPTModeType.Arrow)
                    {
                        if (pptBoard != null)
                        {
                            if (pptBoard.PPTCurrentPage != pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                            {
                                pptBoard.NextPage();
                            }

                            switch (CurrentPPTMode)
                            {
                                case PPTModeType.Pen:
                                    switchToPen();
                                    break;
                                case PPTModeType.NitePen:
                                    switchToNitePen();
                                    break;
                                case PPTModeType.Erase:
                                    bool blnStrokeEraser = !isPointEraserMemory;
                                    switchToPointErase();
                                    if (blnStrokeEraser) switchToStrokeErase();
                                    break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 得到PPT备注
        /// </summary>
        /// <returns>PPT备注内容</returns>
        public string getPPTRemarks()
        {
            // Returns an empty string when the show is stopped, the presentation is not loaded,
            // the type is not PPT or there is no application.
            if (_isPPTShow == false)
            {
                return string.Empty;
            }
            if (_isPPTLoad == false)
            {
                return string.Empty;
            }
            if (Type != FileType.PPT)
            {
                return string.Empty;
            }
            if (pptApp == null)
            {
                return string.Empty;
            }

            try
            {
                // COM shape collections are indexed from 1. Each pass reads the path again from
                // the application through to the current slide's notes page.
                for (int i = 1; i <= pptApp.ActivePresentation.SlideShowWindow.View.Slide.NotesPage.Shapes.Count; i++)
                {
                    zalneDor.zalneDorController.GetInstance().WriteLog(pptApp.ActivePresentation.SlideShowWindow.View.Slide.NotesPage.Shapes[i].Name);
                    // The first shape whose name contains "备注" or "Notes" is taken as the notes
                    // body, and its text is returned trimmed. For example, a notes page holding a
                    // slide image and "Notes Placeholder 2" returns the placeholder's text.
                    if (pptApp.ActivePresentation.SlideShowWindow.View.Slide.NotesPage.Shapes[i].Name.Contains("备注") || pptApp.ActivePresentation.SlideShowWindow.View.Slide.NotesPage.Shapes[i].Name.Contains("Notes"))
                    {
                        return pptApp.ActivePresentation.SlideShowWindow.View.Slide.NotesPage.Shapes[i].TextFrame.TextRange.Text.Trim();
                    }
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                // Errors are logged and turned into an empty string instead of an exception.
                zalneDor.zalneDorController.GetInstance().WriteErrorLog("getPPTRemarks", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// 得到当前PPT页面
        /// </summary>
        /// <param name="strPath">PPT页面存放路径</param>
        public void getPPTPage(string strPath)
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptApp == null)
            {
                return;
            }
            // Does nothing unless a presentation show is running.
            Microsoft.Office.Interop.PowerPoint.Slide s = null;
            try
            {
                //获取当前页面
                s = pptApp.ActivePresentation.SlideShowWindow.View.Slide;
                //存放到指定位置的相应文件中
                s.Export(strPath, Path.GetExtension(strPath), 800, 600);
            }
            catch (Exception ex)
            {
                throw new Exception("保存ppt题目出错：" + ex.Message);
            }
        }

        /// <summary>
        /// 得到Office版本
        /// </summary>
        /// <returns>Office版本号</returns>
        public string getOfficeVersion()
        {
            // Reads Version from the PowerPoint application, so it depends on a presentation
            // having been opened. Word and Excel instances are not consulted.
            return pptApp.Version;
        }

        /// <summary>
        /// 滑动PPT 切换到笔
        /// </summary>
        public void switchToPen()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                // The board is shown, focused, set to the pen and brought to the front so that
                // input reaches it instead of the show.
                if (pptBoard != null)
                {
                    pptBoard.Show();

                    pptBoard.Focus();
                    pptBoard.ToWritePen();
                    CurrentPPTMode = PPTModeType.Pen;
                    SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);

                    // The board only moves forward to catch up. With the board on page 2 and the
                    // show on slide 5, NextPage runs three times; a board ahead of the show is
                    // left where it is.
                    if (pptBoard.PPTCurrentPage < pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                    {
                        int diff = pptPresSet.SlideShowWindow.View.Slide.SlideIndex - pptBoard.PPTCurrentPage;
                        for (int i = 1; i <= diff; i++)
                        {
                            pptBoard.NextPage();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("鼠标变笔错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT 切换到激光笔
        /// </summary>
        public void switchLaserpointer()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                // Records the mode as Pen, as switchToPen does, but selects no tool on the board
                // and does not align its page.
                if (pptBoard != null)
                {
                    pptBoard.Show();

                    pptBoard.Focus();
                    CurrentPPTMode = PPTModeType.Pen;
                    SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("鼠标变激光笔错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT 切换到荧光笔
        /// </summary>
        public void switchToNitePen()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                if (pptBoard != null)
                {
                    pptBoard.Show();

                    pptBoard.Focus();
                    // Follows the same sequence as switchToPen, with the highlighter tool and
                    // NitePen mode.
                    pptBoard.ToNitePen();
                    CurrentPPTMode = PPTModeType.NitePen;
                    SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);
                    if (pptBoard.PPTCurrentPage < pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                    {
                        int diff = pptPresSet.SlideShowWindow.View.Slide.SlideIndex - pptBoard.PPTCurrentPage;
                        for (int i = 1; i <= diff; i++)
                        {
                            pptBoard.NextPage();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("鼠标变荧光笔错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT 切换到橡皮线模式（就是可以擦除一条线）
        /// </summary>
        public void switchToStrokeErase()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                if (pptBoard != null)
                {
                    // Unlike the other tool switches, it neither shows, focuses nor aligns the
                    // board. reDisplayCourseFile and the slide moves call it right after
                    // switchToPointErase, which does those steps.
                    pptBoard.ToStrokeErase();
                    isPointEraserMemory = false;

                    CurrentPPTMode = PPTModeType.Erase;
                    SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("橡皮线擦错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT 切换到橡皮
        /// </summary>
        public void switchToPointErase()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                if (pptBoard != null)
                {
                    pptBoard.Show();

                    pptBoard.Focus();
                    pptBoard.ToPointErase();
                    // Records point erasing, so callers can tell it apart from the stroke erasing
                    // set by switchToStrokeErase.
                    isPointEraserMemory = true;

                    CurrentPPTMode = PPTModeType.Erase;
                    SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);

                    // Same catch-up as in switchToPen, so that erasing acts on the page that
                    // matches the slide.
                    if (pptBoard.PPTCurrentPage < pptPresSet.SlideShowWindow.View.Slide.SlideIndex)
                    {
                        int diff = pptPresSet.SlideShowWindow.View.Slide.SlideIndex - pptBoard.PPTCurrentPage;
                        for (int i = 1; i <= diff; i++)
                        {
                            pptBoard.NextPage();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("鼠标变橡皮错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT 切换到鼠标
        /// </summary>
        public void switchToMouse()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                // Only the board's tool changes and the board stays visible, unlike
                // switchToMouseHiddenCanvas.
                pptBoard.ToArrow();
                CurrentPPTMode = PPTModeType.Arrow;
            }
            catch (Exception ex)
            {
                throw new Exception("变鼠标：" + ex.Message);
            }
        }

        /// <summary>
        /// 滑动PPT，切换到鼠标,并隐藏画板
        /// </summary>
        public void switchToMouseHiddenCanvas()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                // Hides the board without changing its tool. The mode is still recorded as Arrow,
                // so slide moves do not show the board again.
                pptBoard.Visibility = System.Windows.Visibility.Hidden;
                CurrentPPTMode = PPTModeType.Arrow;
            }
            catch (Exception ex)
            {
                throw new Exception("变鼠标：" + ex.Message);
            }
        }

        /// <summary>
        /// 绘制多点的线条
        /// </summary>
        /// <param name="AX">X轴</param>
        /// <param name="AY">Y轴</param>
        /// <param name="BX">X轴</param>
        /// <param name="BY">Y轴</param>
        public void DrawLine(float AX, float AY, float BX, float BY)
        {
            // Draws directly on the show view with PowerPoint's own drawing, in the view's
            // coordinates. It bypasses the board and all the guards used by the other methods.
            pptPresSet.SlideShowWindow.View.DrawLine(AX, AY, BX, BY);
        }

        /// <summary>
        /// 清除笔迹
        /// </summary>
        public void clearHandwriting()
        {
            if (!_isPPTShow)
            {
                return;
            }
            if (Type != FileType.PPT)
            {
                return;
            }
            if (pptPresSet == null)
            {
                return;
            }

            try
            {
                // Clears every stroke on the board and gives the foreground back to the board.
                pptBoard.clearAll();
                SetForegroundWindow(new System.Windows.Interop.WindowInteropHelper(pptBoard).Handle);
            }
            catch (Exception ex)
            {
                throw new Exception("清除笔迹错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void dispose()
        {
            // Only drops the application references and forces a collection. It neither quits the
            // applications nor releases COM objects, which killFileProcess does; the document,
            // workbook and presentation fields are left as they are.
            wordApp = null;
            excelApp = null;
            pr = null;
            pptApp = null;
            GC.Collect();
        }

        /// <summary>
        /// 得到PPT总页数
        /// </summary>
        /// <returns>PPT总页数</returns>
        public int getPPTTotalPageCount()
        {
            // Returns 0 while no show runs, so it must be called after _isPPTShow is set to give
            // the real count.
            if (!_isPPTShow)
            {
                return 0;
            }
            try
            {
                return pptPresSet.Slides.Count;
            }
            catch (Exception ex)
            {
                throw new Exception("获取总页数失败：" + ex.Message);
            }

        }

        /// <summary>
        /// 获取当前PPT页码
        /// </summary>
        /// <returns>当前页码</returns>
        public int getCurrentPPTPageCount()
        {
            try
            {
                // Returns the stored page, last saved by hideCourseFile or set by a caller, not
                // the live show position.
                return CurrentPageCount;
            }
            catch (Exception ex)
            {
                throw new Exception("获取当前页码失败：" + ex.Message);
            }
        }

        /// <summary>
        /// 到指定页
        /// </summary>
        /// <param name="designatedPageCount">指定页码</param>
        /// <param name="clickIndex">点击数</param>
        public void toDesignatedPage(int designatedPageCount, int clickIndex)
        {
            if (!_isPPTShow)
            {
                return;
            }
            // GotoSlide with ResetSlide true starts the slide's animations from the beginning, and
            // GotoClick then plays up to clickIndex. For example, (5, 2) lands on slide 5 after
            // its second click. For page 1 only GotoClick runs, on the slide the show opened with.
            if (designatedPageCount != 1)
            {
                try
                {
                    //跳转到第N页第M点击
                    pptPresSet.SlideShowWindow.View.GotoSlide(designatedPageCount, MsoTriState.msoTrue);
                    pptPresSet.SlideShowWindow.View.GotoClick(clickIndex);
                }
                catch (Exception ex)
                {
                    throw new Exception("到指定页错误：" + ex.Message);
                }
            }
            else
            {
                try
                {
                    //跳转到第1页第M点击
                    pptPresSet.SlideShowWindow.View.GotoClick(clickIndex);
                }
                catch (Exception ex)
                {
                    throw new Exception("到指定页错误：" + ex.Message);
                }
            }
        }

        /// <summary>
        /// 设置PPT窗口前置
        /// </summary>
        public void setPPTForeground()
        {
            if (pptApp == null)
            {
                return;
            }
            if (!_isPPTShow)
            {
                return;
            }
            // Does nothing unless PowerPoint exists, the show runs and its window handle has been
            // read.
            if (currentPPTWindow == IntPtr.Zero)
            {
                return;
            }
            try
            {
                // The show window is brought forward, then key 0x74 is sent as a press followed by
                // a release, so the key goes to that window.
                SetForegroundWindow(currentPPTWindow);
                keybd_event(0x74, 0, 0, 0);
                keybd_event(0x74, 0, 2, 0);
            }
            catch (Exception ex)
            {
                throw new Exception("ppt窗口前置错误：" + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 当窗口显示或隐藏时发生
        /// </summary>
        /// <param name="blnIsShow">是否显示</param>
        protected override void OnShowChanged(bool blnIsShow)
        {
            if (string.IsNullOrEmpty(this.OfficeFileName))
            {
                return;
            }
            // The branch is chosen from the IsShow property. Showing reopens the presentation and
            // hiding closes it; errors from either are logged and not thrown.
            if (this.IsShow)
            {
                try
                {
                    this.reDisplayCourseFile();
                }
                catch (Exception ex)
                {
                    zalneDor.zalneDorController.GetInstance().WriteErrorLog("reDisplayCourseFile", ex.Message);
                }
            }
            else
            {
                try
                {
                    this.hideCourseFile();
                }
                catch (Exception ex)
                {
                    zalneDor.zalneDorController.GetInstance().WriteErrorLog("hideCourseFile", ex.Message);
                }
            }
        }

        /// <summary>
        /// 书写模式改变
        /// </summary>
        /// <param name="NewMode">书写模式</param>
        protected override void OnCorrectModeChange(System.Windows.Controls.InkCanvasEditingMode? NewMode)
        {
            // Maps the host's InkCanvas editing mode onto the board, but only while the show runs.
            if (!_isPPTShow)
            {
                return;
            }
            if (NewMode != null)
            {
                // EraseByStroke maps to switchToStrokeErase, which sets stroke erasing on the board.
                // InkAndGesture maps to the highlighter and Ink to the pen. Modes not listed leave
                // the board unchanged.
                switch (NewMode)
                {
                    case System.Windows.Controls.InkCanvasEditingMode.EraseByStroke:
                        this.switchToStrokeErase();
                        break;
                    // None returns to the arrow through switchToMouse, the same result as a null
                    // mode.
                    case System.Windows.Controls.InkCanvasEditingMode.None:
                        this.switchToMouse();
                        break;
                    case System.Windows.Controls.InkCanvasEditingMode.InkAndGesture:
                        this.switchToNitePen();
                        break;
                    case System.Windows.Controls.InkCanvasEditingMode.Ink:
                        this.switchToPen();
                        break;
                }
            }
            else
            {
                this.switchToMouse();
            }
        }

        /// <summary>
        /// 课件模式的转化
        /// </summary>
        public enum PPTModeType
        {
            /// <summary>
            /// Arrow means the board is not drawing. reDisplayCourseFile and the slide moves select
            /// any other value again after the show changes.
            /// </summary>
            Arrow, Pen, NitePen, Erase
        }

    }
}
