/*
 * Tag-list module: after DataRequest gets a non-empty body, GetResult parses the top-level object
 * and replaces Content with a Dictionary<string, object> holding two lists of dictionaries, one
 * per tag group.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NetServer.RequestModules
{
    /// <summary>
    ///   获取标签
    /// </summary>
    class Request_getTagVOs : IDataRequestModule
    {
        private ServerResponse serverResponse = null;

        public WebRequestType RequestType
        {
            get
            {
                return WebRequestType.GetTagVOs;
            }
        }

        public string RequestURL
        {
            get
            {
                return RequestConstant.URL_GetTagVOs;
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
            // GetResult takes its input from the serverResponse field set on the line above.
            return await Task.Run<ServerResponse>(GetResult);
        }

        private ServerResponse GetResult()
        {
            if (serverResponse.IsSuccessed)
            {
                Dictionary<string, object> dicResult = new Dictionary<string, object>();
                Dictionary<string, string> dicSource = ServerControl.JsonReader.GetJsonDictionary(serverResponse.Content.ToString());
                // GetJsonDictionary keeps an array value as raw bracketed text such as
                // [{id:1},{id:2}], which GetJsonDictionaries splits into one dictionary per
                // object; a body lacking the knowledge or level key throws KeyNotFoundException
                // out of the task.
                dicResult.Add(ServerBusinessConstant.UPLOAD_KNOWLEDGE, ServerControl.JsonReader.GetJsonDictionaries(dicSource[ServerBusinessConstant.UPLOAD_KNOWLEDGE]));
                dicResult.Add(ServerBusinessConstant.UPLOAD_LEVEL, ServerControl.JsonReader.GetJsonDictionaries(dicSource[ServerBusinessConstant.UPLOAD_LEVEL]));
                serverResponse.Content = dicResult;
        
                return serverResponse;
            }

            serverResponse.IsSuccessed = false;
            return serverResponse;
        }
    }
}
