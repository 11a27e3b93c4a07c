/*
 * An Image that shows a picture through a FileStream it keeps open, recording the path in a
 * FilePath property that only this class can set. The one-argument AddImageFile shows a .tmp copy
 * of a .png, creating the copy when none exists, and the matching ImageDispose closes the stream
 * and deletes that file. The isAfterClass overloads open the given path directly, close it without
 * deleting anything, and do nothing when the flag is false. Each load releases the previous stream
 * first.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.IO;


namespace elvoVo.FormUserControls {
	public class CustomImage : Image
    {
        /// <summary>
        /// The BitmapImage is given this stream without the OnLoad cache option, so the stream
        /// stays open until ImageDispose closes it.
        /// </summary>
        private FileStream ImageStream;

        /// <summary>
        /// No default value is registered, so FilePath reads null until a load sets it; the dispose
        /// methods reset it to String.Empty.
        /// </summary>
        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register("FilePath", typeof(String), typeof(CustomImage));
        [Browsable(false)]
        public String FilePath
        {
            get { return (string)GetValue(FilePathProperty); }
            private set { SetValue(FilePathProperty, value); }
        }

        public void AddImageFile(String strImagePath)
        {
            // Releasing first also deletes the file named by the current FilePath, before a new
            // stream is opened.
            ImageDispose();

            //没有被copy的白板截图附加.tmp用于显示
            if (!File.Exists(strImagePath + ".tmp"))
            {
                // strImagePath comes without an extension: for "a", "a.png" is copied to "a.tmp"
                // and the copy is shown, leaving the .png unlocked; an existing .tmp is reused as
                // it stands.
                File.Copy((strImagePath + ".png"), (strImagePath + ".tmp"));
            }
            strImagePath = strImagePath + ".tmp";

            try
            {
                BitmapImage imageSource = new BitmapImage();
                ImageStream = new FileStream(strImagePath, FileMode.Open);
                // Set as soon as the stream is open, so ImageDispose deletes the .tmp even when
                // decoding fails.
                FilePath = strImagePath;
                imageSource.BeginInit();
                imageSource.StreamSource = ImageStream;
                imageSource.EndInit();
                this.Source = imageSource;
            }
            catch (Exception ex) 
            {
                // A failure while opening or decoding is swallowed: the control keeps whatever
                // Source it had, and an opened stream stays in ImageStream for the next
                // ImageDispose.
                ex.ToString();
            }

        }


        /// <summary>
        /// Loads the given path as it stands, with no .tmp copy; when isAfterClass is false nothing
        /// happens.
        /// </summary>
        public void AddImageFile(String strImagePath, Boolean isAfterClass)
        {
            if (isAfterClass == false) return;

            // Closes the previous stream without deleting its file.
            ImageDispose(isAfterClass);

            try
            {
                BitmapImage imageSource = new BitmapImage();
                ImageStream = new FileStream(strImagePath, FileMode.Open);
                imageSource.BeginInit();
                imageSource.StreamSource = ImageStream;
                imageSource.EndInit();
                this.Source = imageSource;
                // Unlike the one-argument overload, FilePath is set only after decoding succeeds.
                FilePath = strImagePath;
            }
            catch (Exception ex)
            {
                ex.ToString();
            }

        }


        public void ImageDispose()
        {
            // When no stream is held, nothing happens, so repeated calls do nothing and the file
            // is deleted at most once per load.
            if (ImageStream != null)
            {
                ImageStream.Close();
                ImageStream.Dispose();
                ImageStream = null;

                //删除.tmp
                try
                {
                    // Deletes whatever FilePath names, which is the .tmp copy after a one-argument
                    // load; a failed delete is ignored and FilePath is cleared anyway.
                    System.IO.File.Delete(this.FilePath);
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }
                FilePath = String.Empty;
            }
        }


        /// <summary>
        /// Closes the stream without deleting the file; does nothing when isAfterClass is false.
        /// </summary>
        public void ImageDispose(Boolean isAfterClass)
        {
            if (isAfterClass == false) return;

            if (ImageStream != null)
            {
                ImageStream.Close();
                ImageStream.Dispose();
                ImageStream = null;
                FilePath = String.Empty;
            }
        }

    }//end class
}//End namespace
