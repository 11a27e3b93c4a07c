/*
 * URL paths appended to ServerControl.Url; the trailing ? lets the parameter string follow
 * directly as a query.
 */
namespace NetServer
{
    class RequestConstant
    {
        internal const string URL_TEST = "";
        internal const string URL_TYPE1 = "/type1/";

        //登录
        internal const string URL_Login = "/bd/welcome!ajaxValidationUser.action?";
        internal const string URL_GetTagVOs = "/lr/learningCourseMobile!getTagVOs.action?";
        internal const string URL_UploadFile = "/lr/learningCourseMobile!saveMobileResource.action?";
    }
}
