/*
 * Lets the user pick a pen colour, either from preset ColorPanel swatches or from a Windows Forms
 * colour dialog, and a stroke width from three SelectButtons. Each change is reported through
 * PenAttributeChange with a PenAttributeType tag. Both colour paths write the shared CurrentColor,
 * which starts at white, before they report.
 */
using evreRelClassBase.BaseControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace elvoVo.HomeToolControls
{
    /// <summary>
    /// HomeToolPenPanel.xaml 的交互逻辑
    /// </summary>
    public partial class HomeToolPenPanel : UserControl
    {
        /// <summary>
        /// Callback signature: the object argument is a Color for PenAttributeType.Color and a
        /// boxed double for PenAttributeType.Stroke.
        /// </summary>
        public delegate void PenPanelClickPanel(PenAttributeType sender, object ChangeObj);

        /// <summary>
        /// Null until the host assigns it. Every handler checks it first, so with no listener a
        /// change only updates local state.
        /// </summary>
        public PenPanelClickPanel PenAttributeChange = null;

        public Color CurrentColor { get; set; } = Colors.White;
        /// <summary>
        /// A single dialog instance is kept for the panel's lifetime, so its Color property carries
        /// over from one opening to the next.
        /// </summary>
        private System.Windows.Forms.ColorDialog SysColorDia = new System.Windows.Forms.ColorDialog();
        public HomeToolPenPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender's Color becomes CurrentColor, and that value is reported as a Color object.
        /// </summary>
        private void ColorPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            evreRelClassBase.ColorPanel cp = sender as evreRelClassBase.ColorPanel;
            CurrentColor = cp.Color;
            if (PenAttributeChange != null)
            {
                PenAttributeChange(PenAttributeType.Color, CurrentColor);
            }
        }


        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            // All three buttons are cleared before the clicked one is marked, so exactly one
            // stroke button stays selected.
            btnSmallStroke.IsSelected = false;
            btnMiddleStroke.IsSelected = false;
            btnBigStroke.IsSelected = false;

            evreRelClassBase.SelectButton sb = sender as evreRelClassBase.SelectButton;
            double size = 0;
            // The case is picked by control Name. A sender with any other name leaves size at 0,
            // and 0 is still reported.
            switch (sb.Name)
            {
                case "btnSmallStroke":
                    size = 1;
                    break;
                case "btnMiddleStroke":
                    size = 2.5;
                    break;
                case "btnBigStroke":
                    size = 3.5;
                    break;
            }
            sb.IsSelected = true;
            if (PenAttributeChange != null)
            {
                // The width is passed as a boxed double, for example 2.5 for btnMiddleStroke.
                PenAttributeChange(PenAttributeType.Stroke, size);
            }
        }

        private void Label_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The dialog is modal. Cancelling it leaves CurrentColor unchanged and notifies
            // nobody.
            var dr = SysColorDia.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog returns a System.Drawing colour, which is converted to a WPF Media
                // colour before it is stored and reported.
                CurrentColor = ColorConverterHelp.ConvertToMediaColor(SysColorDia.Color);
                if (PenAttributeChange != null)
                {
                    PenAttributeChange(PenAttributeType.Color, CurrentColor);
                }
            }
        }
    }
}
