/*
 * xUnit checks of the helpers in evreRelClassBase and of the GlobalHotKey settings manager. xUnit
 * builds a fresh instance for each test, so the constructor gives every test its own empty folder
 * under the temp path and Dispose removes it afterwards. Most tests work inside that folder; the
 * user-config test instead deletes and rebuilds whatever file PathHelper.GetUserConfigFile names.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using evreRelClassBase;
using GlobalHotKey;
using Xunit;

namespace Tests
{
    public class BaseTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form is 32 hex digits without hyphens, so repeated or parallel runs get
        /// separate folders.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "evreRelBase" + Guid.NewGuid().ToString("N"));

        public BaseTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void XmlSettingIsReadAndWrittenOnlyWhereTheElementExists()
        {
            string file = Path.Combine(dir, "Config.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?><CONFIG><VERSION>1.0</VERSION><PATH></PATH></CONFIG>");
            XMLHelper config = new XMLHelper(file, "CONFIG");

            // The element is written VERSION but asked for as "version", so the test expects the
            // lookup to ignore case.
            Assert.Equal("1.0", config.ReadXMLValue("version"));
            Assert.True(config.WriteXMLValue("PATH", dir));
            // The static overload opens the file anew, so this shows the instance write reached
            // disk.
            Assert.Equal(dir, XMLHelper.ReadXMLValue(file, "CONFIG", "PATH"));
            // Without a node name the instance is expected to find elements from the root, and its
            // write must then be seen through the CONFIG instance.
            XMLHelper root = new XMLHelper(file);
            Assert.Equal("1.0", root.ReadXMLValue("VERSION"));
            Assert.True(root.WriteXMLValue("VERSION", "2.0"));
            Assert.Equal("2.0", config.ReadXMLValue("VERSION"));

            Assert.False(config.WriteXMLValue("MISSING", "x"));
            Assert.Equal(string.Empty, config.ReadXMLValue("MISSING"));
            // A missing parent node is handled differently by the static calls: the write returns
            // false while the read throws.
            Assert.False(XMLHelper.WriteXMLValue(file, "NOSUCHNODE", "PATH", "x"));
            Assert.ThrowsAny<Exception>(() => XMLHelper.ReadXMLValue(file, "NOSUCHNODE", "PATH"));
        }

        [Fact]
        public void UserConfigIsCreatedWithItsDefaultsWhenMissing()
        {
            // Deleting first forces GetUserConfigFile to build the file again, so the defaults
            // below can be checked.
            Extension.DeleteFile(PathHelper.GetUserConfigFile());
            string file = PathHelper.GetUserConfigFile();

            Assert.True(File.Exists(file));
            Assert.Equal("-1", XMLHelper.ReadXMLValue(file, "USER", "VIDEOINDEX"));
            Assert.Equal("2", XMLHelper.ReadXMLValue(file, "USER", "VIDEOTYPEINDEX"));
            Assert.Equal("0,0,0,0", XMLHelper.ReadXMLValue(file, "USER", "VIDEORECT"));
            Assert.True(XMLHelper.WriteXMLValue(file, "USER", "USERNAME", "teacher"));
            // The written value survives a second GetUserConfigFile call, so an existing file is
            // kept rather than rebuilt.
            Assert.Equal("teacher", XMLHelper.ReadXMLValue(PathHelper.GetUserConfigFile(), "USER", "USERNAME"));
            Assert.False(XMLHelper.CreateUserConfigFile(Path.Combine(dir, "absent.xml")));
        }

        [Fact]
        public void TextRulesCheckUrlsNumbersAndFullWidth()
        {
            Assert.True(TextHelper.IsURL("http://127.0.0.1:8910/dc"));
            Assert.False(TextHelper.IsURL("127.0.0.1/dc"));
            Assert.True(TextHelper.IsNumeric("0123"));
            Assert.False(TextHelper.IsNumeric("12a"));
            Assert.True(TextHelper.IsNumeric('7'));
            Assert.True(TextHelper.IsNumeric((char)8));
            Assert.False(TextHelper.IsNumeric('x'));
            // With a bound of 10, "11" passes and "10" fails; text that is not a number fails even
            // with bound 0.
            Assert.True(TextHelper.IsNumeric("11", 10));
            Assert.False(TextHelper.IsNumeric("10", 10));
            Assert.False(TextHelper.IsNumeric("abc", 0));
            Assert.True(TextHelper.IsNumeric("", 10, true));
            // 'A' and '1' map to their full-width forms and the ordinary space to the ideographic
            // space U+3000.
            Assert.Equal("Ａ１\u3000", TextHelper.ToSBC("A1 "));
        }

        [Fact]
        public void FilesAndFoldersAreCopiedAndDeleted()
        {
            string source = Directory.CreateDirectory(Path.Combine(dir, "source", "sub")).Parent.FullName;
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
            string target = Directory.CreateDirectory(Path.Combine(dir, "target")).FullName;

            Assert.True(Extension.CopyDirectory(source, target));
            Assert.Equal("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
            Assert.False(Extension.CopyDirectory(source, target));

            string single = Directory.CreateDirectory(Path.Combine(dir, "single")).FullName;
            Assert.True(Extension.Copy(Path.Combine(source, "a.txt"), single));
            Assert.False(Extension.Copy(Path.Combine(source, "a.txt"), single));

            // DeleteDirectory removes every file but leaves the folder tree in place.
            Extension.DeleteDirectory(target);
            Assert.True(Directory.Exists(Path.Combine(target, "sub")));
            Assert.Empty(Directory.GetFiles(target, "*", SearchOption.AllDirectories));

            Extension.DeleteFolder(source);
            // GetFileSystemEntries throws on a missing folder, so this also shows DeleteFolder
            // empties source without removing it.
            Assert.Empty(Directory.GetFileSystemEntries(source));
        }

        [Fact]
        public void MillisecondsAreShownAsHoursMinutesSeconds()
        {
            // 1201999 ms is 1201.999 s; the fraction is dropped and 1201 s is 20 min 1 s, giving
            // 00:20:01.
            Assert.Equal("00:20:01", Extension.GetTimeFromMilSecond(1201999));
            Assert.Equal(string.Empty, Extension.GetTimeFromMilSecond(0));
        }

        [Fact]
        public void DefaultHotKeysAreHandedToTheSubscriber()
        {
            HotKeySettingsManager manager = new HotKeySettingsManager();
            ObservableCollection<HotKeyModel> keys = manager.LoadDefaultHotKey();
            Assert.Equal(keys.Count, keys.Select(k => k.Name).Distinct().Count());
            HotKeyModel start = keys.Single(k => k.Name == EHotKeySetting.开始.ToString());
            Assert.Equal(EKey.F1, start.SelectKey);
            Assert.False(start.IsSelectCtrl);

            // With no subscriber to RegisterGlobalHotKeyEvent, registration reports false; once
            // subscribed, the handler's result is returned and the same collection instance is
            // passed to it.
            Assert.False(manager.RegisterGlobalHotKey(keys));
            ObservableCollection<HotKeyModel> received = null;
            manager.RegisterGlobalHotKeyEvent += list => { received = list; return true; };
            Assert.True(manager.RegisterGlobalHotKey(keys));
            Assert.Same(keys, received);
        }
    }
}
