using NetServer;
using System.Collections.Generic;

namespace NetServer.RequestModules
{
    class Request_UploadFile : ISingleFileRequestModule
    {
        public WebResquestType RequestType
        {
            get
            {
                return WebResquestType.UploadFile;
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

        public string UploadName
        {
            get;
            set;
        } = "fileName";
    }
}
