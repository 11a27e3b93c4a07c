// Stand-in for the upload/login web service that NetServer (ServerBusiness) talks to; the real
// service can't be had. A small working replacement on a TCP listener:
//   WebService.exe PORT DATAFOLDER      (mono WebService.exe PORT DATAFOLDER on Linux)
// DATAFOLDER/users.txt   one user a line: loginName password
// DATAFOLDER/tags.txt    one tag a line: knowledge|level,id,name
// Uploads are stored in DATAFOLDER/uploads, each with a .txt beside it holding the sent fields.
// Answers are compact JSON (no spaces, no trailing newline).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WebService
{
    public static class WebService
    {
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: WebService PORT DATAFOLDER");
                return;
            }
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on 127.0.0.1:port and answers each connection on a pool thread until Stop.
        /// Plain TCP rather than HttpListener, which under Mono refuses a POST without a length.
        /// </summary>
        public static TcpListener Start(int port, string dataFolder)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = listener.AcceptTcpClient(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Answer(client, dataFolder));
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        private static void Answer(TcpClient client, string dataFolder)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                Request request = Request.Read(stream);
                string answer;
                int status = 200;
                try
                {
                    if (request.Path.EndsWith("ajaxValidationUser.action"))
                        answer = Login(request, dataFolder);
                    else if (request.Path.EndsWith("getTagVOs.action"))
                        answer = Tags(dataFolder);
                    else if (request.Path.EndsWith("saveMobileResource.action"))
                        answer = Upload(request, dataFolder) ? "true" : "false";
                    else
                        answer = "{\"status\":\"" + request.Path + "\"}";
                }
                catch (Exception ex)
                {
                    status = 500;
                    answer = ex.Message;
                }
                byte[] data = Encoding.UTF8.GetBytes(answer);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Error")
                    + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// One HTTP request: path, decoded query and body.
        /// </summary>
        private class Request
        {
            public string Path;
            public string ContentType = string.Empty;
            public Dictionary<string, string> QueryString = new Dictionary<string, string>();
            public byte[] Body = new byte[0];

            public static Request Read(NetworkStream stream)
            {
                List<byte> head = new List<byte>();
                while (head.Count < 4 || !(head[head.Count - 4] == 13 && head[head.Count - 3] == 10 && head[head.Count - 2] == 13 && head[head.Count - 1] == 10))
                {
                    int b = stream.ReadByte();
                    if (b < 0) break;
                    head.Add((byte)b);
                }
                string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Request request = new Request();
                string target = lines[0].Split(' ')[1];
                int query = target.IndexOf('?');
                request.Path = query < 0 ? target : target.Substring(0, query);
                if (query >= 0)
                {
                    foreach (string pair in target.Substring(query + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] kv = pair.Split(new[] { '=' }, 2);
                        request.QueryString[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty;
                    }
                }
                int length = 0;
                foreach (string line in lines.Skip(1))
                {
                    string[] kv = line.Split(new[] { ':' }, 2);
                    string name = kv[0].Trim().ToLowerInvariant();
                    if (name == "content-length") length = int.Parse(kv[1].Trim());
                    if (name == "content-type") request.ContentType = kv[1].Trim();
                    if (name == "expect")
                    {
                        byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                        stream.Write(go, 0, go.Length);
                    }
                }
                request.Body = new byte[length];
                for (int read = 0; read < length; )
                {
                    int n = stream.Read(request.Body, read, length - read);
                    if (n <= 0) break;
                    read += n;
                }
                return request;
            }
        }

        private static string Login(Request request, string dataFolder)
        {
            string loginName = request.QueryString["loginName"];
            string password = request.QueryString["password"];
            bool known = File.ReadAllLines(Path.Combine(dataFolder, "users.txt"), Encoding.UTF8)
                .Select(l => l.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                .Any(u => u.Length == 2 && u[0] == loginName && u[1] == password);
            return known ? "{\"successStatus\":true,\"errorMsg\":\"\"}"
                : "{\"successStatus\":false,\"errorMsg\":\"用户名或密码错误\"}";
        }

        private static string Tags(string dataFolder)
        {
            List<string[]> tags = File.ReadAllLines(Path.Combine(dataFolder, "tags.txt"), Encoding.UTF8)
                .Select(l => l.Split(new[] { ',' }, 3)).Where(t => t.Length == 3).ToList();
            Func<string, string> list = kind => "[" + string.Join(",", tags.Where(t => t[0] == kind)
                .Select(t => "{\"id\":\"" + t[1] + "\",\"name\":\"" + t[2] + "\"}")) + "]";
            return "{\"knowledge\":" + list("knowledge") + ",\"level\":" + list("level") + "}";
        }

        /// <summary>
        /// Stores the multipart file part and the query's fields; false when no file came.
        /// </summary>
        private static bool Upload(Request request, string dataFolder)
        {
            byte[] body = request.Body;
            string boundary = request.ContentType.Substring(request.ContentType.IndexOf("boundary=") + 9);
            Encoding latin = Encoding.GetEncoding("ISO-8859-1");
            string text = latin.GetString(body);
            int nameAt = text.IndexOf("filename=\"");
            if (nameAt < 0)
                return false;
            int nameEnd = text.IndexOf('"', nameAt + 10);
            string fileName = Path.GetFileName(Encoding.UTF8.GetString(body, nameAt + 10, nameEnd - nameAt - 10));
            int dataStart = text.IndexOf("\r\n\r\n", nameEnd) + 4;
            int dataEnd = text.IndexOf("\r\n--" + boundary, dataStart);
            if (string.IsNullOrEmpty(fileName) || dataEnd < 0)
                return false;

            string folder = Directory.CreateDirectory(Path.Combine(dataFolder, "uploads")).FullName;
            string target = Path.Combine(folder, fileName);
            using (FileStream fs = File.Create(target))
                fs.Write(body, dataStart, dataEnd - dataStart);
            File.WriteAllLines(target + ".txt", new[] { "loginName", "evreRelName", "tagIds", "discript" }
                .Select(k => k + "=" + (request.QueryString.ContainsKey(k) ? request.QueryString[k] : string.Empty)), Encoding.UTF8);
            return File.Exists(target);
        }
    }
}
