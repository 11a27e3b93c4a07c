/*
 * Reads and writes the text of child elements in an XML settings file, and builds a user settings
 * file with default values. An instance stores a file path and an optional parent node and
 * forwards to the static methods. Those methods reload the file on every call, and when writing
 * they save it straight after changing the first matching element. The requested name is
 * upper-cased before comparing, so the file's element names must be upper case, as every constant
 * here is.
 */
using System;
using System.Xml;

namespace evreRelClassBase
{
   public class XMLHelper
   {
       /// <summary>
       /// Element names used as keys in the settings files.
       /// </summary>
       public const string HEAD_CONFIG = "CONFIG";
       public const string VERSION = "VERSION";
       public const string PATH = "PATH";
       public const string RT_SW = "RT_SW";
       public const string RT_SH = "RT_SH";
       public const string WORKARE_SW = "WORKARE_SW";
       public const string WORKARE_SH = "WORKARE_SH";
       public const string DPI = "DPI";
       public const string HIGHSHOTPATH = "HIGHSHOTPATH";
       public const string VIDEOEDIT = "VIDEOEDIT";
       public const string SERVER = "SERVERURL";
       public const string USERNAME = "USERNAME";
       public const string PASSWORD = "PASSWORD";

       public const string DEFAULT = "DEFAULT";

       /// <summary>
       /// Text stored for on and off flags.
       /// </summary>
       public const string VALUE_VALID = "1";
       public const string VALUE_INVALID = "0";

       public const string CLASS_INDEX = "CLASS_INDEX";

       public const string USER_CONFIG_ROOTNAME = "USER";
       public const string USER_CONFIG_VIDEOINDEX = "VIDEOINDEX";
       public const string USER_CONFIG_VIDEOPATH = "VIDEOPATH";
       public const string USER_CONFIG_VIDEONAME = "VIDEONAME";
       public const string USER_CONFIG_VIDEOTYPEINDEX = "VIDEOTYPEINDEX";
       public const string USER_CONFIG_VIDEOISMOUSECAPTURE = "VIDEOISMOUSECAPTURE";
       public const string USER_CONFIG_UPLOADURL = "UPLOADURL";
       public const string USER_CONFIG_RECORDTYPE = "RECORDTYPE";
       public const string USER_CONFIG_RECORDMODE = "RECORDMODE";
       public const string USER_CONFIG_AUDIOINDEX = "AUDIOINDEX";
       public const string USER_CONFIG_WATERMARK = "WATERMARK";
       public const string USER_CONFIG_VIDEORECT = "VIDEORECT";
       /// <summary>
       /// Has the same text as USERNAME, so either constant finds the same element.
       /// </summary>
       public const string USER_CONFIG_NAME = "USERNAME";
       public const string USER_CONFIG_PASSWORD = "USERPASSWORD";
       /// <summary>
       /// An empty node makes the methods search the root element's children.
       /// </summary>
       public XMLHelper(string path) : this(path, String.Empty) { }
       private string strPath = String.Empty;
       private string strNode = string.Empty;
       public XMLHelper(string path,string node) 
       {
           strPath = path;
           strNode = node;
       }
       /// <summary>
       /// The instance overloads differ only in whether the stored node or a given one is searched.
       /// </summary>
       public string ReadXMLValue(string strElementName)
       {
           return ReadXMLValue(strPath, strNode, strElementName);
       }

       public string ReadXMLValue(string Node, string strElementName)
       {
           return ReadXMLValue(strPath, Node, strElementName);
       }

       public bool WriteXMLValue(string strElementName, string strElementValue)
       {
           return WriteXMLValue(strPath, strNode, strElementName, strElementValue);
       }

       public bool WriteXMLValue(string Node, string strElementName, string strElementValue)
       {
           return WriteXMLValue(strPath, Node, strElementName, strElementValue);
       }

        /// <summary>
        /// 读节点值
        /// </summary>
        /// <param name="strFilePath">xml完整路径</param>
        /// <param name="Node">节点名 若为空则为根节点</param>
        /// <param name="strElementName">属性名</param>
        /// <returns>属性值</returns>
       public static string ReadXMLValue(string strFilePath, string Node, string strElementName)
       {
           XmlDocument doc = new XmlDocument();
           // Stops the loader from fetching external resources, such as DTDs, that the file refers
           // to.
           doc.XmlResolver = null;
           doc.Load(strFilePath);
           // Node is an XPath expression. A missing node or an unreadable file throws here,
           // outside the try, so those errors reach the caller.
           XmlNodeList nodelist = String.IsNullOrEmpty(Node) ? doc.DocumentElement.ChildNodes : doc.SelectSingleNode(Node).ChildNodes;
           try
           {
               foreach (XmlNode nl in nodelist)
               {
                   // Example: asking for "videopath" matches an element named VIDEOPATH but not
                   // one named VideoPath; the first match wins.
                   if (nl.Name.Equals(strElementName.ToUpper()))
                   {
                       return nl.InnerText;
                   }
               }

               return string.Empty;
           }
           catch
           {
               return string.Empty;
           }
       }

