/*
 * Upload module with no reply parsing: SingleFileRequest uses its URL, Parameter and UploadName
 * and returns the raw reply text.
 */
using System.Collections.Generic;

namespace NetServer.RequestModules
{
    class Request_UploadFile : ISingleFileRequestModule
    {
        public WebRequestType RequestType
        {
            get
            {
                return WebRequestType.UploadFile;
            }
        }

        public string RequestURL
        {
            get
            {
                return RequestConstant.URL_UploadFile;
            }
        }

        public Dictionary<string, string> Parameter
        {
            get;
            set;
        }

        /// <summary>
        /// ServerBusiness.UploadFile overwrites this default before each upload.
        /// </summary>
        public string UploadName
        {
            get;
            set;
        } = "fileName";
    }
}
