/*
 * Lets the user pick labels from two grids, level labels and knowledge labels, and hands back the
 * choice. The caller fills levList and knoList and then calls getList, which turns each dictionary
 * into a LabelClass row and binds the grids. Each check box click rebuilds the selected list from
 * the isSelect flags. Confirming joins the chosen ids into WindowController.labelString and the
 * names into strSelectLabel, then closes the window.
 */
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
        ObservableCollection<LabelClass> listLevelLabel = new ObservableCollection<LabelClass>();
        ObservableCollection<LabelClass> listKnowledgeLabel = new ObservableCollection<LabelClass>();
        /// <summary>
        /// Holds the checked rows in grid order, knowledge labels first and level labels after.
        /// </summary>
        public ObservableCollection<LabelClass> listSelectLabel = new ObservableCollection<LabelClass>();
        public ObservableCollection<Dictionary<string, string>> knoList;
        public ObservableCollection<Dictionary<string, string>> levList;
        /// <summary>
        /// Filled by btnYes_Click with the comma-joined names, for the caller to read after the
        /// window closes.
        /// </summary>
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
        /// <summary>
        /// levList and knoList must be set before this call; each dictionary needs name and id
        /// keys, and a missing key throws KeyNotFoundException.
        /// </summary>
        public void getList()
        {
            for (int i = 0; i < levList.Count; i++)
            {
                LabelClass item = new LabelClass();
                item.name = levList[i]["name"];
                item.id = levList[i]["id"];
                listLevelLabel.Add(item);
            }
            dgLevelLabel.ItemsSource = listLevelLabel;
            for (int i = 0; i < knoList.Count; i++)
            {
                LabelClass item = new LabelClass();
                item.name = knoList[i]["name"];
                item.id = knoList[i]["id"];
                listKnowledgeLabel.Add(item);
            }
            dgKnowledgeLabel.ItemsSource = listKnowledgeLabel;
            for (int i = 0; i < listKnowledgeLabel.Count; i++)
            {
                if (listKnowledgeLabel[i].isSelect)
                {
                    listSelectLabel.Add(listKnowledgeLabel[i]);
                }
            }
            for (int i = 0; i < listLevelLabel.Count; i++)
            {
                if (listLevelLabel[i].isSelect)
                {
                    listSelectLabel.Add(listLevelLabel[i]);
                }
            }
            dgSelectedLabel.ItemsSource = listSelectLabel;
        }
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The selection is rebuilt from scratch on each click, so its order is always
            // knowledge labels then level labels, whatever order the boxes were clicked in.
            listSelectLabel.Clear();
            for (int i = 0; i < listKnowledgeLabel.Count; i++)
            {
                if (listKnowledgeLabel[i].isSelect)
                {
                    listSelectLabel.Add(listKnowledgeLabel[i]);
                }
            }
            for (int i = 0; i < listLevelLabel.Count; i++)
            {
                if (listLevelLabel[i].isSelect)
                {
                    listSelectLabel.Add(listLevelLabel[i]);
                }
            }
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            string strSelectLabelId = string.Empty;
            // Items are joined with commas and no trailing comma: names A and B with ids 3 and 7
            // give A,B and 3,7. An empty selection gives empty strings.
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
            // Only the ids go to the shared controller; the names stay on this window in
            // strSelectLabel.
            WindowController.GetInstance().labelString = strSelectLabelId;
            this.Close();
        }

        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without touching labelString or strSelectLabel.
            this.Close();
        }
    }
    /// <summary>
    /// One row in either grid; name and id hold the dictionary strings, and isSelect starts false
    /// for every row.
    /// </summary>
    public class LabelClass
    {
        public object name { get; set; }
        public object id { get; set; }
        public bool isSelect { get; set; } = false;
    }
}
