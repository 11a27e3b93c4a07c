/*
 * Tests ServerBusiness's login, tag, upload and test calls against a web service started on a
 * loopback port, serving a temporary data folder of users and tags. The constructor seeds
 * users.txt and tags.txt, finds a free port, starts the service there and points ServerBusiness at
 * its /dc address; Dispose stops the service and deletes the folder. xUnit builds a new instance
 * for each test, so each test gets its own folder and port. The tags test also repoints
 * ServerBusiness, through AnswerOnce, at a one-shot listener to check that differently spaced JSON
 * parses the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using NetServer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The program's calls to the web service, made through ServerBusiness against the stand-in in stubs/WebService.
    /// </summary>
    public class NetServerTests : IDisposable
    {
        /// <summary>
        /// The Guid suffix keeps the folders of separate test instances apart.
        /// </summary>
        private readonly string dataFolder = Path.Combine(Path.GetTempPath(), "evreRelWeb" + Guid.NewGuid().ToString("N"));
        private readonly TcpListener service;

        public NetServerTests()
        {
            Directory.CreateDirectory(dataFolder);
            // Each line pairs a login name with its password, as the login test uses them.
            File.WriteAllLines(Path.Combine(dataFolder, "users.txt"), new[] { "teacher secret", "王老师 密码1" });
            // Each line holds a category, an id and a name; the tags test expects the two
            // knowledge entries in this order and one level entry.
            File.WriteAllLines(Path.Combine(dataFolder, "tags.txt"), new[] { "knowledge,11,力学", "knowledge,12,光学", "level,21,初级" });
            // Binding to port 0 lets the system choose a free port, and the probe is stopped so
            // the service can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            service = WebService.WebService.Start(port, dataFolder);
            // SetServer is static, so this address serves every ServerBusiness call until it is
            // set again, as AnswerOnce does.
            ServerBusiness.SetServer("http://127.0.0.1:" + port + "/dc");
        }

        public void Dispose()
        {
            service.Stop();
            Directory.Delete(dataFolder, true);
        }

        [Fact]
        public async Task LoginSucceedsOnlyWithTheRightPassword()
        {
            ServerResponse ok = await ServerBusiness.Login("王老师", "密码1");
            Assert.True(ok.IsSuccessed);
            Assert.Equal("true", ((Dictionary<string, string>)ok.Content)["successStatus"]);

            // An existing user with a wrong password, so the refusal is for the password and not
            // an unknown name.
            ServerResponse refused = await ServerBusiness.Login("teacher", "wrong");
            Dictionary<string, string> answer = (Dictionary<string, string>)refused.Content;
            Assert.Equal("false", answer["successStatus"]);
            Assert.Equal("用户名或密码错误", answer["errorMsg"]);
        }

        [Fact]
        public async Task TagsArriveAsKnowledgeAndLevelLists()
        {
            ServerResponse response = await ServerBusiness.GetTag();
            Dictionary<string, object> tags = (Dictionary<string, object>)response.Content;
            List<Dictionary<string, string>> knowledge = (List<Dictionary<string, string>>)tags["knowledge"];
            List<Dictionary<string, string>> level = (List<Dictionary<string, string>>)tags["level"];

            // Names come back in the order of tags.txt.
            Assert.Equal(new[] { "力学", "光学" }, knowledge.ConvertAll(k => k["name"]));
            Assert.Equal("12", knowledge[1]["id"]);
            Assert.Single(level);
            Assert.Equal("21", level[0]["id"]);

            // The same answer as a server formats it, with spaces after colons and commas.
            AnswerOnce("{\"knowledge\": [{\"id\": \"11\", \"name\": \"力学\"}, {\"id\": \"12\", \"name\": \"光学\"}], \"level\": [{\"id\": \"21\", \"name\": \"初级\"}]}\n");
            // This call reaches the one-shot listener, since AnswerOnce has just repointed
            // ServerBusiness.
            tags = (Dictionary<string, object>)(await ServerBusiness.GetTag()).Content;
            knowledge = (List<Dictionary<string, string>>)tags["knowledge"];
            Assert.Equal(new[] { "力学", "光学" }, knowledge.ConvertAll(k => k["name"]));
            Assert.Equal("12", knowledge[1]["id"]);
            Assert.Equal("21", ((List<Dictionary<string, string>>)tags["level"])[0]["id"]);
        }

        /// <summary>
        /// Points ServerBusiness at a listener that gives one connection this answer.
        /// </summary>
        private static void AnswerOnce(string answer)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ServerBusiness.SetServer("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/dc");
            Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    // Reads request bytes until CR LF CR LF, the blank line that ends the HTTP
                    // headers; ends counts matched bytes, expecting 13 at even counts and 10 at
                    // odd ones, and any other byte resets it to 0, so "\r\n\r\n" steps it 1, 2, 3,
                    // 4.
                    int ends = 0, b;
                    while (ends < 4 && (b = stream.ReadByte()) >= 0)
                        ends = b == (ends % 2 == 0 ? 13 : 10) ? ends + 1 : 0;
                    byte[] data = System.Text.Encoding.UTF8.GetBytes(answer);
                    // Content-Length is the UTF-8 byte count, not the character count: "力学" is 2
                    // characters but 6 bytes.
                    byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(data, 0, data.Length);
                }
                // Stopping here means the listener serves one connection only.
                listener.Stop();
            });
        }

        [Fact]
        public async Task UploadedFileIsStoredWithItsFields()
        {
            string video = Path.Combine(dataFolder, "lesson.mp4");
            // Raw bytes, including 0 and 255, so the stored copy is compared byte for byte.
            File.WriteAllBytes(video, new byte[] { 0, 1, 2, 255, 13, 10, 45, 45 });

            ServerResponse response = await ServerBusiness.UploadFile("teacher", "第一课", "11,21", "a short lesson", video);

            Assert.Equal("true", response.Content.ToString());
            string stored = Path.Combine(dataFolder, "uploads", "lesson.mp4");
            Assert.Equal(File.ReadAllBytes(video), File.ReadAllBytes(stored));
            // The fields are stored beside the upload in a .txt file, one key=value line each, in
            // this order.
            Assert.Equal(new[] { "loginName=teacher", "evreRelName=第一课", "tagIds=11,21", "discript=a short lesson" },
                File.ReadAllLines(stored + ".txt"));
        }

        [Fact]
        public async Task TestReachesAGoodAddress()
        {
            ServerResponse response = await ServerBusiness.Test();
            Assert.True(response.IsSuccessed);
            Assert.False(string.IsNullOrEmpty(response.Content.ToString()));
        }
    }
}
