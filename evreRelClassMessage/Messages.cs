/*
 * Puts a modal message window behind static helpers: Messages builds the window with a fixed
 * title, shows it modally and reports whether the user chose OK. HintMessage, ErrorMessage,
 * CompleteMessage and EnsureMessage each pick an icon and forward to Messages, so callers choose
 * the dialog type by class rather than by icon. Without custom captions, only the question icon
 * gets a cancel button. Overloads taking an int first insert it into the message text as a format
 * argument.
 */
using System;
using evreRelClassBase;

namespace evreRelClassMessage
{
    #region 对话框类型
    /// <summary>
    /// 对话框类型
    /// </summary>
    public static class Messages
    {
        public enum Icon                                //提示图标
        {
            WARNING,
            DONE,
            QUESTION,
            ERROR
        }

        public enum Response                            //消息的响应
        {
            OK,
            CANCEL
        }

        /// <summary>
        /// Used as the window title by both Show overloads that build a window.
        /// </summary>
        private static string Title = "青蚕微课";

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="strMessage">显示的内容</param>
        /// <param name="icon">图标</param>
        /// <returns>返回确定按钮的响应结果</returns>
        public static bool Show(string strMessage, Icon icon)
        {
            try
            {
                // Only QUESTION passes true for the cancel flag, so other icons show a lone OK
                // button and report OK however the window is closed.
                MessageWindows window = new MessageWindows(Messages.Title, strMessage, icon, icon.Equals(Icon.QUESTION));
                window.ShowDialog();
                // Result is read after ShowDialog returns, once the window has closed; true means
                // the OK button, or closing a window that has no cancel choice.
                return (window.Result == Response.OK);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 显示消息 带int参数
        /// </summary>
        /// <param name="strMessage">显示的内容</param>
        /// <param name="intData">参数</param>
        /// <param name="icon">图标</param>
        /// <returns>返回确定按钮的响应结果</returns>
        internal static bool Show(string strMessage,int intData, Icon icon)
        {
            try
            {
                // The int fills placeholder {0}; for example "{0} items" with 3 gives "3 items".
                // If formatting throws, the exception is caught and the original text is shown
                // unchanged.
                strMessage = string.Format(strMessage, intData.ToString());
            }
            catch
            {

            }
            return Show(strMessage, icon);
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="strMessage">显示的内容</param>
        /// <param name="icon"></param>
        /// <param name="strYes">确定按钮的内容</param>
        /// <param name="strNo">取消按钮的内容</param>
        /// <returns>返回确定按钮的响应结果</returns>
        internal static bool Show(string strMessage, Icon icon, string strYes, string strNo)
        {
            try
            {
                // Button captions come from the caller; an empty strNo hides the cancel button, so
                // the window then reports OK however it is closed.
                MessageWindows window = new MessageWindows(Title, strMessage, icon,strYes,strNo);
                window.ShowDialog();
                return (window.Result == Response.OK);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

    }
    #endregion

    #region 警告对话框
    /// <summary>
    /// 警告对话框
    /// </summary>
    public class HintMessage
    {
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static bool Show(string strMessage)
        {
            return Messages.Show(strMessage, Messages.Icon.WARNING);
        }

        /// <summary>
        /// The dialog's result is not returned; the warning is only shown.
        /// </summary>
        public static void Show(string strMessage, int intData)
        {
            Messages.Show(strMessage, intData, Messages.Icon.WARNING);
        }
    }
    #endregion

    #region 错误对话框
    /// <summary>
    /// 错误对话框
    /// </summary>
    public class ErrorMessage
    {
        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="strMessage"></param>
        public static void Show(string strMessage)
        {
            Messages.Show(strMessage, Messages.Icon.ERROR);
        }

        /// <summary>
        /// 显示错误信息
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="intData"></param>
        public static void Show(string strMessage, int intData)
        {
            // The int is inserted at {0} before the error dialog is shown.
            Messages.Show(strMessage, intData, Messages.Icon.ERROR);
        }

        /// <summary>
        /// 显示错误信息 并记录相关信息
        /// </summary>
        /// <param name="strMessage"></param>
        /// <param name="strFunctionName"></param>
        public static void Show(string strMessage,string strFunctionName)
        {
            // The error is written to the log under the given function name before the modal
            // dialog blocks, so the entry exists before the user responds.
            zalneDor.zalneDorController.GetInstance().WriteErrorLog(strFunctionName, strMessage);
            Messages.Show(strMessage, Messages.Icon.ERROR);
        }
    }
    #endregion

    #region 操作完成对话框
    /// <summary>
    /// 操作完成对话框
    /// </summary>
   public class CompleteMessage
    {
        /// <summary>
        /// 显示操作完成信息
        /// </summary>
        /// <param name="strMessage"></param>
        public static void Show(string strMessage)
        {
            Messages.Show(strMessage, Messages.Icon.DONE);
        }

        public static void Show(string strMessage, int intData)
        {
            Messages.Show(strMessage, intData, Messages.Icon.DONE);
        }
    }
    #endregion

    #region 问题对话框
    /// <summary>
    /// 问题对话框
    /// </summary>
    public class EnsureMessage
    {
        public static bool Show(string strMessage)
        {
            // Shows default captions with a cancel button; true means the user confirmed, false
            // means cancel or close.
            return Messages.Show(strMessage, Messages.Icon.QUESTION);
        }

        public static bool Show(string strMessage, int intData)
        {
            return Messages.Show(strMessage, intData, Messages.Icon.QUESTION);
        }

        public static bool Show(string strMessage,string strYes,string strNo)
        {
            try
            {
                // Lets the caller name both buttons; passing an empty strNo leaves only the
                // confirm button, and the result is then always true.
                return Messages.Show(strMessage, Messages.Icon.QUESTION, strYes, strNo);
            }
            catch (Exception error)
            {
                throw error;
            }
        }
    }
    #endregion
}
