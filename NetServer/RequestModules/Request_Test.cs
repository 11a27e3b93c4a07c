/*
 * Connectivity check module with an empty URL path, so DataRequest posts to the base Url itself;
 * GetResponseAsync hands back the response with the raw text still in Content.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NetServer.RequestModules
{
    /// <summary>
    ///   服务器访问测试
    /// </summary>
    class Request_Test : IDataRequestModule
    {
        private ServerResponse serverResponse = null;

        public WebRequestType RequestType
        {
            get
            {
                return WebRequestType.Test;
            }
        }


        public string RequestURL
        {
            get
            {
                return RequestConstant.URL_TEST;
            }
        }

        public Dictionary<string, string> Parameter
        {
            get;
            set;
        }

        public async Task<ServerResponse> GetResponseAsync(ServerResponse response)
        {
            serverResponse = response;
            return await Task.Run<ServerResponse>(GetResult);
        }

        private ServerResponse GetResult()
        {
            // DataRequest always passes IsSuccessed true, so the other branch runs only for a
            // direct caller passing a failed response.
            if (serverResponse.IsSuccessed)
            {
                return serverResponse;
            }

            serverResponse.IsSuccessed = false;
            return serverResponse;
        }
    }
}
