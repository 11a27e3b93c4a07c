using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NetServer;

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
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebResquestType.Test);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> Login(string UserName, string passWord)
        {
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebResquestType.Login);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            module.Parameter = new Dictionary<string, string>();
            module.Parameter.Add(ServerBussinessConstant.NET_LOGINNAME, UserName);
            module.Parameter.Add(ServerBussinessConstant.MET_PASSWORD, passWord);
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> GetTag()
        {
            IDataRequestModule module = ModuleReflector.GetRequestModule<IDataRequestModule>(WebResquestType.GetTagVOs);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            return await ServerControl.DataRequest(module);
        }

        public static async Task<ServerResponse> UploadFile(string loginName, string evreRelName, string tagIDs, string disCript, string filepath )
        {
            ISingleFileRequestModule module = ModuleReflector.GetRequestModule<ISingleFileRequestModule>(WebResquestType.UploadFile);
            if (module == null) { return new ServerResponse() { Error = "未找到请求" }; }
            module.Parameter = new Dictionary<string, string>();
            module.UploadName = ServerBussinessConstant.NET_FILENAME;//设置文件上传时文件名
            module.Parameter.Add(ServerBussinessConstant.NET_LOGINNAME, loginName);
            module.Parameter.Add(ServerBussinessConstant.NET_IMICNAME, evreRelName);
            module.Parameter.Add(ServerBussinessConstant.NET_TAGIDS, tagIDs);
            module.Parameter.Add(ServerBussinessConstant.NET_DICSRIPT, disCript);
            module.Parameter.Add(ServerBussinessConstant.NET_FILENAME, filepath);
            return await ServerControl.SingleFileRequest(module);
        }
    }
}
