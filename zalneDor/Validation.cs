namespace zalneDor
{
    public class Validation_Result
    {
        /// <summary>
        /// 显示结果
        /// </summary>
        public object SuggestionValue = null;
        /// <summary>
        /// 是否验证通过
        /// </summary>
        public bool IsPassed = false;
        /// <summary>
        /// 错误内容
        /// </summary>
        public string Error = string.Empty;
    }

    public static class Validations
    {
        /// <summary>
        /// 接收器编号 校验
        /// </summary>
        /// <param name="ReveicerNumber"></param>
        /// <returns></returns>
        public static Validation_Result ReveicerNumberValidation(string strSourceName, int ReveicerNumber)
        {
            // Receiver numbers are valid from 1 to 80; SuggestionValue holds the nearest bound on
            // failure.
            if (ReveicerNumber < 1)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = 1
                };
            }

            if (ReveicerNumber > 80)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = 80
                };
            }

            return new Validation_Result() { IsPassed = true };
        }

        /// <summary>
        /// Channel 校验
        /// </summary>
        /// <param name="Channel"></param>
        /// <returns></returns>
        public static Validation_Result ChannelValidation(string strSourceName, int Channel)
        {
            // Channels are valid from 1 to 99, which keeps them within the two digits used in the
            // channel command.
            if (Channel < 1)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = 1
                };
            }

            if (Channel > 99)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = 99
                };
            }

            return new Validation_Result() { IsPassed = true };
        }
    }
}
