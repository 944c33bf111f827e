/*
 * Binds a site list to the combo box and pushes a check state down a tree of drawings. Setting
 * SiteList stores the collection and makes it the ComboSites item source. When the include
 * checkbox handler runs, each top-level drawing in treeView1 whose own check state already equals
 * the checkbox value passes that value to all of its descendants through the recursive
 * SelecteSubDrawings.
 */
using System;
using System.Collections.ObjectModel;
using Solbetia.ReportScopeDialog;
using ZenraFen;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.ReportScopeDialog.Controls
{
    /// <summary>
    /// Interaction logic for ScopeControl.xaml
    /// </summary>
    public partial class ScopeControl : UserControl
    {
        private ObservableCollection<SiteEntity> m_siteList;
        #region Properties
        public ObservableCollection<SiteEntity> SiteList
        {
            get
            {
                return m_siteList;
            }
            set
            {
                m_siteList = value;
                // Assigning a new collection replaces the combo's items, while later adds and
                // removes on the same ObservableCollection reach the combo through its change
                // notifications.
                ComboSites.ItemsSource = value;
            }
        }
        #endregion

        public ScopeControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Walks the tree depth first: it sets each node, then recurses into that node's children,
        /// and a null list or null Children ends that branch.
        /// </summary>
        private void SelecteSubDrawings(ObservableCollection<DrawingEntity> list, bool bChecked)
        {
            if (list == null)
                return;
            foreach (var dwg in list)
            {
                dwg.IsChecked = bChecked;                
                if (dwg.Children != null)
                    SelecteSubDrawings(dwg.Children, bChecked);                                    
            }
        }
        private void DrawingCheckbox_Checked(object sender, RoutedEventArgs e)
        {
            bool bIsChecked = this.CheckBoxInclude.IsChecked.Value;            
            if (this.treeView1.Items == null)
                return;
            foreach (var item in this.treeView1.Items)
            {
                var dwg = (DrawingEntity)item;
                // Top-level items whose state differs from the checkbox are skipped, and so are
                // their subtrees.
                if (dwg.IsChecked.Equals(bIsChecked) && dwg.Children != null)
                    SelecteSubDrawings(dwg.Children, bIsChecked);
            }
        }
    }
}
