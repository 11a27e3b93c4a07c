/*
 * Holds the success message texts as constants; CONFIG_UNOTEGROUP_DATA takes the AP channel
 * through its {0} placeholder when passed to string.Format.
 */
namespace evreRelClassMessage
{
    public class COMPLETE
    {
        public const string CONNECT_COM = "青蚕微课硬件已连接";

        public const string CONFIG_UNOTEGROUP_DATA = "配置成功！AP频道为：{0}";

        public const string CONFIG_SAVEPATH = "文件存放目录配置成功，将在下次登录时生效";

        public const string SAVE_SERVER = "服务器地址保存成功";

        public const string IMPORT = "导入完成";

        public const string OUTPUT = "导出完成";

        public const string SAVE = "保存成功";

        public const string DELETE = "删除成功";
    }
}
