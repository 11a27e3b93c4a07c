/*
 * Tests the range checks in Validations, which suggest the nearest bound when a value falls
 * outside it, the controller's error log, the refusal of a channel command when no receiver reply
 * has arrived, and the reporting of receiver configuration replies. The reply test builds the
 * controller's Usb field without running its constructor and calls the private receive method by
 * reflection.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Xunit;
using zalneDor;
using zalneDor.Models.CommandModels;
using zalneDor.Models.DataModels;

namespace Tests
{
    public class ZalneDorTests
    {
        [Fact]
        public void ChannelValidationKeepsOneToNinetyNineAndSuggestsTheNearestBound()
        {
            Assert.True(Validations.ChannelValidation("新AP频道", 1).IsPassed);
            Assert.True(Validations.ChannelValidation("新AP频道", 99).IsPassed);

            // 0 lies below the lower bound, so the suggestion is that bound, 1; at 189, 100 lies
            // above it and the suggestion is 99.
            Validation_Result low = Validations.ChannelValidation("新AP频道", 0);
            Assert.False(low.IsPassed);
            Assert.Equal("新AP频道超出下限", low.Error);
            Assert.Equal(1, low.SuggestionValue);

            Validation_Result high = Validations.ChannelValidation("新AP频道", 100);
            Assert.False(high.IsPassed);
            Assert.Equal("新AP频道超出上限", high.Error);
            Assert.Equal(99, high.SuggestionValue);
        }

        [Fact]
        public void ReceiverNumberValidationKeepsOneToEighty()
        {
            Assert.True(Validations.ReceiverNumberValidation("接收器", 80).IsPassed);
            Assert.Equal(1, Validations.ReceiverNumberValidation("接收器", 0).SuggestionValue);
            Validation_Result high = Validations.ReceiverNumberValidation("接收器", 81);
            Assert.False(high.IsPassed);
            Assert.Equal(80, high.SuggestionValue);
        }

        [Fact]
        public void ErrorLogIsWrittenToTheLogsFolder()
        {
            // A fresh Guid picks out this test's line among earlier log entries.
            string marker = Guid.NewGuid().ToString();
            zalneDorController.GetInstance().WriteErrorLog("ZalneDorTests", marker);

            string logDir = Path.Combine(Application.StartupPath, "Logs");
            // Every .txt file in Logs is searched, since the test does not fix which file the
            // entry lands in.
            string line = Directory.GetFiles(logDir, "*.txt")
                .SelectMany(f => ReadShared(f)).FirstOrDefault(l => l.Contains(marker));
            Assert.NotNull(line);
            // The line ends with the source name, a full-width colon and the message.
            Assert.EndsWith("Error In ZalneDorTests：" + marker, line);
        }

        [Fact]
        public void ChannelCommandWithoutAReceiverReplyIsRefused()
        {
            // The old channel comes from the receiver's configuration reply; with none received
            // the command is refused before anything reaches the port.
            SendConfigCommandModel model = new SendConfigCommandModel()
            {
                CommandType = SendCommandType.ConfigChannel,
                ConfigInfo = new ConfigDataModel() { Channel = 7 }
            };
            // ThrowsAny accepts any exception type.
            Assert.ThrowsAny<Exception>(() => zalneDorController.GetInstance().Send(model));
        }

        [Fact]
        public void ReceiverConfigurationReplyWithANewChannelIsStored()
        {
            // The serial port's device watcher needs WMI, which Mono lacks, so the controller gets
            // its receive buffer without the port's constructor.
            zalneDorController controller = new zalneDorController();
            FieldInfo usb = typeof(zalneDorController).GetField("Usb", BindingFlags.NonPublic | BindingFlags.Instance);
            // GetUninitializedObject creates the object without running a constructor, leaving its
            // fields at their defaults.
            usb.SetValue(controller, FormatterServices.GetUninitializedObject(usb.FieldType));
            MethodInfo receive = typeof(zalneDorController).GetMethod("ExecuteUSBReceiveData", BindingFlags.NonPublic | BindingFlags.Instance);
            List<int> channels = new List<int>();
            zalneDorController.ExecuteConfigEvent onConfig = m => channels.Add(m.ConfigData.Channel);
            controller.ConfigDataReceived += onConfig;
            try
            {
                // Start byte, receiver 1, configuration-apply type, channel, end byte.
                receive.Invoke(controller, new object[] { new byte[] { 0xFA, 1, 6, 3, 3, 0xFF } });
                // A repeat of the same reply.
                receive.Invoke(controller, new object[] { new byte[] { 0xFA, 1, 6, 3, 3, 0xFF } });
                receive.Invoke(controller, new object[] { new byte[] { 0xFA, 1, 6, 7, 7, 0xFF } });
            }
            finally
            {
                // Detached in finally so the handler is removed even if an Invoke throws.
                controller.ConfigDataReceived -= onConfig;
            }
            // Three replies give two events: the repeat of channel 3 raises none.
            Assert.Equal(new[] { 3, 7 }, channels);
        }

        private static string[] ReadShared(string file)
        {
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(fs))
            {
                // Empty entries are dropped, so blank lines and the trailing newline yield no
                // lines.
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
