/*
 * Holds the hint texts for missing input, a second running instance, missing camera or driver,
 * steps that must be stopped first, and upload results. Unlike the other message classes, this one
 * also holds the upload success text.
 */
namespace evreRelClassMessage
{
    public class HINT
    {

        public const string INPUT_USERNAME = "请输入用户名";

        public const string INPUT_PASSWORD = "请输入密码";

        public const string INPUT_SERVER = "请输入服务器地址";

        /// <summary>
        /// The text is for a second launch while one instance is already running.
        /// </summary>
        public const string HAVE_RUN = "已启动一个青蚕微课实例，请勿重复运行！";

        public const string INPUT_PPT = "请选择课件";

        public const string IMPORT_CLASS_NONE = "没有可以导入的数据";

        public const string VIDEO_NOFIND = "没有找到摄像头";

        public const string SELECT_SAVEPATH = "请选择文件存放目录";

        public const string RESET_SAVEPATH = "文件存放目录不存在，已重置为默认目录";

        public const string STOP_CHECK = "请先结束校验";

        public const string STOP_CONFIG = "请先取消配置";

        public const string STOP_REVIEW = "请先停止回放";

        public const string UPLOADVIDEO_SUCCESS = "上传成功";

        public const string UPLOADVIDEO_FAIL = "上传失败";

        public const string UPLOADVIDEO_LABEL = "标签未选择";

        /// <summary>
        /// The text tells the user a driver will be installed.
        /// </summary>
        public const string DRIVER_NOFIND = "未检测到驱动，将为您安装驱动！";
    }
}
