/*
 * Checks receiver numbers and channels against inclusive bounds from Constant and reports the
 * result as a Validation_Result. A failing value returns the bound it crossed as SuggestionValue,
 * with an error made of the caller's field name plus a lower- or upper-limit suffix. A passing
 * value returns IsPassed true, a null suggestion and an empty error.
 */
namespace zalneDor
{
    /// <summary>
    /// SuggestionValue holds a boxed int on failure, so callers cast it back.
    /// </summary>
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
        /// <param name="ReceiverNumber"></param>
        /// <returns></returns>
        public static Validation_Result ReceiverNumberValidation(string strSourceName, int ReceiverNumber)
        {
            // The lower bound is checked first, and values equal to either bound pass. A value one
            // below RECEIVER_MIN returns IsPassed false with SuggestionValue RECEIVER_MIN.
            if (ReceiverNumber < Constant.RECEIVER_MIN)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = Constant.RECEIVER_MIN
                };
            }

            if (ReceiverNumber > Constant.RECEIVER_MAX)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = Constant.RECEIVER_MAX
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
            // Same pattern as the receiver check. Send for ConfigChannel runs it on both the
            // stored and the requested channel and throws result.Error on failure.
            if (Channel < Constant.CHANNEL_MIN)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出下限",
                    SuggestionValue = Constant.CHANNEL_MIN
                };
            }

            if (Channel > Constant.CHANNEL_MAX)
            {
                return new Validation_Result()
                {
                    IsPassed = false,
                    Error = strSourceName + "超出上限",
                    SuggestionValue = Constant.CHANNEL_MAX
                };
            }

            return new Validation_Result() { IsPassed = true };
        }
    }
}
