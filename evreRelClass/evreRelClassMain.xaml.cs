/*
 * Runs the main window: a full-screen ink board (inkBoard inside grdBoard) and a toolbar whose
 * toggle buttons drive drawing modes, popups, child windows, screen recording and courseware.
 * Clicks arrive in toolMain_ButtonClick. Hotkeys, popup closing and the end-record panel change a
 * button's IsChecked so that the same button logic runs. Pages are StrokeCollection objects
 * swapped into inkBoard, and the undo and redo stacks are fed by StrokesChanged and emptied on
 * each swap. Recording moves from countdown to start, pause or resume, and end, guarded by two
 * flags. While courseware is open, mode changes are passed on to the InterOp object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using elvoVo;
using elvoVo.FormUserControls;
using elvoVo.HomeToolControls;
using evreRelClassBase;
using evreRelClassBase.BaseControl;
using evreRelClassBase.BaseControl.ImagesButton;
using evreRelClassBase.BaseControl.ToggleButtonControl;
using evreRelClassBase.EventArg;
using evreRelClassMessage;
using GlobalHotKey;
using VideoCaptureTool;
using zalneDor;

namespace evreRelClass
{
    /// <summary>
    /// 主窗口：覆盖桌面的透明画板与工具条，把每个工具接到它的功能上
    /// </summary>
    public partial class evreRelClassMain : Window, ICommDeviceInterface
    {
        #region 变量
        /// <summary>
        /// Windows posts this message when a registered hotkey is pressed. wParam holds the id
        /// given to RegisterHotKey, which is the index into hotKeys.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Alpha 1 of 255 is nearly invisible. Drawing modes use it so the pen lands on the board,
        /// while mouse mode uses Brushes.Transparent so clicks reach the desktop.
        /// </summary>
        private static readonly Brush BRUSH_DRAW = new SolidColorBrush(Color.FromArgb(1, 255, 255, 255));
        /// <summary>
        /// Order used by the color hotkey in RunHotKey.
        /// </summary>
        private static readonly Color[] PEN_COLORS = { Colors.Red, Colors.Yellow, Colors.White };
        /// <summary>
        /// Order used by the width hotkey. The value 2.5 matches penAttributes' starting width, so
        /// the first press moves to 3.5.
        /// </summary>
        private static readonly double[] PEN_SIZES = { 1, 2.5, 3.5 };
        /// <summary>
        /// Created on demand by AddPreview and StartRecord through Directory.CreateDirectory.
        /// </summary>
        private static readonly string WORK_FOLDER = Path.Combine(Path.GetTempPath(), "evreRelClass");    // 录像与预览图的工作目录
        /// <summary>
        /// Only one of these is active at a time. Checking one unchecks the rest in SetDrawMode,
        /// and unchecking the last one falls back to mouse mode.
        /// </summary>
        private static readonly ToolBarButtonType[] DRAW_MODES = { ToolBarButtonType.WritePen, ToolBarButtonType.NiteWritePen,
            ToolBarButtonType.Ereaser, ToolBarButtonType.Mouse, ToolBarButtonType.TextInsert, ToolBarButtonType.ShapeDrawing };

        private string userConfigFile = PathHelper.GetUserConfigFile();
        /// <summary>
        /// These same objects are given to inkBoard.DefaultDrawingAttributes, so a pen-panel change
        /// to penAttributes reaches the board without assigning it again.
        /// </summary>
        private DrawingAttributes penAttributes = new DrawingAttributes() { Color = Colors.Red, Width = 2.5, Height = 2.5, FitToCurve = true };
        private DrawingAttributes niteAttributes = new DrawingAttributes() { Color = Colors.Yellow, Width = 12, Height = 12, IsHighlighter = true };
        /// <summary>
        /// When set, it replaces both BRUSH_DRAW and Brushes.Transparent in every mode, so a chosen
        /// background stays visible.
        /// </summary>
        private Brush boardBackground = null;                    // 选择的背景，null为透明
        private DrawType currentDrawType = DrawType.SolidLine;
        /// <summary>
        /// Start point of the shape being dragged. It is non-null only between mouse down and mouse
        /// up.
        /// </summary>
        private Point? shapeStart = null;
        /// <summary>
        /// Preview stroke, replaced on each mouse move.
        /// </summary>
        private Stroke shapeStroke = null;
        /// <summary>
        /// Moves the whole board while enabled by btnMove. Its changes are appended to inkBoard's
        /// RenderTransform.
        /// </summary>
        private ControlTransformHelper boardMover = null;
        /// <summary>
        /// Saved pages, in preview order. The board's current collection is added on its first
        /// save, so it may not be in the list yet.
        /// </summary>
        private readonly List<StrokeCollection> pages = new List<StrokeCollection>();
        /// <summary>
        /// Text boxes and images of each saved page, keyed by the page's StrokeCollection object
        /// and restored by ShowPage.
        /// </summary>
        private readonly Dictionary<StrokeCollection, UIElement[]> pageChildren = new Dictionary<StrokeCollection, UIElement[]>();
        /// <summary>
        /// Each entry is {added, removed} from one change. Undo removes [0] and re-adds [1]; redo
        /// does the reverse.
        /// </summary>
        private readonly Stack<StrokeCollection[]> undoStack = new Stack<StrokeCollection[]>();
        private readonly Stack<StrokeCollection[]> redoStack = new Stack<StrokeCollection[]>();
        /// <summary>
        /// Turned off while the code itself edits strokes, so those edits aren't recorded as user
        /// changes.
        /// </summary>
        private bool blnHistory = true;

        private VideoModule video = null;
        /// <summary>
        /// True while the start countdown runs. When the countdown control hides, recording starts
        /// only if this is still true.
        /// </summary>
        private bool blnRecordWaiting = false;
        /// <summary>
        /// Makes PauseRecord return early while EndRecord unchecks the Record button.
        /// </summary>
        private bool blnRecordEnding = false;
        /// <summary>
        /// Adds up recorded time across pauses. It is reset only when a new VideoModule is built.
        /// </summary>
        private readonly Stopwatch recordWatch = new Stopwatch();
        private readonly DispatcherTimer recordTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(1) };
        /// <summary>
        /// Full path, with extension, of the current recording; it is handed to the end panel.
        /// </summary>
        private string strVideoFile = string.Empty;
        private HomeToolEndRecordPanel endRecordPanel = null;

        private evreRelClassCamera cameraWindow = null;
        private evreRelClassSmallBlackBoard smallBlackBoard = null;
        private HomeToolSetUppanel setUpPanel = null;
        private InterOp interOp = null;
        private DispatcherTimer trialTimer = null;
        /// <summary>
        /// A model's position in this list is its id for RegisterHotKey, for the lookup in WndProc
        /// and for UnregisterHotKey.
        /// </summary>
        private List<HotKeyModel> hotKeys = new List<HotKeyModel>();
        /// <summary>
        /// Toolbar buttons that only open or close a popup.
        /// </summary>
        private Dictionary<ToolBarButtonType, Popup> buttonPopups = null;
        #endregion

        public evreRelClassMain()
        {
            InitializeComponent();
            // Makes Application.Current.MainWindow refer to this window.
            Application.Current.MainWindow = this;
        }

        #region 启动与关闭
        /// <summary>
        /// The hotkey hook below needs the window handle, which exists by the time the window has
        /// loaded.
        /// </summary>
        private void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 工具条与面板
            toolMain.ButtonClick += toolMain_ButtonClick;
            toolMain.HeadButtonClick = toolMain_HeadButtonClick;
            toolMain.BottomButtonClick = toolMain_BottomButtonClick;
            toolMain.toolHead.thumb.DragDelta += (s, args) =>
                toolMain.Margin = new Thickness(toolMain.Margin.Left, toolMain.Margin.Top + 2 * args.VerticalChange, toolMain.Margin.Right - args.HorizontalChange, toolMain.Margin.Bottom);
            penPanel.PenAttributeChange = penPanel_PenAttributeChange;
            ereaserPanel.EreaserType = ereaserPanel_EreaserType;
            graphPanel.NotifyInkcanvasEditModeChange = args => currentDrawType = args.CurrentType;
            backgroundPanel.BackGroundSelectedChange = backgroundPanel_BackGroundSelectedChange;
            toolPanel.ButtonClick = toolPanel_ButtonClick;
            buttonPopups = new Dictionary<ToolBarButtonType, Popup>() { { ToolBarButtonType.Background, popBackground },
                { ToolBarButtonType.Recsource, popRes }, { ToolBarButtonType.Realia, popRealia }, { ToolBarButtonType.Tool, popTool } };
            foreach (KeyValuePair<ToolBarButtonType, Popup> pair in buttonPopups)
            {
                // 面板关闭时按钮随之抬起
                pair.Value.Closed += (s, args) => ToolButton(pair.Key).IsChecked = false;
            }
            // 资源面板打开时画板接住拖放，关闭后回到工具条所示的模式
            Brush modeBackground = null;
            // modeBackground is a local shared by the two handlers. It holds the background the
            // current mode had set.
            popRes.Opened += (s, args) => { modeBackground = inkBoard.Background; inkBoard.Background = boardBackground ?? BRUSH_DRAW; };
            popRes.Closed += (s, args) => inkBoard.Background = modeBackground;

            // 画板与页
            blackBoardOP.BlackBoardOPUCClick = blackBoardOP_Click;
            blackBoardInk.BlackBoardInkUCClick = blackBoardInk_Click;
            previewViewer.Add += (s, args) => AddBlankPage();
            previewViewer.PreviewClick += (s, args) => ShowPage(((PreviewSelectPanel)s).Index);
            // Starts disabled. Only btnMove turns it on, and every mode change turns it off again.
            boardMover = new ControlTransformHelper(grdBoard, inkBoard) { IsEnabled = false };
            boardMover.MatrixChanged += (m, kind) => AppendTransform(inkBoard, m);
            // Connects the undo history to the board's starting collection, which joins pages only
            // when it is first saved.
            SetBoardStrokes(inkBoard.Strokes);

            // 录制
            startRecord.IsVisibleChanged += startRecord_IsVisibleChanged;
            // Ticks once a second to show the stopwatch time. Pausing stops both the timer and the
            // stopwatch.
            recordTimer.Tick += (s, args) => toolMain.lbRecordTime.Content = Extension.GetTimeFromMilSecond((int)recordWatch.ElapsedMilliseconds);
            // 主窗口打开的非模态窗口都归它所有：点过画板后也留在画板之上
            endRecordPanel = new HomeToolEndRecordPanel() { Owner = this };
            // Checking Record again goes through a new countdown. Because StopRecord cleared
            // video, this starts a new recording.
            endRecordPanel.ButtonClick += (s, args) => ToolButton(ToolBarButtonType.Record).IsChecked = true;

            // 热键
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
            // RegisterGlobalHotKey is the handler that registers a list of hotkeys with Windows.
            // The next line hands it the default list.
            HotKeySettingsManager.Instance.RegisterGlobalHotKeyEvent += RegisterGlobalHotKey;
            HotKeySettingsManager.Instance.RegisterGlobalHotKey(HotKeySettingsManager.Instance.LoadDefaultHotKey());

            // 工具条开始时按下的是笔：画板以笔开始，不打开笔的面板
            inkBoard.DefaultDrawingAttributes = penAttributes;
            inkBoard.EditingMode = InkCanvasEditingMode.Ink;
            inkBoard.Background = BRUSH_DRAW;
            ConnectReceiver();
        }

        /// <summary>
        /// 连接接收器；未连接且没有有线设备时只能试用5分钟
        /// </summary>
        private void ConnectReceiver()
        {
            try
            {
                // Passes this window, which implements ICommDeviceInterface (DeviceArrivaled,
                // DeviceRemoved).
                zalneDorController.GetInstance().ConnectInitialize(this);
                zalneDorController.GetInstance().ConnectOpen();
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("ConnectReceiver", ex.Message);
                // If a wired device is present, the failure is only logged and the program runs
                // with no time limit.
                if (!HardWareCheck.CheckWired())
                {
                    // Declining the message ends the program at once. Accepting lets it run under
                    // the five-minute timer.
                    if (!EnsureMessage.Show(ERROR.WIREDANDAP_FAILUR))
                    {
                        Application.Current.Shutdown();
                        return;
                    }
                    trialTimer = new DispatcherTimer() { Interval = TimeSpan.FromMinutes(5) };
                    trialTimer.Tick += (s, args) =>
                    {
                        // The timer is stopped first so the tick runs once. ExitProgram then
                        // closes the window, which runs mainWindow_Closing.
                        trialTimer.Stop();
                        ExitProgram();
                    };
                    trialTimer.Start();
                }
            }
        }

        private void mainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each cleanup step stands alone: recording and connection errors are only logged, so
            // the later steps still run.
            try
            {
                if (video != null)
                {
                    // Stops a running or paused recording without showing the end panel.
                    StopRecord();
                }
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("StopRecord", ex.Message);
            }
            foreach (HotKeyModel model in hotKeys)
            {
                // The id is the model's index, the same id RegisterGlobalHotKey used.
                WinAPI.UnregisterHotKey(new WindowInteropHelper(this).Handle, hotKeys.IndexOf(model));
            }
            if (interOp != null)
            {
                // Ends the courseware process started by OpenCourseware.
                interOp.killFileProcess();
            }
            try
            {
                zalneDorController.GetInstance().ConnectDispose();
            }
            catch (Exception ex)
            {
                zalneDorController.GetInstance().WriteErrorLog("ConnectDispose", ex.Message);
            }
        }

        private void ExitProgram()
        {
            // Close runs mainWindow_Closing's cleanup, then Shutdown ends the application.
            Close();
            Application.Current.Shutdown();
        }
        #endregion

        #region 工具条
        private ToggleButtonControl ToolButton(ToolBarButtonType type)
        {
            // Searches both halves of the toolbar. Returns null if no button has that type.
            return toolMain.toolMidUp.ToolChilds.Concat(toolMain.toolMidDown.ToolChilds).FirstOrDefault(b => b.ButtonType.Equals(type));
        }

        private void toolMain_ButtonClick(object sender, RoutedEventArgs e)
        {
            ImageButtonControl circle = e.OriginalSource as ImageButtonControl;
            if (circle != null)
            {
                // 桌面：收起画板；上课：显示画板
                grdBoard.Visibility = circle.ButtonType.Equals(CircularToolButtonType.Desktop) ? Visibility.Collapsed : Visibility.Visible;
                // Round buttons are handled here and never reach the toggle logic below.
                return;
            }
            ToggleButtonControl button = e.OriginalSource as ToggleButtonControl;
            // Only toggle buttons whose ButtonType is a ToolBarButtonType are handled; all others
            // are ignored.
            if (button == null || !(button.ButtonType is ToolBarButtonType))
            {
                return;
            }
            ToolBarButtonType type = (ToolBarButtonType)button.ButtonType;
            // IsChecked is a nullable bool, and null counts as unchecked.
            bool blnChecked = button.IsChecked == true;
            try
            {
                if (DRAW_MODES.Contains(type))
                {
                    if (blnChecked)
                    {
                        SetDrawMode(type);
                    }
                    else if (!DRAW_MODES.Any(t => ToolButton(t).IsChecked == true))
                    {
                        SetMouseMode();
                    }
                    return;
                }
                switch (type)
                {
                    case ToolBarButtonType.Record:
                        // Checking Record starts the countdown, after which StartRecord either
                        // begins or resumes. Unchecking Record pauses.
                        if (blnChecked) StartRecordCountdown(); else PauseRecord();
                        break;
                    case ToolBarButtonType.RecordEnd:
                        // Only the checked state ends recording. EndRecord unchecks the button
                        // itself.
                        if (blnChecked) EndRecord();
                        break;
                    case ToolBarButtonType.Camera:
                        // The result replaces the field: the window that is open, or null after a
                        // close request.
                        cameraWindow = ShowOrClose(cameraWindow, blnChecked, () => new evreRelClassCamera() { Owner = this });
                        break;
                    case ToolBarButtonType.SmallBlackboard:
                        smallBlackBoard = ShowOrClose(smallBlackBoard, blnChecked, () => new evreRelClassSmallBlackBoard() { Owner = this });
                        break;
                    case ToolBarButtonType.Background:
                    case ToolBarButtonType.Recsource:
                    case ToolBarButtonType.Realia:
                    case ToolBarButtonType.Tool:
                        // A popup follows its button. A popup that closes by itself unchecks the
                        // button through the Closed handler set in mainWindow_Loaded.
                        buttonPopups[type].IsOpen = blnChecked;
                        break;
                    case ToolBarButtonType.PicInsert:
                        if (blnChecked)
                        {
                            // Unchecked at once, so these work as one-shot buttons. The unchecked
                            // state does nothing in this switch.
                            button.IsChecked = false;
                            InsertImage();
                        }
                        break;
                    case ToolBarButtonType.Edit:
                        if (blnChecked)
                        {
                            button.IsChecked = false;
                            StartVideoEditor();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any error from a tool action is shown with this handler's name instead of being
                // thrown on.
                ErrorMessage.Show(ex.Message, "toolMain_ButtonClick");
            }
        }

        /// <summary>
        /// 按下打开窗口，抬起关闭；窗口关闭时自己抬起按钮
        /// </summary>
        private T ShowOrClose<T>(T window, bool blnChecked, Func<T> create) where T : Window
        {
            if (blnChecked)
            {
                // A WPF window that has been closed can't be shown again, so a new one is created
                // once the old one is no longer loaded.
                if (window == null || !window.IsLoaded)
                {
                    window = create();
                }
                window.Show();
                return window;
            }
            if (window != null)
            {
                // 窗口自己关闭时按钮在Closing中抬起，关闭完成后就不再关闭
                Dispatcher.BeginInvoke(new Action(() => { if (window.IsVisible) window.Close(); }));
            }
            // Returning null lets the caller drop its reference, so the next check builds a new
            // window.
            return null;
        }

        private void toolMain_HeadButtonClick(object sender, RoutedEventArgs e)
        {
            // The head bar's minimize button is found by name. Any other head button asks before
            // quitting.
            if (((FrameworkElement)sender).Name == "btnMinimize")
            {
                WindowState = WindowState.Minimized;
            }
            else if (EnsureMessage.Show(ENSURE.QUIT_EVRERELCLASS))
            {
                ExitProgram();
            }
        }

        private void toolMain_BottomButtonClick(object sender, RoutedEventArgs e)
        {
            switch ((ToolBarBottmButtonType)((ImageButtonControl)sender).ButtonType)
            {
                case ToolBarBottmButtonType.MainMenu:
                    // 展开或收起工具条
                    Visibility visible = toolMain.toolMidUp.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                    toolMain.toolMidUp.Visibility = visible;
                    toolMain.toolMidDown.Visibility = visible;
                    toolMain.toolBigCircle.Visibility = visible;
                    break;
                case ToolBarBottmButtonType.SetUp:
                    // Only one settings window exists at a time. It is reused while open, and its
                    // Closed handler clears the field so the next click builds a new one.
                    if (setUpPanel == null)
                    {
                        setUpPanel = new HomeToolSetUppanel() { Owner = this };
                        setUpPanel.Closed += (s, args) => setUpPanel = null;
                        // 水印显示在画板之上，录制时一同录下；空文本即去掉水印
                        setUpPanel.AddWaterEvent = (text, args) => tbWaterMark.Text = text;
                    }
                    setUpPanel.Show();
                    // Brings an already open settings window to the front.
                    setUpPanel.Activate();
                    break;
                case ToolBarBottmButtonType.DeskTop:
                    // Same toggle as the 背板 and 全屏 hotkeys.
                    grdBoard.Visibility = grdBoard.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                    break;
            }
        }

        private void toolPanel_ButtonClick(object sender, RoutedEventArgs e)
        {
            // Closing the popup also unchecks the Tool button through its Closed handler.
            popTool.IsOpen = false;
            // Any button other than btnOpenCourseware opens the about window.
            if (((FrameworkElement)sender).Name == "btnOpenCourseware")
            {
                OpenCourseware();
            }
            else
            {
                new evreRelClassAbout() { Owner = this }.Show();
            }
        }
        #endregion

        #region 书写模式
        private void SetDrawMode(ToolBarButtonType type)
        {
            // 同一时刻只有一种书写模式
            foreach (ToolBarButtonType other in DRAW_MODES.Where(t => t != type))
            {
                // Leaves only the chosen mode checked, so toolMain_ButtonClick never sees an empty
                // set of modes here.
                ToolButton(other).IsChecked = false;
            }
            if (type == ToolBarButtonType.Mouse)
            {
                SetMouseMode();
                return;
            }
            // Turns off board moving, which btnMove may have turned on.
            boardMover.IsEnabled = false;
            inkBoard.Background = boardBackground ?? BRUSH_DRAW;
            switch (type)
            {
                case ToolBarButtonType.WritePen:
                    inkBoard.DefaultDrawingAttributes = penAttributes;
                    inkBoard.EditingMode = InkCanvasEditingMode.Ink;
                    // The pen popup lets the user pick color and width. The highlighter has no
                    // panel.
                    popPen.IsOpen = true;
                    // The interOp calls keep the courseware writing board's tool in step with the
                    // board's.
                    if (interOp != null) interOp.switchToPen();
                    break;
                case ToolBarButtonType.NiteWritePen:
                    inkBoard.DefaultDrawingAttributes = niteAttributes;
                    inkBoard.EditingMode = InkCanvasEditingMode.Ink;
                    if (interOp != null) interOp.switchToNitePen();
                    break;
                case ToolBarButtonType.Ereaser:
                    inkBoard.EditingMode = InkCanvasEditingMode.EraseByPoint;
                    popEreaser.IsOpen = true;
                    if (interOp != null) interOp.switchToPointErase();
                    break;
                case ToolBarButtonType.TextInsert:
                    inkBoard.EditingMode = InkCanvasEditingMode.None;
                    // Text and shape modes return before the slide-show check below, so they keep
                    // working on the board during a show.
                    InsertText();
                    return;
                case ToolBarButtonType.ShapeDrawing:
                    inkBoard.EditingMode = InkCanvasEditingMode.None;
                    // Shapes are drawn by the Preview mouse handlers, not by InkCanvas, so its
                    // editing mode is None.
                    popGraph.IsOpen = true;
                    return;
            }
            if (interOp != null && interOp.isPPTShow)
            {
                // 放映中笔、荧光笔与橡皮写在课件书写板上，画板如鼠标模式让点击落到书写板
                inkBoard.EditingMode = InkCanvasEditingMode.None;
                inkBoard.Background = boardBackground ?? Brushes.Transparent;
            }
        }

        /// <summary>
        /// 鼠标：不再书写，透明处点击落到桌面
        /// </summary>
        private void SetMouseMode()
        {
            inkBoard.EditingMode = InkCanvasEditingMode.None;
            boardMover.IsEnabled = false;
            // With a chosen background the board still takes clicks. Only a null boardBackground
            // gives Brushes.Transparent.
            inkBoard.Background = boardBackground ?? Brushes.Transparent;
            if (interOp != null) interOp.switchToMouse();
        }

        private void penPanel_PenAttributeChange(PenAttributeType sender, object ChangeObj)
        {
            if (sender == PenAttributeType.Color)
            {
                // penAttributes is the board's DefaultDrawingAttributes while the pen is active,
                // so the change applies to the next stroke.
                penAttributes.Color = (Color)ChangeObj;
            }
            else
            {
                // Width and height change together. In this branch ChangeObj must be a double.
                penAttributes.Width = penAttributes.Height = (double)ChangeObj;
            }
        }

        private void ereaserPanel_EreaserType(object sender, EventArgs e)
        {
            // The panel's buttons are told apart by name. Any name other than the two erasers
            // means clear.
            switch (((FrameworkElement)sender).Name)
            {
                case "pointE":
                    inkBoard.EditingMode = InkCanvasEditingMode.EraseByPoint;
                    if (interOp != null) interOp.switchToPointErase();
                    break;
                case "lineE":
                    inkBoard.EditingMode = InkCanvasEditingMode.EraseByStroke;
                    if (interOp != null) interOp.switchToStrokeErase();
                    break;
                default:
                    // Strokes_StrokesChanged records this clear as one undo entry. The text boxes
                    // and images removed on the next line are not recorded.
                    inkBoard.Strokes.Clear();
                    inkBoard.Children.Clear();
                    if (interOp != null) interOp.clearHandwriting();
                    break;
            }
        }

        private void InsertText()
        {
            TextBox text = new TextBox() { MinWidth = 160, FontSize = 24, AcceptsReturn = true, Background = Brushes.White };
            Border holder = new Border() { Padding = new Thickness(8), Background = Brushes.LightGray, Child = text };
            // Each new box is shifted 20 units per existing child so boxes don't cover each other.
            // With two children it goes to (140, 140).
            InkCanvas.SetLeft(holder, 100 + 20 * inkBoard.Children.Count);
            InkCanvas.SetTop(holder, 100 + 20 * inkBoard.Children.Count);
            inkBoard.Children.Add(holder);
            // The box can be dragged. Its Left and Top stay fixed while its RenderTransform builds
            // up.
            MoveWithHelper(holder);
            text.Focus();
        }

        private void InsertImage()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog() { Filter = "图片|*.png;*.jpg;*.jpeg;*.bmp;*.gif" };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                // Any load error caught here is shown after the picture-file error text.
                AddBoardImage(new BitmapImage(new Uri(dialog.FileName)), new Point(100, 100));
            }
            catch (Exception ex)
            {
                ErrorMessage.Show(ERROR.OPEN_PICTUREFILE + "：" + ex.Message);
            }
        }

        private void AddBoardImage(ImageSource source, Point position)
        {
            // Width is capped at 400 and Uniform stretch keeps the aspect ratio, so an 800×600
            // source shows at 400×300.
            Image image = new Image() { Source = source, Width = Math.Min(source.Width, 400), Stretch = Stretch.Uniform };
            InkCanvas.SetLeft(image, position.X);
            InkCanvas.SetTop(image, position.Y);
            inkBoard.Children.Add(image);
        }

        private void inkBoard_Drop(object sender, DragEventArgs e)
        {
            // 资源面板拖出的是图片源
            ImageSource source = e.Data.GetFormats().Select(f => e.Data.GetData(f) as ImageSource).FirstOrDefault(s => s != null);
            if (source != null)
            {
                // The image is placed where the pointer was released.
                AddBoardImage(source, e.GetPosition(inkBoard));
            }
        }

        private void MoveWithHelper(FrameworkElement element)
        {
            ControlTransformHelper helper = new ControlTransformHelper(inkBoard, element);
            // Each element gets its own helper. Its MatrixChanged changes are folded into that
            // element's transform.
            helper.MatrixChanged += (m, kind) => AppendTransform(element, m);
        }

        private static void AppendTransform(FrameworkElement element, Matrix m)
        {
            // The change is appended to the existing transform instead of replacing it, so
            // successive drags and zooms add up.
            Matrix matrix = element.RenderTransform.Value;
            matrix.Append(m);
            element.RenderTransform = new MatrixTransform(matrix);
        }

        private void backgroundPanel_BackGroundSelectedChange(object sender, BBBackGroundType type, object ChangeObj)
        {
            try
            {
                switch (type)
                {
                    case BBBackGroundType.ColorType:
                        boardBackground = new SolidColorBrush((Color)ChangeObj);
                        break;
                    case BBBackGroundType.ImageType:
                        // Built-in backgrounds are image resources named bg followed by the
                        // panel's value, inside the evreRelClassBase assembly.
                        boardBackground = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/evreRelClassBase;component/Images/Background/bg" + ChangeObj + ".png")));
                        break;
                    case BBBackGroundType.LocalType:
                        boardBackground = new ImageBrush(new BitmapImage(new Uri((string)ChangeObj)));
                        break;
                }
                // Applied at once in any mode. If a brush can't be built, an exception skips this
                // line and the previous background stays.
                inkBoard.Background = boardBackground;
            }
            catch (Exception ex)
            {
                ErrorMessage.Show(ERROR.FIND_PATH_ERRIMAGEURI + "：" + ex.Message);
            }
        }
        #endregion

        #region 图形
        private void inkBoard_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Acts only while ShapeDrawing is checked and the press lands on the board itself, not
            // on a text box or image.
            if (ToolButton(ToolBarButtonType.ShapeDrawing).IsChecked != true || e.Source != inkBoard)
            {
                return;
            }
            shapeStart = e.GetPosition(inkBoard);
            // Capturing the mouse keeps move and up events coming even if the pointer leaves the
            // board.
            inkBoard.CaptureMouse();
        }

        private void inkBoard_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (shapeStart == null)
            {
                return;
            }
            // History is off while the preview stroke is swapped, so dragging leaves no undo
            // entries.
            blnHistory = false;
            if (shapeStroke != null)
            {
                inkBoard.Strokes.Remove(shapeStroke);
            }
            shapeStroke = new CustomStroke(ShapePoints(shapeStart.Value, e.GetPosition(inkBoard)), currentDrawType);
            inkBoard.Strokes.Add(shapeStroke);
            blnHistory = true;
        }

        private void inkBoard_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (shapeStart == null)
            {
                return;
            }
            inkBoard.ReleaseMouseCapture();
            if (shapeStroke != null)
            {
                // The finished shape becomes one entry: added is the shape, removed is empty. A
                // click without any movement made no stroke and adds nothing.
                undoStack.Push(new[] { new StrokeCollection() { shapeStroke }, new StrokeCollection() });
                redoStack.Clear();
            }
            shapeStart = null;
            shapeStroke = null;
        }

        /// <summary>
        /// 按CustomStroke各图形读取的点序，由拖动的起点和终点排出图形的点
        /// </summary>
        private StylusPointCollection ShapePoints(Point start, Point end)
        {
            // w is a quarter of the width, used for slanted edges, and ym is the vertical middle.
            // A drag from (0,0) to (100,80) gives w=25 and ym=40.
            double x1 = start.X, y1 = start.Y, x2 = end.X, y2 = end.Y, w = (x2 - x1) / 4, ym = (y1 + y2) / 2;
            Point[] points;
            switch (currentDrawType)
            {
                case DrawType.Triangle:
                    // With that drag: (50,0), (100,80), (0,80).
                    points = new[] { new Point((x1 + x2) / 2, y1), new Point(x2, y2), new Point(x1, y2) };
                    break;
                case DrawType.Trapezoid:
                    // With that drag the top runs from (25,0) to (75,0) and the bottom from (0,80)
                    // to (100,80).
                    points = new[] { new Point(x1 + w, y1), new Point(x2 - w, y1), new Point(x2, y2), new Point(x1, y2) };
                    break;
                case DrawType.Parallelogram:
                    points = new[] { new Point(x1 + w, y1), new Point(x2, y1), new Point(x2 - w, y2), new Point(x1, y2) };
                    break;
                case DrawType.Hexagon:
                    // 依次连接 0,2,4,5,3,1
                    points = new[] { new Point(x1 + w, y1), new Point(x1, ym), new Point(x2 - w, y1), new Point(x1 + w, y2), new Point(x2, ym), new Point(x2 - w, y2) };
                    break;
                default:
                    // All other draw types get just the two drag corners.
                    points = new[] { start, end };
                    break;
            }
            return new StylusPointCollection(points);
        }
        #endregion

        #region 画板页与撤销
        private void SetBoardStrokes(StrokeCollection strokes)
        {
            // The handler comes off the outgoing collection first. Otherwise edits to a page no
            // longer shown would still be pushed into the history.
            inkBoard.Strokes.StrokesChanged -= Strokes_StrokesChanged;
            inkBoard.Strokes = strokes;
            strokes.StrokesChanged += Strokes_StrokesChanged;
            // Undo history doesn't carry across pages: every swap starts with both stacks empty.
            undoStack.Clear();
            redoStack.Clear();
        }

        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            if (blnHistory)
            {
                // Every user change, including erasing and clearing, is stored as the strokes it
                // added and removed.
                undoStack.Push(new[] { e.Added, e.Removed });
                // Any new user change drops the redo path.
                redoStack.Clear();
            }
        }

        private void blackBoardInk_Click(object sender, RoutedEventArgs e)
        {
            // btnCanel is undo; the other button is redo.
            bool blnUndo = ((FrameworkElement)sender).Name == "btnCanel";
            Stack<StrokeCollection[]> from = blnUndo ? undoStack : redoStack;
            if (from.Count == 0)
            {
                return;
            }
            StrokeCollection[] change = from.Pop();
            blnHistory = false;
            // Example: a pen stroke pushed {stroke, empty}. Undo removes the stroke and adds
            // nothing; redo adds it back.
            inkBoard.Strokes.Remove(blnUndo ? change[0] : change[1]);
            inkBoard.Strokes.Add(blnUndo ? change[1] : change[0]);
            // Turned back on so later user edits are recorded. The entry then moves to the
            // opposite stack.
            blnHistory = true;
            (blnUndo ? redoStack : undoStack).Push(change);
        }

        private void blackBoardOP_Click(object sender, RoutedEventArgs e)
        {
            switch (((FrameworkElement)sender).Name)
            {
                case "btnSave":
                    SavePage();
                    break;
                case "btnSelect":
                    boardMover.IsEnabled = false;
                    inkBoard.Background = boardBackground ?? BRUSH_DRAW;
                    // In Select mode, InkCanvas itself lets strokes and children be lassoed and
                    // moved.
                    inkBoard.EditingMode = InkCanvasEditingMode.Select;
                    break;
                case "btnMove":
                    inkBoard.Background = boardBackground ?? BRUSH_DRAW;
                    inkBoard.EditingMode = InkCanvasEditingMode.None;
                    // Ink editing is off and drags move the whole board through boardMover.
                    boardMover.IsEnabled = true;
                    break;
            }
        }

        /// <summary>
        /// 保存：画板上的页连同文本框与图片存为一页，新页加入预览，已存的页更新预览图
        /// </summary>
        private void SavePage()
        {
            // The children are copied into an array now, because the board's children are cleared
            // when another page is shown.
            pageChildren[inkBoard.Strokes] = inkBoard.Children.Cast<UIElement>().ToArray();
            // index is taken before any add. A first save passes -1 and adds a new preview; a
            // later save refreshes the preview at the same index, since previews follow the order
            // of pages.
            int index = pages.IndexOf(inkBoard.Strokes);
            if (index < 0)
            {
                pages.Add(inkBoard.Strokes);
            }
            // On the first save of the starting board, pages.Count becomes 1, so the new preview
            // is labeled 第1页.
            AddPreview(index);
        }

        /// <summary>
        /// 画板上的页保存后，新建空白页并显示
        /// </summary>
        private void AddBlankPage()
        {
            // The current page is saved first, so its preview and children are kept before the
            // board is emptied.
            SavePage();
            StrokeCollection page = new StrokeCollection();
            pages.Add(page);
            SetBoardStrokes(page);
            inkBoard.Children.Clear();
            // The blank page gets its preview at once, labeled with its position in pages.
            AddPreview(-1);
        }

        private void ShowPage(int index)
        {
            // Out-of-range indexes and the page already shown are ignored. This is what stops
            // PreviousPage and NextPage at the ends.
            if (index >= 0 && index < pages.Count && pages[index] != inkBoard.Strokes)
            {
                // Saving before leaving makes sure the outgoing page has a pageChildren entry when
                // it is shown again.
                SavePage();
                SetBoardStrokes(pages[index]);
                // The outgoing page's elements, already kept by SavePage, leave the board before
                // the saved elements of the new page are added.
                inkBoard.Children.Clear();
                foreach (UIElement element in pageChildren[pages[index]])
                {
                    inkBoard.Children.Add(element);
                }
            }
        }

        /// <summary>
        /// 画板的快照：index小于0时作为新预览加入，否则换上第index页的预览图
        /// </summary>
        private void AddPreview(int index)
        {
            // Each side is at least 1, because RenderTargetBitmap needs positive sizes and the
            // board may have no layout size yet.
            int width = Math.Max(1, (int)inkBoard.ActualWidth), height = Math.Max(1, (int)inkBoard.ActualHeight);
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(inkBoard);
            // Each snapshot is written as a new GUID-named PNG in the work folder. AddImageFile
            // gets the path without the extension.
            string strFile = Path.Combine(Directory.CreateDirectory(WORK_FOLDER).FullName, Guid.NewGuid().ToString("N"));
            using (FileStream fs = File.Create(strFile + ".png"))
            {
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                encoder.Save(fs);
            }
            // For an existing page, the preview's current CustomImage is reused and given the new
            // file.
            CustomImage image = index < 0 ? new CustomImage() { Stretch = Stretch.Uniform } : (CustomImage)previewViewer.GetPreview(index).Preview;
            image.AddImageFile(strFile);
            if (index < 0)
            {
                previewViewer.AddPreview(image, "第" + pages.Count + "页");
            }
        }
        #endregion

        #region 录制
        private void StartRecordCountdown()
        {
            // Lets the visibility handler tell a finished countdown from other hides.
            blnRecordWaiting = true;
            startRecord.Init();
            startRecord.Visibility = Visibility.Visible;
            startRecord.Countdown();
        }

        private void startRecord_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // 倒计时结束时控件收起
            if ((bool)e.NewValue || !blnRecordWaiting)
            {
                return;
            }
            // Cleared first, so one countdown can start recording only once.
            blnRecordWaiting = false;
            // If Record was unchecked during the countdown, nothing starts.
            if (ToolButton(ToolBarButtonType.Record).IsChecked == true)
            {
                try
                {
                    StartRecord();
                }
                catch (Exception ex)
                {
                    // A failure may leave video partly built. Clearing it makes the next try build
                    // a new recorder.
                    video = null;
                    ToolButton(ToolBarButtonType.Record).IsChecked = false;
                    ErrorMessage.Show(ex.Message, "StartRecord");
                }
            }
        }

        /// <summary>
        /// 按设置开始录制，暂停中则继续录制
        /// </summary>
        private void StartRecord()
        {
            // A recorder is built only when none exists. With a paused one, only Screen_Start
            // below runs, which resumes it.
            if (video == null)
            {
                // 设置窗口的顺序：.flv .avi .mp4
                VideoModule.VideoType[] types = { VideoModule.VideoType.FLV, VideoModule.VideoType.AVI, VideoModule.VideoType.MP4 };
                string[] extensions = { ".flv", ".avi", ".mp4" };
                // Clamped to 0–2, so a stored 5 picks MP4 and a stored -3 picks FLV.
                int typeIndex = Math.Max(0, Math.Min(2, Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEOTYPEINDEX"))));
                // 录在工作目录，结束面板的保存与上传再把它放到VIDEOPATH
                string folder = Directory.CreateDirectory(WORK_FOLDER).FullName;
                string name = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEONAME");
                video = new VideoModule();
                // The name from settings, or 微课 when empty, followed by the current time to the
                // second, with no extension.
                video.FileName = Path.Combine(folder, (string.IsNullOrEmpty(name) ? "微课" : name) + DateTime.Now.ToString("yyyyMMddHHmmss"));
                strVideoFile = video.FileName + extensions[typeIndex];

                Rect rect = LanlaLinCommon.CommonCapSize;
                // VIDEORECT holds x,y,width,height, for example "0,0,1280,720". Any other number
                // of fields keeps CommonCapSize.
                string[] saved = XMLHelper.ReadXMLValue(userConfigFile, "USER", "VIDEORECT").Split(',');
                if (saved.Length == 4)
                {
                    rect = new Rect(int.Parse(saved[0]), int.Parse(saved[1]), int.Parse(saved[2]), int.Parse(saved[3]));
                }
                // An empty or zero-sized rectangle falls back to the whole primary screen.
                if (rect.Width <= 0 || rect.Height <= 0)
                {
                    System.Drawing.Rectangle screen = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    rect = new Rect(screen.X, screen.Y, screen.Width, screen.Height);
                }
                // 录制内容：0 视频+音频，1 仅视频（不给录制器音频设备，-1）
                video.audioParam._audioIndex = XMLHelper.ReadXMLValue(userConfigFile, "USER", "RECORDTYPE") == "1" ? -1 : Convert.ToInt32(XMLHelper.ReadXMLValue(userConfigFile, "USER", "AUDIOINDEX"));
                video.audioParam._samRate = 44100;
                video.audioParam._channel = 2;
                video.videoParam._cropX = (int)rect.X;
                video.videoParam._cropY = (int)rect.Y;
                video.videoParam._cropWidth = (int)rect.Width;
                video.videoParam._cropHeight = (int)rect.Height;
                video.videoParam._fps = 25;
                video.videoParam._bitrate = 1000;
                // The environment is set up before the recorder is created, and StopRecord cleans
                // it up after disposal.
                video.Enviroment_Init();
                video.Screen_Create(types[typeIndex]);
                // Reset only for a new recording, so time keeps adding up across pauses.
                recordWatch.Reset();
            }
            video.Screen_Start(video.screenSaverHandle, video.audioParam, video.videoParam, video.camParam);
            recordWatch.Start();
            recordTimer.Start();
            // End becomes available only once recording has actually started.
            ToolButton(ToolBarButtonType.RecordEnd).IsEnabled = true;
        }

        private void PauseRecord()
        {
            // Unchecking during the countdown clears the flag, so the countdown finishing won't
            // start recording.
            blnRecordWaiting = false;
            // Nothing is paused before a recorder exists, or while EndRecord is unchecking Record.
            if (video == null || blnRecordEnding)
            {
                return;
            }
            video.Screen_Pause(video.screenSaverHandle);
            recordWatch.Stop();
            recordTimer.Stop();
        }

        /// <summary>
        /// 结束录制并打开结束面板
        /// </summary>
        private void EndRecord()
        {
            ToggleButtonControl end = ToolButton(ToolBarButtonType.RecordEnd);
            // Unchecked and disabled, so End can't be used again until the next StartRecord
            // enables it.
            end.IsChecked = false;
            end.IsEnabled = false;
            blnRecordEnding = true;
            ToolButton(ToolBarButtonType.Record).IsChecked = false;
            blnRecordEnding = false;
            // Ending during the countdown, before any recorder exists, only resets the buttons.
            if (video == null)
            {
                return;
            }
            long milliseconds = recordWatch.ElapsedMilliseconds;
            StopRecord();
            // Gives the panel the file path and the recorded length in milliseconds as text.
            endRecordPanel.InitVideoEndPanel(strVideoFile, milliseconds.ToString());
            endRecordPanel.Show();
        }

        private void StopRecord()
        {
            // Tears down in the order stop, dispose, clean environment. Callers make sure video is
            // not null.
            video.Screen_Stop(video.screenSaverHandle);
            video.Dispose();
            video.Enviroment_Clean();
            video = null;
            recordWatch.Stop();
            recordTimer.Stop();
            // Clears the recording time shown on the toolbar.
            toolMain.lbRecordTime.Content = string.Empty;
        }

        private void StartVideoEditor()
        {
            // The editor path comes from the CONFIG section of the application config. A path that
            // doesn't exist is reported instead of started.
            string strEditor = new XMLHelper(PathHelper.GetConfigFile(), "CONFIG").ReadXMLValue(XMLHelper.VIDEOEDIT);
            if (!File.Exists(strEditor))
            {
                ErrorMessage.Show(ERROR.FIND_PATH_NOTEXIST + "：" + strEditor);
                return;
            }
            Process.Start(strEditor);
        }
        #endregion

        #region 课件
        private void OpenCourseware()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog() { Title = HINT.INPUT_PPT, Filter = InterOp.FILTER_DOCUMENT };
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            try
            {
                if (interOp != null)
                {
                    // Only one courseware process runs: the previous one is ended before another
                    // opens.
                    interOp.killFileProcess();
                }
                interOp = new InterOp(dialog.FileName);
                interOp.startFileProcess();
            }
            catch (Exception ex)
            {
                // Cleared on failure, so the rest of the window treats it as no courseware open.
                interOp = null;
                ErrorMessage.Show(ERROR.OPEN_DOCUMENT + "：" + ex.Message);
            }
        }

        private void PreviousPage()
        {
            // During a slide show this changes slides; otherwise it moves among saved board pages.
            // On the first page, or on an unsaved board (index -1), Max gives 0.
            if (interOp != null && interOp.isPPTShow) interOp.PreviousSlide(); else ShowPage(Math.Max(0, pages.IndexOf(inkBoard.Strokes) - 1));
        }

        private void NextPage()
        {
            // An unsaved board gives -1 + 1 = 0, the first saved page. Past the last page,
            // ShowPage ignores the index.
            if (interOp != null && interOp.isPPTShow) interOp.NextSlide(); else ShowPage(pages.IndexOf(inkBoard.Strokes) + 1);
        }

        /// <summary>
        /// 黑板与课件切换：放映中则收起课件换成黑板，否则回到课件放映
        /// </summary>
        private void SwitchBoardAndCourseware()
        {
            if (interOp == null)
            {
                return;
            }
            // The board is made visible whichever way the switch goes.
            grdBoard.Visibility = Visibility.Visible;
            if (interOp.isPPTShow)
            {
                interOp.hideCourseFile();
                // Keeps a chosen background, or else uses the background panel's current color, so
                // the board covers the hidden courseware.
                boardBackground = boardBackground ?? new SolidColorBrush(backgroundPanel.CurrentColor);
            }
            else
            {
                interOp.reDisplayCourseFile();
                // Cleared so the board is transparent in mouse mode and the slides show through.
                boardBackground = null;
            }
            // Both directions end in mouse mode.
            SetMouseMode();
        }
        #endregion

        #region 热键
        private bool RegisterGlobalHotKey(System.Collections.ObjectModel.ObservableCollection<HotKeyModel> hotKeyModelList)
        {
            IntPtr handle = new WindowInteropHelper(this).Handle;
            // Only usable entries are registered. The new list replaces hotKeys, so ids follow its
            // order.
            hotKeys = hotKeyModelList.Where(m => m.IsUsable).ToList();
            bool blnAll = true;
            for (int i = 0; i < hotKeys.Count; i++)
            {
                // Windows modifier flags: Alt 1, Ctrl 2, Shift 4. Ctrl+Shift gives 6.
                uint modifiers = (hotKeys[i].IsSelectAlt ? 1u : 0) | (hotKeys[i].IsSelectCtrl ? 2u : 0) | (hotKeys[i].IsSelectShift ? 4u : 0);
                // Keeps going after a failure. The result is true only if every hotkey was
                // registered.
                blnAll &= WinAPI.RegisterHotKey(handle, i, modifiers, (System.Windows.Forms.Keys)hotKeys[i].SelectKey);
            }
            return blnAll;
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // The id is checked against hotKeys' range before it is used as an index.
            if (msg == WM_HOTKEY && wParam.ToInt32() >= 0 && wParam.ToInt32() < hotKeys.Count)
            {
                handled = true;
                try
                {
                    // The model's Name must be an EHotKeySetting member name. Otherwise Enum.Parse
                    // throws and the error is logged.
                    RunHotKey((EHotKeySetting)Enum.Parse(typeof(EHotKeySetting), hotKeys[wParam.ToInt32()].Name));
                }
                catch (Exception ex)
                {
                    zalneDorController.GetInstance().WriteErrorLog("HotKey", ex.Message);
                }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// 热键执行与按钮相同的功能
        /// </summary>
        private void RunHotKey(EHotKeySetting key)
        {
            switch (key)
            {
                case EHotKeySetting.开始:
                case EHotKeySetting.播放:
                    // Flipping Record runs the same code as a click: checking starts the
                    // countdown, unchecking pauses.
                    ToolButton(ToolBarButtonType.Record).IsChecked = ToolButton(ToolBarButtonType.Record).IsChecked != true;
                    break;
                case EHotKeySetting.暂停:
                    ToolButton(ToolBarButtonType.Record).IsChecked = false;
                    break;
                case EHotKeySetting.结束:
                    // Works only while End is enabled, meaning recording has started.
                    if (ToolButton(ToolBarButtonType.RecordEnd).IsEnabled) ToolButton(ToolBarButtonType.RecordEnd).IsChecked = true;
                    break;
                case EHotKeySetting.笔:
                    ToolButton(ToolBarButtonType.WritePen).IsChecked = true;
                    break;
                case EHotKeySetting.橡皮:
                    ToolButton(ToolBarButtonType.Ereaser).IsChecked = true;
                    break;
                case EHotKeySetting.鼠标:
                    ToolButton(ToolBarButtonType.Mouse).IsChecked = true;
                    break;
                case EHotKeySetting.换色:
                    // Moves to the next color, so Red becomes Yellow. A color not in the list
                    // gives index -1 and starts again at Red.
                    penPanel_PenAttributeChange(PenAttributeType.Color, PEN_COLORS[(Array.IndexOf(PEN_COLORS, penAttributes.Color) + 1) % PEN_COLORS.Length]);
                    break;
                case EHotKeySetting.笔粗细:
                    // Cycles width 2.5 → 3.5 → 1 → 2.5. A width set from the pen panel that isn't
                    // in the list starts again at 1.
                    penPanel_PenAttributeChange(PenAttributeType.Stroke, PEN_SIZES[(Array.IndexOf(PEN_SIZES, penAttributes.Width) + 1) % PEN_SIZES.Length]);
                    break;
                case EHotKeySetting.上一页:
                case EHotKeySetting.后退:
                    PreviousPage();
                    break;
                case EHotKeySetting.下一页:
                case EHotKeySetting.前进:
                    NextPage();
                    break;
                case EHotKeySetting.小黑板:
                    ToolButton(ToolBarButtonType.SmallBlackboard).IsChecked = ToolButton(ToolBarButtonType.SmallBlackboard).IsChecked != true;
                    break;
                case EHotKeySetting.黑板ppt切换:
                    SwitchBoardAndCourseware();
                    break;
                case EHotKeySetting.打开:
                    OpenCourseware();
                    break;
                case EHotKeySetting.保存:
                case EHotKeySetting.截图:
                    SavePage();
                    break;
                case EHotKeySetting.新建:
                    AddBlankPage();
                    break;
                case EHotKeySetting.删除:
                    // Clears strokes only; text boxes and images stay. The clear can be undone.
                    inkBoard.Strokes.Clear();
                    break;
                case EHotKeySetting.背板:
                case EHotKeySetting.全屏:
                    grdBoard.Visibility = grdBoard.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                    break;
            }
        }
        #endregion

        #region ICommDeviceInterface 成员
        public void DeviceArrivaled()
        {
            // 启动后才插入的接收器：如ConnectOpen一样开始接收
            zalneDorController.GetInstance().Receive = true;
            // Queued on the window's dispatcher so the message shows on the UI thread. The
            // USBChangeEvent variable gives the lambda a delegate type for BeginInvoke.
            USBChangeEvent handler = () => CompleteMessage.Show(COMPLETE.CONNECT_COM);
            Dispatcher.BeginInvoke(handler);
        }

        public void DeviceRemoved()
        {
            // Removal only shows a message; the Receive flag is not changed here.
            USBChangeEvent handler = () => ErrorMessage.Show(ERROR.CONNECT_COM);
            Dispatcher.BeginInvoke(handler);
        }
        #endregion
    }
}
