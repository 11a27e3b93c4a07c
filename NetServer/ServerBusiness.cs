/*
 * Public entry points of the library. SetServer changes the base address for all later requests.
 * Each request method fetches the shared module for its WebRequestType, returns an error response
 * when that module lacks the needed interface, gives the module a fresh Parameter dictionary, and
 * passes it to the matching ServerControl method, which performs the HTTP call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NetServer
{
    public static class ServerBusiness
    {
        /// <summary>
        ///   设置服务器地址
        /// </summary>
        /// <param name="strUrl"></param>
        public static void SetServer(string strUrl)
        {
            ServerControl.Url = strUrl;
        }

        public static async Task<ServerResponse> Test()
        {
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebRequestType.Test);
            // Null here means the registered module lacks IDataRequestModule; an unregistered type
            // throws inside GetRequestModule instead.
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> Login(string UserName, string passWord)
        {
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebRequestType.Login);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            // A new dictionary per call drops values an earlier call left on the shared module.
            module.Parameter = new Dictionary<string, string>();
            module.Parameter.Add(ServerBusinessConstant.NET_LOGINNAME, UserName);
            module.Parameter.Add(ServerBusinessConstant.NET_PASSWORD, passWord);
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> GetTag()
        {
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebRequestType.GetTagVOs);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> UploadFile(string loginName, string evreRelName, string tagIDs, string disCript, string filepath )
        {
            ISingleFileRequestModule module = ModuleReflector.GetRequestModule<ISingleFileRequestModule>(WebRequestType.UploadFile);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            module.Parameter = new Dictionary<string, string>();
            // The path is stored under the same key as UploadName; SingleFileRequest takes it out
            // by that key, sends the file as the part with that name, and puts the other four
            // values in the query string.
            module.UploadName = ServerBusinessConstant.NET_FILENAME;//设置文件上传时文件名
            module.Parameter.Add(ServerBusinessConstant.NET_LOGINNAME, loginName);
            module.Parameter.Add(ServerBusinessConstant.NET_IMICNAME, evreRelName);
            module.Parameter.Add(ServerBusinessConstant.NET_TAGIDS, tagIDs);
            module.Parameter.Add(ServerBusinessConstant.NET_DICSRIPT, disCript);
            module.Parameter.Add(ServerBusinessConstant.NET_FILENAME, filepath);
            return await ServerControl.SingleFileRequest(module);
        }
    }
}
