/*
 * Fills five wrap panels with draggable images, one image per file in a subject subfolder of Res
 * under the current directory. Pressing the mouse on an image starts a copy drag-and-drop carrying
 * its image source. The constructor queues the loading on the Dispatcher instead of running it
 * inline, so the panels are empty when construction returns. Wheel scrolling inside the scroll
 * viewer is replaced with a fixed two-line step.
 */
using evreRelClassBase;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CustomImage = elvoVo.FormUserControls.CustomImage;
using Path = System.IO.Path;


namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolResPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolResPanel : UserControl
    {
        public HomeToolResPanel()
        {
            InitializeComponent();


            // The five loops repeat one recipe for each file: create a CustomImage, stretch it to
            // fill, zero the margin, set the tooltip, load the file, hook MouseDown and add the
            // image to the subject's panel.
            NoParamDelegate nd = new NoParamDelegate(() =>
            {
                string curDir = DirectoryHelp.GetCurrent();
                // Joins the current directory, a separator and the Res subfolder for this subject.
                // The files found here go into wpMath.
                string[] mathImgRess = DirectoryHelp.GetAllFile(curDir + Path.DirectorySeparatorChar + "Res//数学");
                foreach (string s in mathImgRess)
                {
                    CustomImage ci = new CustomImage();
                    ci.Stretch = System.Windows.Media.Stretch.Fill;
                    // The tooltip and the loaded file both come from the path after
                    // PathHelper.GetPathFileNameWithoutEx has processed it.
                    ci.ToolTip = DirectoryHelp.GetTheLastDir(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.Margin = new Thickness(0,0, 0, 0);
                    ci.AddImageFile(PathHelper.GetPathFileNameWithoutEx(s));
                    // Only the images in wpMath set AllowDrop. The other four panels leave it at
                    // its default.
                    ci.AllowDrop = true;
                    this.wpMath.Children.Add(ci);
                    // Removing before adding keeps at most one copy of the handler attached. On a
                    // new image the removal has nothing to remove.
                    ci.MouseDown -=  new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                }

                // Same recipe for the next subject folder, feeding wpPhysics.
                string[] phyImgRess = DirectoryHelp.GetAllFile(curDir + Path.DirectorySeparatorChar + "Res//物理");
                foreach (string s in phyImgRess)
                {
                    CustomImage ci = new CustomImage();
                    ci.Stretch = System.Windows.Media.Stretch.Fill;
                    ci.ToolTip = DirectoryHelp.GetTheLastDir(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.Margin = new Thickness(0, 0, 0, 0);
                    ci.AddImageFile(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    this.wpPhysics.Children.Add(ci);
                }

                // Same recipe again, feeding wpChemistry.
                string[] cheImgRess = DirectoryHelp.GetAllFile(curDir + Path.DirectorySeparatorChar + "Res//化学");
                foreach (string s in cheImgRess)
                {
                    CustomImage ci = new CustomImage();
                    ci.Stretch = System.Windows.Media.Stretch.Fill;
                    ci.ToolTip = DirectoryHelp.GetTheLastDir(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.Margin = new Thickness(0, 0, 0, 0);
                    ci.AddImageFile(PathHelper.GetPathFileNameWithoutEx(s));
                    this.wpChemistry.Children.Add(ci);
                }

                // Same recipe again, feeding wpGeography.
                string[] geoImgRess = DirectoryHelp.GetAllFile(curDir + Path.DirectorySeparatorChar + "Res//地理");
                foreach (string s in geoImgRess)
                {
                    CustomImage ci = new CustomImage();
                    ci.Stretch = System.Windows.Media.Stretch.Fill;
                    ci.ToolTip = DirectoryHelp.GetTheLastDir(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.Margin = new Thickness(0, 0, 0, 0);
                    ci.AddImageFile(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    this.wpGeography.Children.Add(ci);
                }

                // Last subject folder, feeding wpBiology.
                string[] bioImgRess = DirectoryHelp.GetAllFile(curDir + Path.DirectorySeparatorChar + "Res//生物");
                foreach (string s in bioImgRess)
                {
                    CustomImage ci = new CustomImage();
                    ci.Stretch = System.Windows.Media.Stretch.Fill;
                    ci.ToolTip = DirectoryHelp.GetTheLastDir(PathHelper.GetPathFileNameWithoutEx(s));
                    ci.Margin = new Thickness(0, 0, 0, 0);
                    ci.MouseDown -= new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.MouseDown += new System.Windows.Input.MouseButtonEventHandler(this.CusImg_MouseDown);
                    ci.AddImageFile(PathHelper.GetPathFileNameWithoutEx(s));
                    this.wpBiology.Children.Add(ci);
                }

            });

            // BeginInvoke queues the loading on this control's dispatcher and returns at once.
            // Code that reads the wrap panels right after construction finds them still empty.
            this.Dispatcher.BeginInvoke(nd);

        }

        /// <summary>
        /// The cast requires the sender to be an Image. DoDragDrop runs until the drop ends and
        /// offers the image's Source with the Copy effect only.
        /// </summary>
        private void CusImg_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Image img = (Image)sender;
            DragDrop.DoDragDrop(img, img.Source, DragDropEffects.Copy);
        }

        /// <summary>
        /// Only the sign of Delta matters. Delta 120 and Delta 240 both move up two lines, and
        /// Delta 0 or any negative value moves down two lines.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if (e.Delta > 0)
            {
                scrollViewer.LineUp();
                scrollViewer.LineUp();
            }
            else
            {
                scrollViewer.LineDown();
                scrollViewer.LineDown();
            }

            // Marking the event handled stops the ScrollViewer's own wheel scrolling, so the
            // movement is not applied twice.
            e.Handled = true;
        }

        /// <summary>
        /// Does nothing. The image loading is queued from the constructor instead.
        /// </summary>
        private void ScrollViewer_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
