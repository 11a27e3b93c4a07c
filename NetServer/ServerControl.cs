/*
 * Sends every HTTP request of the library. Each request method checks for a working network,
 * builds the address from Url plus the module path and posts through HttpWebRequest. DataRequest
 * sends parameters in the query and lets the module parse the reply; SingleFileRequest adds one
 * file as a multipart body; LongDataRequest and MultiFilesRequest write parameters, and files, as
 * multipart parts and return raw text. JsonReader is a string-splitting parser the modules use to
 * turn reply text into dictionaries, lists or a DataTable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;

namespace NetServer
{
    /// <summary>
    ///   服务器访问控制器
    /// </summary>
    static class ServerControl
    {
        /// <summary>
        /// Base address placed before every module path; ServerBusiness.SetServer replaces it for
        /// all later requests.
        /// </summary>
        public static string Url = "http://server.example:5080/dc-learningresource";

        private const string ERROR_NETWORK_CONNECT = "您的网络环境不可使用，请您检查您的网络设置";
        private const string ERROR_SERVER_INVAILD = "服务器地址无效，请重新输入";


        /// <summary>
        /// 普通数据访问模块
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        internal async static Task<ServerResponse> DataRequest(IDataRequestModule request)
        {
            // With no network interface up, nothing is sent and the error text comes back with
            // IsSuccessed false.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return new ServerResponse() { Error = ERROR_NETWORK_CONNECT };
            }

            // For Login with user a and password p&1 this is Url +
            // /bd/welcome!ajaxValidationUser.action? + loginName=a&password=p%261; parameters
            // travel only in the query and no body is written.
            string strURL = Url + request.RequestURL + GetParaString(request.Parameter);

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(strURL));
            webRequest.ContentType = "text/html; charset=utf-8";
            webRequest.Method = "POST";
            webRequest.Timeout = 5000;

            using (WebResponse webResponse = await webRequest.GetResponseAsync())
            {
                string strResponse = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")).ReadToEnd();
                // An empty body is reported as an invalid server address; any other text goes to
                // the module's GetResponseAsync, whose result is returned as is.
                if (!strResponse.Equals(string.Empty))
                {
                    return await request.GetResponseAsync(new ServerResponse() { Content = strResponse, IsSuccessed = true });
                }
            }
            return new ServerResponse() { Error = ERROR_SERVER_INVAILD };
        }

        /// <summary>
        /// 访问大数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        internal async static Task<ServerResponse> LongDataRequest(ILongDataRequestModule request)
        {

            // Posts Parameter as multipart form fields with no file and no query string, and
            // returns the raw reply with the address used; Parameter must be non-null because
            // UploadHeader enumerates it.
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return new ServerResponse() { Error = ERROR_NETWORK_CONNECT };
            }

            // The boundary is ten dashes plus the current tick count in hex, so it differs per
            // call; btBoundary is the closing delimiter, the boundary followed by two dashes.
            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] btBoundary = Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "--\r\n");

            string strURL = Url + request.RequestURL;

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(strURL));
            webRequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
            webRequest.Method = "POST";
            webRequest.Timeout = 5000;

            Stream requestStream = webRequest.GetRequestStream();
            UploadHeader(ref requestStream, request.Parameter, strBoundary);

            requestStream.Write(btBoundary, 0, btBoundary.Length);
            requestStream.Close();

            using (WebResponse webResponse = await webRequest.GetResponseAsync())
            {
                string strResponse = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")).ReadToEnd();
                return new ServerResponse() { Content = strResponse, RequestURL = strURL, IsSuccessed = true };
            }
        }

        /// <summary>
        /// 单文件提交模式
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        internal async static Task<ServerResponse> SingleFileRequest(ISingleFileRequestModule request)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return new ServerResponse() { Error = ERROR_NETWORK_CONNECT };
            }

            // The path is read by the UploadName key and removed from the module's own dictionary
            // so it stays out of the query; a missing key gives an empty path.
            string strFilePath = request.Parameter.ContainsKey(request.UploadName) ? request.Parameter[request.UploadName] : string.Empty;
            request.Parameter.Remove(request.UploadName);

            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] btBoundary = Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "--\r\n");

            // Example: UploadName filename with Parameter loginName=u, evreRelName=v, tagIds=1,2,
            // discript=d, filename=C:\x\a.mp4 gives a query of the four fields with tagIds=1%2C2
            // and one body part named filename for file a.mp4.
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(Url + request.RequestURL + GetParaString(request.Parameter)));
            webRequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
            webRequest.Method = "POST";
            webRequest.Timeout = 60000;

            // With no path nothing is written to the body, and the POST still goes out with the
            // multipart content type.
            if (!string.IsNullOrEmpty(strFilePath))//如果选中文件
            {
                Stream requestStream = webRequest.GetRequestStream();
                string strHeader = "--" + strBoundary + "\r\n" + GetRequestHeader(request.UploadName, strFilePath);
                byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strHeader);

                requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                UploadFile(ref requestStream, strFilePath);
                requestStream.Write(btBoundary, 0, btBoundary.Length);
                requestStream.Close();
            }
            using (WebResponse webResponse = await webRequest.GetResponseAsync())
            {
                string strResponse = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")).ReadToEnd();
                return new ServerResponse() { Content = strResponse, IsSuccessed = true };
            }
        }

        /// <summary>
        /// 多文件提交模式
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        internal async static Task<ServerResponse> MultiFilesRequest(IMultipleFilesRequestModule request)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                return new ServerResponse() { Error = ERROR_NETWORK_CONNECT };
            }

            string strBoundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] btBoundary = Encoding.ASCII.GetBytes("\r\n--" + strBoundary + "--\r\n");

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(new Uri(Url + request.RequestURL));
            webRequest.ContentType = "multipart/form-data; boundary=" + strBoundary;
            webRequest.Method = "POST";
            webRequest.Timeout = 60000;

            // A body is written only when there is a file entry or a parameter; otherwise the POST
            // goes out empty. File must not be null.
            if (request.File.Count > 0 || (request.Parameter != null && request.Parameter.Count > 0))
            {
                Stream requestStream = webRequest.GetRequestStream();
                // Form fields go first, then the file parts; each part opens with CRLF and the
                // boundary, which also ends the previous part's content.
                UploadHeader(ref requestStream, request.Parameter, strBoundary);
                foreach (string strUploadName in request.File.Keys)
                {
                    // An entry with a null or empty path is skipped, so that field is absent from
                    // the body.
                    if (string.IsNullOrEmpty(request.File[strUploadName]))
                    {//未选中文件
                        continue;
                    }

                    string strHeader = "\r\n--" + strBoundary + "\r\n" + GetRequestHeader(strUploadName, request.File[strUploadName]);
                    byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strHeader);

                    requestStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                    UploadFile(ref requestStream, request.File[strUploadName]);
                }
                requestStream.Write(btBoundary, 0, btBoundary.Length);
                requestStream.Close();
            }
            using (WebResponse webResponse = await webRequest.GetResponseAsync())
            {
                string strResponse = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding("utf-8")).ReadToEnd();
                return new ServerResponse() { Content = strResponse, IsSuccessed = true };
            }
        }


        /// <summary>
        /// 将字典转为字符串
        /// </summary>
        /// <param name="dicPara"></param>
        /// <returns></returns>
        private static string GetParaString(Dictionary<string, string> dicPara)
        {
            // Joins key=value pairs with &, percent-encoding values through Uri.EscapeDataString
            // and leaving keys as they are. Example: {a: x y, b: null} gives a=x%20y&b=; a null or
            // empty dictionary gives an empty string.
            if (dicPara == null)
            {
                return string.Empty;
            }

            StringBuilder sbuildParaString = new StringBuilder();
            foreach (KeyValuePair<string, string> kvpPara in dicPara)
            {
                sbuildParaString.Append("&");
                sbuildParaString.Append(kvpPara.Key);
                sbuildParaString.Append("=");
                sbuildParaString.Append(kvpPara.Value == null ? string.Empty : Uri.EscapeDataString(kvpPara.Value));
            }
            return sbuildParaString.Length == 0 ? string.Empty : sbuildParaString.ToString().Substring(1);
        }
        /// <summary>
        /// Returns the headers of one file part: Content-Disposition with the field name and only
        /// the file name of the path (C:\x\a.mp4 gives a.mp4), Content-Type
        /// application/octet-stream, and the blank line before the bytes; the caller writes the
        /// boundary first.
        /// </summary>
        private static string GetRequestHeader(string strUploadName, string strFilePath)
        {
            StringBuilder sbuildHeader = new StringBuilder();
            sbuildHeader.Append("Content-Disposition: form-data; name=\"");
            sbuildHeader.Append(strUploadName);
            sbuildHeader.Append("\"; filename=\"");
            sbuildHeader.Append(Path.GetFileName(strFilePath));
            sbuildHeader.Append("\"");
            sbuildHeader.Append("\r\n");
            sbuildHeader.Append("Content-Type: ");
            sbuildHeader.Append("application/octet-stream");
            sbuildHeader.Append("\r\n");
            sbuildHeader.Append("\r\n");
            return sbuildHeader.ToString();
        }
        /// <summary>
        /// Writes one form-data part per parameter, each preceded by CRLF and the boundary; keys
        /// and values go in unescaped as UTF-8, and the stream is left open for more parts.
        /// </summary>
        private static void UploadHeader(ref Stream requestStream, Dictionary<string, string> dicPara, string strBoundary)
        {
            string postTemplate = "\r\n--" + strBoundary + "\r\nContent-Disposition: form-data; name=\"{0}\";\r\n\r\n{1}";
            foreach (KeyValuePair<string, string> kvpPara in dicPara)
            {
                string strPostData = string.Format(postTemplate, kvpPara.Key, kvpPara.Value);
                byte[] btData = Encoding.UTF8.GetBytes(strPostData);
                requestStream.Write(btData, 0, btData.Length);
            }
        }

        /// <summary>
        /// Copies the file into the request stream in chunks; a missing or unreadable file throws
        /// out to the caller after the part header is already written.
        /// </summary>
        private static void UploadFile(ref Stream requestStream, string strFilePath)
        {
            try
            {
                using (FileStream fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is at most 4096 bytes and no larger than the file; for an empty
                    // file it has length zero, Read returns 0 at once, and nothing is written.
                    byte[] bufferbyte = new byte[Convert.ToInt32(Math.Min(4096, fileStream.Length))];
                    int leng = 0;
                    while ((leng = fileStream.Read(bufferbyte, 0, bufferbyte.Length)) != 0)
                    {
                        requestStream.Write(bufferbyte, 0, leng);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

  
        /// <summary>
        ///   json数据格式转换器
        /// </summary>
        public static class JsonReader
        {
            /// <summary>
            ///  检验字符串是否为json
            /// </summary>
            /// <param name="strJson"></param>
            /// <returns></returns>
            public static bool IsJsonString(string strJson)
            {
                // Only the first and last characters are checked, so leading whitespace gives
                // false and a null string throws.
                return ((strJson.StartsWith("{") && strJson.EndsWith("}")) || (strJson.StartsWith("[") && strJson.EndsWith("]")));
            }

            /// <summary>
            ///   将json转换Dictionary列表
            /// </summary>
            /// <param name="strJson"></param>
            /// <returns></returns>
            public static List<Dictionary<string, string>> GetJsonDictionaries(string strJson)
            {
                // Parses an array of objects into one dictionary per object; all quotes and square
                // brackets are removed first, nested arrays' included, and fewer than three
                // characters gives null.
                if (strJson.Length < 3) { return null; }
                int iIndex = -1;
                string strNode = string.Empty;
                List<Dictionary<string, string>> lstResult = new List<Dictionary<string, string>>();

                strJson = strJson.Replace("\"", string.Empty);
                strJson = strJson.Replace("[", "");
                strJson = strJson.Replace("]", "");
                while (true)
                {
                    iIndex = GetNestedIndex(strJson, '{', '}');

                    if (iIndex.Equals(-1)) { break; }
                    try
                    {
                        // Trace for {a:1},{a:2}: the matching brace is at 4, node a:1 is parsed,
                        // and skipping brace and comma leaves {a:2}; its node is added, then
                        // Substring(6) passes the end and the catch ends the loop.
                        strNode = strJson.Substring(1, iIndex - 1);

                        lstResult.Add(GetJsonDictionary(strNode));
                        strJson = strJson.Substring(iIndex + 2).TrimStart();
                    }
                    catch
                    {
                        break;
                    }
                }
                return lstResult;
            }

            /// <summary>
            ///   将json字符串转换为Dictrionary
            /// </summary>
            /// <param name="strJson"></param>
            /// <returns></returns>
            public static Dictionary<string, string> GetJsonDictionary(string strJson)
            {
                // Splits one object into string values by text search, not a full parser: quotes
                // are stripped first, so keys and scalar values must contain no commas, colons or
                // brackets. Fewer than three characters gives null.
                if (strJson.Length < 3) { return null; }

                Dictionary<string, string> dicJson = new Dictionary<string, string>();

                strJson = strJson.Replace("\"", string.Empty).Trim();
                if (strJson.Substring(0, 1).Equals("[") || strJson.Substring(0, 1).Equals("{"))
                {
                    strJson = strJson.Substring(1, strJson.Length - 2);//去除左右括号
                }
                string strKey = string.Empty;
                string strVal = string.Empty;

                bool blnKey = true;//true:时取key，false：取Value
                bool blnLoop = true;

                // Example: {"a":"1","b":[1,2],"c":null} becomes a:1,b:[1,2],c:null and yields a=1,
                // b=[1,2] as raw text for later parsing, and c empty.
                while (blnLoop)
                {
                    int iIndex = -1;
                    if (blnKey)//读Key
                    {
                        try
                        {
                            iIndex = strJson.IndexOf(':');
                            strKey = strJson.Substring(0, iIndex).Trim();
                            strJson = strJson.Substring(iIndex + 1).TrimStart();
                            blnKey = false;
                            continue;
                        }
                        catch
                        {//结束循环
                            blnLoop = false;
                            continue;
                        }
                    }

                    try//读Value
                    {
                        switch (strJson.Substring(0, 1))
                        {
                            case "[":
                                //带有"[ ]"
                                try
                                {
                                    iIndex = GetNestedIndex(strJson, '[', ']');
                                    strVal = strJson.Substring(0, iIndex + 1);
                                    dicJson.Add(strKey, strVal);

                                    // Skips the closing bracket and the comma after it; for a last
                                    // value the index passes the end, and the catch ends the loop
                                    // after the value was already added.
                                    strJson = strJson.Substring(iIndex + 2);
                                }
                                catch
                                {//结束循环
                                    blnLoop = false;
                                    continue;
                                }

                                break;
                            case "{":
                                //带有"{ }"
                                try
                                {
                                    iIndex = GetNestedIndex(strJson, '{', '}');
                                    strVal = strJson.Substring(0, iIndex + 1);
                                    dicJson.Add(strKey, strVal);

                                    strJson = strJson.Substring(iIndex + 2);
                                }
                                catch
                                {//结束循环
                                    blnLoop = false;
                                    continue;
                                }
                                break;
                            default:
                                //直接是Value
                                iIndex = strJson.IndexOf(',');
                                if (iIndex.Equals(-1))
                                {//已到尾
                                    strVal = strJson.Trim();
                                    if (strVal.Equals("null")) { strVal = string.Empty; }

                                    dicJson.Add(strKey, strVal);
                                    blnLoop = false;
                                }
                                else
                                {
                                    strVal = strJson.Substring(0, iIndex).Trim();
                                    if (strVal.Equals("null")) { strVal = string.Empty; }

                                    dicJson.Add(strKey, strVal);
                                    strJson = strJson.Substring(iIndex + 1);
                                }
                                break;
                        }
                    }
                    catch
                    {
                        // An empty remainder after a colon, as in a:, stores an empty value. A
                        // repeated key makes Add throw; in the scalar branch this catch adds the
                        // same key again, which throws out of the method.
                        dicJson.Add(strKey, string.Empty);
                        break;
                    }
                    blnKey = true;
                }
                return dicJson;
            }

            /// <summary>
            ///   将Json转换为DataTable
            /// </summary>
            /// <param name="strJson"></param>
            /// <returns></returns>
            public static System.Data.DataTable GetJsonTable(string strJson, System.Data.DataTable dtFiles = null)
            {
                // Fills a DataTable from an array of flat objects: one row per object and one
                // string column per key, added when first seen, so a missing key leaves DBNull.
                // Example: [{a:1,b:2},{a:3}] gives rows (1,2) and (3,DBNull).
                if (dtFiles == null)
                {
                    dtFiles = new System.Data.DataTable();
                }

                if (strJson.Length < 3) { return null; }

                try
                {
                    string[] strRows = strJson.Replace("\"", string.Empty).Split('{');

                    for (int i = 1; i < strRows.Count(); i++)
                    {
                        // Text before the first { is skipped; each chunk is cut at its first } and
                        // split on commas, each cell at its first colon, so nested objects or
                        // cells without a colon throw.
                        string[] strCels = strRows[i].Substring(0, strRows[i].IndexOf('}')).Split(',');
                        dtFiles.Rows.Add();
                        for (int j = 0; j < strCels.Count(); j++)
                        {
                            string strKey = strCels[j].Substring(0, strCels[j].IndexOf(':')).Trim();
                            string strVal = strCels[j].Substring(strCels[j].IndexOf(':') + 1).Trim();
                            if (!dtFiles.Columns.Contains(strKey))
                            {
                                dtFiles.Columns.Add(strKey);
                            }

                            dtFiles.Rows[dtFiles.Rows.Count - 1][strKey] = strVal;
                        }
                    }
                }
                catch
                {//转换错误
                    // Any parse error returns null, but rows already added stay in a table the
                    // caller passed in.
                    return null;
                }

                return dtFiles;
            }

            /// <summary>
            ///   获取指定字符的匹配的index
            /// </summary>
            /// <param name="strJson"></param>
            /// <param name="cStart"></param>
            /// <param name="cEnd"></param>
            /// <returns></returns>
            private static int GetNestedIndex(string strJson, char cStart, char cEnd)
            {
                // Finds the close character that balances the first open character by splitting on
                // the close character and counting opens per piece; returns its index, or -1 when
                // opens outnumber closes and the pieces run out.
                try
                {
                    string[] strArr = strJson.Split(cEnd);
                    //一次性读完括号
                    int iIndex = strArr[0].Length + 1;
                    // Split gives one more piece than occurrences, so this is the opens in the
                    // piece minus one. Example: {a:{b:1},c:2},x splits into "{a:{b:1", ",c:2" and
                    // ",x"; the count starts at 1, the second piece brings it to 0, and the result
                    // is 7+1+4+1-1=12.
                    int iCount = strArr[0].Split(cStart).Count() - 2;//非第一括号数量
                    int i = 0;
                    while (iCount > 0)//非第一括号数量大于0
                    {
                        i++;
                        iIndex += strArr[i].Length + 1;
                        iCount += strArr[i].Split(cStart).Count() - 2;
                    }

                    return iIndex - 1;
                }
                catch
                {
                    return -1;
                }
            }
        }
    }
}
