/*
 * Holds the error message texts for hardware connection, configuration, file and folder lookups,
 * document opening, saving and server upload failures. Because they are const, changing a text
 * takes effect only after every project that uses it is rebuilt.
 */
namespace evreRelClassMessage
{
    public class ERROR
    {

        public const string CONNECT_COM = "青蚕微课硬件已断开连接，请重新连接！";

        /// <summary>
        /// The text tells the user the program will exit.
        /// </summary>
        public const string CONNECT_FAILUR = "AP未连接或端口被占用，青蚕微课将退出运行！";

        /// <summary>
        /// The text offers five minutes of free use and says that Cancel exits.
        /// </summary>
        public const string WIREDANDAP_FAILUR = "无线和有线设备验证均未通过，您将只能免费使用5分钟，点击取消直接退出！";

        public const string GETSYSVERSION_ERROR = "获取系统版本出错！";

        public const string INSTALL_DRIVER_ERROR = "安装驱动出错！";

        public const string LOGIN_ACCOUNT_NOTTEACHER = "请用教师帐号进行登录";

        public const string CONFIG_NUMBER_TIMEOUT = "配置超时";

        public const string CONFIG_RECEIVER = "接收器配置失败";

        /// <summary>
        /// Paired with the message below, this describes a valid receiver channel range from 1 up
        /// to a maximum supplied at run time.
        /// </summary>
        public const string CONFIG_RECEIVERCHANNEL_MIN = "接收器频道不能为0";

        /// <summary>
        /// The {0} placeholder takes the maximum channel through string.Format.
        /// </summary>
        public const string CONFIG_RECEIVERCHANNEL_MAX_DATA = "接收器频道不能超过{0}";

        public const string CONFIG_SAVEPATH = "文件存放目录配置失败";

        public const string COPY_FAIL = "复制失败";

        public const string FIND_PATH_NOTEXIST = "找不到指定目录";

        public const string FIND_FILE_NOUSERCONFIG = "找不到用户配置文件";

        public const string FIND_PATH_ERRIMAGEURI = "选择的图片错误，本地图片必须为规则的英文名，请更改后尝试";

        public const string FIND_TEACHDATAFILE_NOTEXIST = "未找到课程数据文件";

        public const string FIND_PPTFILE = "选择教学课件失败";

        public const string OPEN_PPTPATH_NOTEXIST = "未找到PPT目录";

        public const string OPEN_WordPATH_NOTEXIST = "未找到Word目录";

        public const string OPEN_VideoPATH_NOTEXIST = "未找到录屏目录";

        public const string OPEN_CAPSPATH_NOTEXIST = "未找到截屏目录";

        public const string OPEN_PICTUREFILE = "添加图片失败";

        public const string OVERWRITE_FILE = "文件覆盖失败";

        public const string OPEN_DOCUMENT = "打开教学课件错误";

        public const string OPEN_DOCUMENT_TYPE = "课件文件类型错误";

        public const string OPEN_PPT_NOPAGE = "PPT不存在可播放的页面";

        public const string IMPORT = "导入失败";

        public const string OUTPUT = "导出失败";

        public const string SAVE = "保存失败";

        public const string SAVE_DATA = "数据存储发生错误";

        public const string SAVE_WRITE = "笔迹保存失败";

        public const string DELETE = "删除失败";

        public const string GET_TEACH = "获取课程发生错误";

        public const string INPUT_SERVER_INVAILD = "服务器地址无效，请重新输入";

        public const string SAVE_SERVER = "服务器地址保存失败";

        /// <summary>
        /// The text tells the user that data is stored locally when the upload fails.
        /// </summary>
        public const string UPLOAD = "上传发生错误，将在本地进行存储";

        public const string UPLOAD_TEACH = "上传课程信息失败";
    }
}
