/*
 * Login module: after DataRequest receives a non-empty body, GetResponseAsync turns that text into
 * a flat key/value dictionary on a worker thread.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NetServer.RequestModules
{
    /// <summary>
    ///   用户登录测试
    /// </summary>
    class Request_Login : IDataRequestModule
    {
        private ServerResponse serverResponse = null;

        public WebRequestType RequestType
        {
            get
            {
                return WebRequestType.Login;
            }
        }


        public string RequestURL
        {
            get
            {
                return RequestConstant.URL_Login;
            }
        }

        public Dictionary<string, string> Parameter
        {
            get;
            set;
        }

        public async Task<ServerResponse> GetResponseAsync(ServerResponse response)
        {
            // GetResult reads this field rather than a parameter, so it has to be set before the
            // task starts.
            serverResponse = response;
            return await Task.Run<ServerResponse>(GetResult);
        }

        private ServerResponse GetResult()
        {
            if (serverResponse.IsSuccessed)
            {
                // Content becomes the parsed dictionary, or null when the text is shorter than
                // three characters.
                Dictionary<string, string> dicResult = ServerControl.JsonReader.GetJsonDictionary(serverResponse.Content.ToString());
                serverResponse.Content = dicResult;
      
                return serverResponse;
            }

            serverResponse.IsSuccessed = false;
            return serverResponse;
        }
    }
}
