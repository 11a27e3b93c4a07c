// Stand-in for Office automation (Microsoft.Office.Core and the PowerPoint, Word and Excel
// interop assemblies) that InterOp calls; Office itself is a host program that can't be had here.
// Plain stand-in with only the called members: a presentation is opened from its file (a .pptx
// gives its slide count, anything else one slide) and the show moves between its slides; Word and
// Excel documents are opened and closed. Nothing is shown on screen.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0,
        msoCTrue = 1
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpWindowState
    {
        ppWindowNormal = 1,
        ppWindowMinimized = 2,
        ppWindowMaximized = 3
    }

    public class Application
    {
        public Application()
        {
            Presentations = new Presentations(this);
        }

        public Presentations Presentations { get; private set; }
        public Presentation ActivePresentation { get; internal set; }
        public MsoTriState Visible { get; set; }
        public PpWindowState WindowState { get; set; }
        /// <summary>
        /// A fixed string here, whereas PowerPoint reports its installed version.
        /// </summary>
        public string Version { get { return "0.0"; } }

        public void Quit()
        {
            ActivePresentation = null;
        }
    }

    public class Presentations
    {
        private readonly Application application;

        internal Presentations(Application application)
        {
            this.application = application;
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            if (!File.Exists(FileName))
                throw new FileNotFoundException("Presentation (unknown member) : Object does not exist.", FileName);
            int count = 1;
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(FileName))
                    count = Math.Max(1, zip.Entries.Count(e => e.FullName.StartsWith("ppt/slides/slide") && e.FullName.EndsWith(".xml")));
            }
            catch (InvalidDataException) { }
            application.ActivePresentation = new Presentation(count);
            return application.ActivePresentation;
        }
    }

    public class Presentation
    {
        internal Presentation(int count)
        {
            Slides = new Slides(count);
            SlideShowSettings = new SlideShowSettings(this);
        }

        public Slides Slides { get; private set; }
        public SlideShowSettings SlideShowSettings { get; private set; }
        public SlideShowWindow SlideShowWindow { get; internal set; }

        public void Close()
        {
            SlideShowWindow = null;
        }
    }

    public class Slides
    {
        internal Slides(int count)
        {
            Count = count;
        }

        public int Count { get; private set; }
    }

    public class SlideShowSettings
    {
        private readonly Presentation presentation;

        internal SlideShowSettings(Presentation presentation)
        {
            this.presentation = presentation;
        }

        public MsoTriState LoopUntilStopped { get; set; }

        public SlideShowWindow Run()
        {
            presentation.SlideShowWindow = new SlideShowWindow(new SlideShowView(presentation.Slides.Count));
            return presentation.SlideShowWindow;
        }
    }

    public class SlideShowWindow
    {
        internal SlideShowWindow(SlideShowView view)
        {
            View = view;
        }

        /// <summary>
        /// Always 0 here, whereas PowerPoint gives the slide show window's handle.
        /// </summary>
        public int HWND { get { return 0; } }
        public SlideShowView View { get; private set; }
    }

    public class SlideShowView
    {
        private readonly int count;

        internal SlideShowView(int count)
        {
            this.count = count;
            Slide = new Slide(1);
        }

        public Slide Slide { get; private set; }
        public int CurrentShowPosition { get { return Slide.SlideIndex; } }

        public int GetClickIndex()
        {
            // Always 0 in this stub, whereas PowerPoint reports the current animation click.
            return 0;
        }

        public void Next()
        {
            GotoSlide(Slide.SlideIndex + 1);
        }

        public void Previous()
        {
            GotoSlide(Slide.SlideIndex - 1);
        }

        public void GotoSlide(int Index, MsoTriState ResetSlide = MsoTriState.msoTrue)
        {
            Slide = new Slide(Math.Max(1, Math.Min(count, Index)));
        }

        /// <summary>
        /// Empty here, whereas PowerPoint moves to the given animation click.
        /// </summary>
        public void GotoClick(int Index)
        {
        }

        /// <summary>
        /// Draws nothing here, unlike PowerPoint, which draws a line on the running show.
        /// </summary>
        public void DrawLine(float BeginX, float BeginY, float EndX, float EndY)
        {
        }
    }

    public class Slide
    {
        internal Slide(int index)
        {
            SlideIndex = index;
            NotesPage = new NotesPage();
        }

        public int SlideIndex { get; private set; }
        public NotesPage NotesPage { get; private set; }

        /// <summary>
        /// Writes a blank picture of the slide's size.
        /// </summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            // FilterName is ignored here, whereas PowerPoint picks the image format from it.
            using (Bitmap bitmap = new Bitmap(ScaleWidth, ScaleHeight))
                bitmap.Save(FileName);
        }
    }

    public class NotesPage
    {
        /// <summary>
        /// Notes pages never have shapes in this stub, so Count is 0 and any index throws.
        /// </summary>
        public Shapes Shapes { get; } = new Shapes();
    }

    public class Shapes
    {
        private readonly List<Shape> shapes = new List<Shape>();

        public int Count { get { return shapes.Count; } }

        /// <summary>
        /// One-based, as in Office.
        /// </summary>
        public Shape this[int index] { get { return shapes[index - 1]; } }
    }

    public class Shape
    {
        public string Name { get; set; }
        public TextFrame TextFrame { get; } = new TextFrame();
    }

    public class TextFrame
    {
        public TextRange TextRange { get; } = new TextRange();
    }

    public class TextRange
    {
        public string Text { get; set; } = string.Empty;
    }
}

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Documents Documents { get; } = new Documents();
        public bool Visible { get; set; }

        /// <summary>
        /// Does nothing here, whereas Word's Quit closes the application.
        /// </summary>
        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Documents
    {
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            if (!File.Exists(FileName as string))
                throw new FileNotFoundException("Document not found", FileName as string);
            return new Document();
        }
    }

    public class Document
    {
    }
}

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Office's Application interface; a class may not have a member of its own name, so
    /// "new Application()" makes an ApplicationClass, as with a COM class.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("5E0E1B53-7A0E-4C77-9D3B-6A3C2F2C9E01")]
    [System.Runtime.InteropServices.CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        _Application Application { get; }
        Workbooks Workbooks { get; }
        bool Visible { get; set; }
        void Quit();
    }

    public interface _Application : Application
    {
    }

    public class ApplicationClass : _Application
    {
        _Application Application.Application { get { return this; } }
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }

        /// <summary>
        /// Does nothing here, whereas Excel's Quit ends the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook _Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru)
        {
            if (!File.Exists(Filename))
                throw new FileNotFoundException("Workbook not found", Filename);
            return new Workbook();
        }
    }

    public class Workbook
    {
        /// <summary>
        /// Does nothing here and ignores every argument, whereas Excel closes the workbook.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }
}