        /// <summary>
        /// 写节点值
        /// </summary>
        /// <param name="strFilePath">xml完整路径</param>
        /// <param name="Node">节点路径 为空则是根节点</param>
        /// <param name="strElementName">节点名</param>
        /// <param name="strElementValue">写入的值</param>
        /// <returns>true成功否则失败</returns>
       public static bool WriteXMLValue(string strFilePath, string Node, string strElementName, string strElementValue)
       {
           try
           {
               XmlDocument doc = new XmlDocument();
               doc.XmlResolver = null;
               doc.Load(strFilePath);
               // Here load and lookup errors sit inside the try and give false.
               XmlNodeList nodelist = String.IsNullOrEmpty(Node) ? doc.DocumentElement.ChildNodes : doc.SelectSingleNode(Node).ChildNodes;

               foreach (XmlNode nl in nodelist)
               {
                   if (nl.Name.Equals(strElementName.ToUpper()))
                   {
                       // Only an existing element is changed. A missing one is never added, and
                       // the method returns false without saving.
                       nl.InnerText = strElementValue;
                       doc.Save(strFilePath);
                       return true;
                   }
               }

               return false;
           }
           catch
           {
               return false;
           }
       }

       public static bool CreateUserConfigFile  (string filePath)
       { 
           // Only rewrites a file that already exists; for a missing path it returns false and
           // creates nothing.
           if(!System.IO.File.Exists(filePath))
               return false;
           try
           {
               XmlDocument doc=new XmlDocument();
               // Builds a fresh document, so whatever the file held is replaced on save.
               XmlDeclaration xmldecl=doc.CreateXmlDeclaration("1.0", "utf-8", null); doc.AppendChild(xmldecl);
               XmlElement root=doc.CreateElement(USER_CONFIG_ROOTNAME);
               doc.AppendChild(root);
               XmlElement videoindex = doc.CreateElement(USER_CONFIG_VIDEOINDEX);
               // The defaults are: video index -1, the user's desktop folder as video path, type
               // index 2, mouse capture on, zeros for record type, mode and audio index, and a
               // region of four comma-separated zeros.
               videoindex.InnerText = "-1";
               root.AppendChild(videoindex);
               XmlElement videopath = doc.CreateElement(USER_CONFIG_VIDEOPATH);
               videopath.InnerText = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
               root.AppendChild(videopath);
               XmlElement videoname = doc.CreateElement(USER_CONFIG_VIDEONAME);
               videoname.InnerText = "";
               root.AppendChild(videoname);              
               XmlElement videotypeindex= doc.CreateElement(USER_CONFIG_VIDEOTYPEINDEX);
               videotypeindex.InnerText = "2";
               root.AppendChild(videotypeindex);
               XmlElement videoismousecap = doc.CreateElement(USER_CONFIG_VIDEOISMOUSECAPTURE);
               videoismousecap.InnerText = "true";
               root.AppendChild(videoismousecap);
               XmlElement videouploadurl = doc.CreateElement(USER_CONFIG_UPLOADURL);
               videouploadurl.InnerText = "http://upload.example:8910/dc";
               root.AppendChild(videouploadurl);
               XmlElement videorecordtype = doc.CreateElement(USER_CONFIG_RECORDTYPE);
               videorecordtype.InnerText = "0";
               root.AppendChild(videorecordtype);
               XmlElement videorecordmode = doc.CreateElement(USER_CONFIG_RECORDMODE);
               videorecordmode.InnerText = "0";
               root.AppendChild(videorecordmode);
               XmlElement videorecordrect = doc.CreateElement(USER_CONFIG_VIDEORECT);
               videorecordrect.InnerText = "0,0,0,0";
               root.AppendChild(videorecordrect);
               XmlElement videorecordaudio = doc.CreateElement(USER_CONFIG_AUDIOINDEX);
               videorecordaudio.InnerText = "0";
               root.AppendChild(videorecordaudio);
               XmlElement videowatermark = doc.CreateElement(USER_CONFIG_WATERMARK);
               // The watermark default is prompt text for the user to replace.
               videowatermark.InnerText = "输入水印文字";
               root.AppendChild(videowatermark);
               
               // The credential elements start empty.
               XmlElement userName = doc.CreateElement(USER_CONFIG_NAME);
               userName.InnerText = "";
               root.AppendChild(userName);
               XmlElement userPassword = doc.CreateElement(USER_CONFIG_PASSWORD);
               userPassword.InnerText = "";
               root.AppendChild(userPassword);
               doc.Save(filePath);
               return true;
           }
           catch(Exception ex)
           {
               // Any failure while building or saving is passed to WriteLog and reported as false.
               zalneDor.zalneDorController.GetInstance().WriteLog("create userConfigfile error..." + ex.ToString());
               return false;
           }

       }
       


    }
}
