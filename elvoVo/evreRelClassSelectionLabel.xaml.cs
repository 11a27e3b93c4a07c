using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace elvoVo
{
    /// <summary>
    /// evreRelClassSelectionLabel.xaml的交互逻辑
    /// </summary>
    public partial class evreRelClassSelectionLabel
    {
        ObservableCollection<LabelClass> listLabel1 = new ObservableCollection<LabelClass>();
        ObservableCollection<LabelClass> listLabel2 = new ObservableCollection<LabelClass>();
        public ObservableCollection<LabelClass> listSelectLabel = new ObservableCollection<LabelClass>();
        public ObservableCollection<Dictionary<string, string>> knoList;
        public ObservableCollection<Dictionary<string, string>> levList;
        public string strSelectLabel = string.Empty;
        public evreRelClassSelectionLabel()
        {
            InitializeComponent();
        }


        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ButtonState == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        public void getList()
        {
            for (int i = 0; i < levList.Count; i++)
            {
                LabelClass item = new LabelClass();
                item.name = levList[i]["name"];
                item.id = levList[i]["id"];
                listLabel1.Add(item);
            }
            dgLabel1.ItemsSource = listLabel1;
            for (int i = 0; i < knoList.Count; i++)
            {
                LabelClass item = new LabelClass();
                item.name = knoList[i]["name"];
                item.id = knoList[i]["id"];
                listLabel2.Add(item);
            }
            dgLabel2.ItemsSource = listLabel2;
            for (int i = 0; i < listLabel2.Count; i++)
            {
                if (listLabel2[i].isSelect)
                {
                    listSelectLabel.Add(listLabel2[i]);
                }
            }
            for (int i = 0; i < listLabel1.Count; i++)
            {
                if (listLabel1[i].isSelect)
                {
                    listSelectLabel.Add(listLabel1[i]);
                }
            }
            dgSelectedLabel.ItemsSource = listSelectLabel;
        }
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            listSelectLabel.Clear();
            for (int i = 0; i < listLabel2.Count; i++)
            {
                if (listLabel2[i].isSelect)
                {
                    listSelectLabel.Add(listLabel2[i]);
                }
            }
            for (int i = 0; i < listLabel1.Count; i++)
            {
                if (listLabel1[i].isSelect)
                {
                    listSelectLabel.Add(listLabel1[i]);
                }
            }
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            string strSelectLabelId = string.Empty;
            for (int i = 0; i < listSelectLabel.Count; i++)
            {
                strSelectLabel += listSelectLabel[i].name;
                strSelectLabelId += listSelectLabel[i].id;
                if (i < listSelectLabel.Count - 1)
                {
                    strSelectLabel += ",";
                    strSelectLabelId += ",";
                }
            }
            WindowController.GetInstance().labelString = strSelectLabelId;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
    public class LabelClass
    {
        public object name { get; set; }
        public object id { get; set; }
        public bool isSelect { get; set; } = false;
    }
}
