/*
 * Holds the yes-or-no confirmation prompts, covering exit, overwrite, delete, re-record and
 * retrying uploads of slides, questions and answers. Being const, each text is copied into every
 * assembly that uses it at compile time.
 */
namespace evreRelClassMessage
{
    public class ENSURE
    {

        public const string QUIT_EVRERELCLASS = "是否确认退出学青蚕微课？";

        public const string OVERWRITE_DIRECTORY = "该文件夹已存在，是否替换？";

        public const string DELETE_DIRECTORY = "您确定要删除该文件夹吗？";

        public const string DELETE_FILE = "您确定要删除当前文件吗？";

        public const string VIDEO_RERECORD = "本次录制内容将清除，确认重新录制？";

        public const string SAVE_TEACHDATA_OTHER = "是否选择其他路径进行保存？";

        public const string DELETE_TEACH = "是否确定删除该课程？";

        public const string UPLOAD_PPT_FAILED = "上传PPT课件失败，是否重试？";

        public const string UPLOAD_PPT_AGAIN = "发现PPT课件未上传成功，是否再次上传？";

        public const string UPLOAD_QUESTION_FAILED = "上传题目失败，是否重试？";

        public const string UPLOAD_ANSWER_FAILED = "上传答案失败，是否重试？";
    }
}
