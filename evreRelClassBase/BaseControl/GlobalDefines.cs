namespace evreRelClassBase.BaseControl
{
    #region 枚举

    #region 工具栏按钮类型
    /// <summary>
    /// Member order gives the underlying values, so inserting or reordering shifts any stored or
    /// compared numbers.
    /// </summary>
    public enum ToolBarButtonType
    {
        Record,
        RecordEnd,
        Recsource,
        Edit,
        Tool,
        Camera,
        Background,
        PicInsert,
        NiteWritePen,
        TextInsert,
        WritePen,
        ShapeDrawing,
        Ereaser,
        Realia,
        Mouse,
        SmallBlackboard

    }
    #endregion
    #region 工具栏顶部按钮类型
    public enum ToolBarHeadButtonType
    {
        Minimize,
        Close
    }
    #endregion
    #region 工具栏底部按钮类型
    public enum ToolBarBottmButtonType
    {
        MainMenu,
        SetUp,
        DeskTop
    }
    #endregion

    #region 右侧扇形按钮
    public enum SectorButtonType
    {
        Blackboard,
        Courseware,
        PreviousPage,
        NextPage
    }
    #endregion
    #region 决定ToolBarButtonControl的图标显示在哪里
    /// <summary>
    /// 决定ToolBarButtonControl的图标显示在哪里
    /// </summary>
    public enum ControlPosition
    {
        /// <summary>
        /// Member names match the button-type enums so the position can pick which icon set
        /// applies.
        /// </summary>
        ToolBarButtonType,
        SectorButtonType,
        ToolBarBottmButtonType,
        CircularToolButtonType
    }
    #endregion

    /// <summary>
    /// 撤销重做模式
    /// </summary>
    public enum CorrectMode
    {
        /// <summary>
        /// 默认
        /// </summary>
        NoCorrect,
        /// <summary>
        /// 画笔
        /// </summary>
        Pen,
        /// <summary>
        /// 橡皮
        /// </summary>
        Eraser
    }
    /// <summary>
    /// 画笔属性
    /// </summary>
    public enum PenAttributeType
    {
        /// <summary>
        /// 画笔颜色属性
        /// </summary>
        Color,
        /// <summary>
        /// 画笔粗细属性
        /// </summary>
        Stroke
    }
    #endregion

    #region 回放软件
    public enum ReviewMode
    {
        /// <summary>
        /// Explicit values allow the state to be compared or passed as plain integers.
        /// </summary>
        STOP = 0,//无课件
        PAUSED = 1,//暂停播放
        REVIEWING = 2,//开始播放
    }
    #endregion

    #region 环形工具条按钮
    /// <summary>
    /// 环形工具条按钮
    /// </summary>
    public enum CircularToolButtonType
    {
        Desktop,
        AttendClass
    }
    #endregion
    #region 工字型选择背景类型
    /// <summary>
    /// 工字型选择背景类型
    /// </summary>
    public enum BBBackGroundType
    {
        ColorType,
        LocalType,
        ImageType
    }

    /// <summary>
    /// Member order gives the underlying values; None is 0 and so is the default.
    /// </summary>
    public enum TransformType
    {
        None,
        Background,
        Text
    }
    #endregion
}

namespace evreRelClassBase
{
    /// <summary>
    /// Hand is 0 and is the default for an unset DrawType field.
    /// </summary>
    public enum DrawType
    {
        /// <summary>
        /// 手绘图案
        /// </summary>
        Hand,
        /// <summary>
        /// 绘制实线（一般画线类型）
        /// </summary>
        SolidLine,
        /// <summary>
        /// 绘制虚线
        /// </summary>
        DottedLine,
        /// <summary>
        /// 绘制三角形
        /// </summary>
        Triangle,
        /// <summary>
        /// 绘制长方形
        /// </summary>
        Rectangle,
        /// <summary>
        ///绘制圆形和椭圆
        /// </summary>
        Circle,
        /// <summary>
        /// 绘制箭头
        /// </summary>
        Arrow,
        /// <summary>
        /// 绘制梯形
        /// </summary>
        Trapezoid,
        /// <summary>
        /// 绘制平行四边形
        /// </summary>
        Parallelogram,
        /// <summary>
        /// 绘制六边形
        /// </summary>
        Hexagon,
        /// <summary>
        /// 绘制菱形
        /// </summary>
        Diamond
    }
    //压感笔
    public enum PenControlType
    {
        /// <summary>
        /// AsMouse is 0 and is the default for an unset field.
        /// </summary>
        AsMouse,
        AsPen
    }

    public enum CursorControlSource
    {
        MouseControl,
        PenControl,
        CardCursorMode
    }


    #region 录屏类型
    /// <summary>
    /// 录屏类型
    /// </summary>
    public enum RecordState
    {
        /// <summary>
        /// Run is 0, so an uninitialised RecordState reads as running, not stopped.
        /// </summary>
        Run,
        Pause,
        Stop
    }
    #endregion

    /// <summary>
    /// 按钮样式
    /// </summary>
    public enum ControlButtonStyle
    {
        /// <summary>
        /// 无
        /// </summary>
        None,
        /// <summary>
        /// 只显示关闭按钮
        /// </summary>
        CloseOnly,
        /// <summary>
        /// 无最大化按钮
        /// </summary>
        NoMaximum,
        /// <summary>
        /// 全部均显示
        /// </summary>
        All
    }
    #region USB盘有变化
    /// <summary>
    /// USB盘有变化
    /// </summary>
    public delegate void USBChangeEvent();
    #endregion 

    #region 数据接收事件
    /// <summary>
    /// 数据接收事件
    /// </summary>
    public delegate void DataReceiveEvent();
    #endregion
    #region 无参委托
    /// <summary>
    /// Shared parameterless callback type for simple notifications.
    /// </summary>
    public delegate void NoParamDelegate();
    #endregion
}
