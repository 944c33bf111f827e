/*
 * A drop-down of checkboxes that lets the user pick several entries from a string-keyed
 * dictionary. ItemsSource is turned into a node list headed by an "All" node, and that list is the
 * item source of the XAML combo. SelectedItems is copied onto the nodes' check states, and after
 * each checkbox click it is rebuilt from them. Checking or unchecking "All" does the same to every
 * node, and "All" stays checked only while every other node is checked. Each property callback and
 * the click handler first update the nodes, then SelectedItems where needed, and then rebuild Text
 * from the node states.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base.CustomControls
{
    /// <summary>
    /// Interaction logic for ElterixMultiSelectComboBox.xaml
    /// </summary>
    public partial class ElterixMultiSelectComboBox : UserControl
    {
        #region Dependency Property

        /// <summary>
        /// ItemsSource maps each display title to its value; each change rebuilds the node list and
        /// reapplies the current selection.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(Dictionary<string, object>), typeof(ElterixMultiSelectComboBox), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnItemsSourceChanged)));

        /// <summary>
        /// SelectedItems holds the checked titles with their values taken from ItemsSource; after
        /// clicks the control refills this dictionary in place.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(Dictionary<string, object>), typeof(ElterixMultiSelectComboBox), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnSelectedItemsChanged)));

        /// <summary>
        /// Text is the display string built by SetText; it starts empty.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ElterixMultiSelectComboBox), new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// DefaultText is shown whenever SetText leaves Text null or empty, for example when
        /// nothing is checked.
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(ElterixMultiSelectComboBox), new UIPropertyMetadata(string.Empty));

        #endregion Dependency Property

        #region Constructor

        public ElterixMultiSelectComboBox()
        {
            InitializeComponent();
            _nodeList = new ObservableCollection<Node>();
        }

        #endregion Constructor

        #region Private Members

        /// <summary>
        /// Holds the "All" node first, then one node per ItemsSource key in dictionary enumeration
        /// order; every method reads and writes check state here.
        /// </summary>
        private ObservableCollection<Node> _nodeList;

        #endregion Private Members

        #region Public Properties

        public Dictionary<string, object> ItemsSource
        {
            get => (Dictionary<string, object>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public Dictionary<string, object> SelectedItems
        {
            get => (Dictionary<string, object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public string DefaultText
        {
            get => (string)GetValue(DefaultTextProperty);
            set => SetValue(DefaultTextProperty, value);
        }

        #endregion Public Properties

        #region Property Call Back

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ElterixMultiSelectComboBox control = (ElterixMultiSelectComboBox)d;
            // Rebuilding clears every node, so the current SelectedItems is applied again.
            control.DisplayInControl();
            // SelectNodes must follow DisplayInControl because it looks nodes up by title, and
            // SetText runs last so it reads the final check states.
            control.SelectNodes();
            control.SetText();
        }

        private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ElterixMultiSelectComboBox control = (ElterixMultiSelectComboBox)d;
            // When a previous dictionary is replaced, nodes whose keys are missing from the new
            // SelectedItems are unchecked before the matching nodes are checked.
            if (e.OldValue != null && control.SelectedItems != null)
            {
                foreach (Node node in control._nodeList)
                {
                    if (!control.SelectedItems.ContainsKey(node.Title))
                    {
                        node.IsSelected = false;
                    }
                }
            }
            // When the new value is null nothing is unchecked and SelectNodes returns at once, so
            // node states stay as they were; when OldValue is null, SelectNodes only adds checks.
            control.SelectNodes();
            control.SetText();
        }

        #endregion Property Call Back

        #region Events

        /// <summary>
        /// Handles a click on any item checkbox; the "All" item is recognised by its content text,
        /// not by its node.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkbox = (CheckBox)sender;
            if (checkbox.Content as string == "All")
            {
                // Checking "All" sets every node, itself included, to checked; unchecking it
                // clears every node.
                bool isChecked = (bool)checkbox.IsChecked;
                if (isChecked)
                {
                    foreach (Node node in _nodeList)
                    {
                        node.IsSelected = true;
                    }
                }
                else
                {
                    foreach (Node node in _nodeList)
                    {
                        node.IsSelected = false;
                    }
                }
            }
            else
            {
                // For any other checkbox, only the "All" node is adjusted to match the rest.
                SetUnsetAll();
            }
            // SelectedItems is rebuilt from node states before SetText, so both reflect the click.
            SetSelectedItems();
            SetText();
        }

        /// <summary>
        /// Checks the "All" node exactly when every other node is checked, comparing against Count
        /// - 1 because one node is "All". Example: three keys give four nodes; three checked titles
        /// match 3 == 4 - 1 and "All" is checked, while two leave it unchecked. With an empty list
        /// the target is -1 and no "All" node exists, so nothing changes.
        /// </summary>
        private void SetUnsetAll()
        {
            int selectedItem = 0;
            foreach (Node node in _nodeList)
            {
                if (node.IsSelected && node.Title != "All")
                {
                    selectedItem++;
                }
            }
            if (selectedItem == _nodeList.Count - 1)
            {
                Node all = _nodeList.FirstOrDefault(i => i.Title == "All");
                if (all != null)
                {
                    all.IsSelected = true;
                }
            }
            else
            {
                Node all = _nodeList.FirstOrDefault(i => i.Title == "All");
                if (all != null)
                {
                    all.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Checks the node for each SelectedItems key; keys with no matching node are ignored and
        /// no node is unchecked here. The "All" node is synced afterwards.
        /// </summary>
        private void SelectNodes()
        {
            if (SelectedItems == null)
            {
                return;
            }
            foreach (KeyValuePair<string, object> keyValue in SelectedItems)
            {
                Node node = _nodeList.FirstOrDefault(i => i.Title == keyValue.Key);
                if (node != null)
                {
                    node.IsSelected = true;
                }
            }
            SetUnsetAll();
        }

        /// <summary>
        /// Rebuilds SelectedItems from checked nodes other than "All", taking each value from
        /// ItemsSource by title.
        /// </summary>
        private void SetSelectedItems()
        {
            if (SelectedItems == null)
            {
                // Assigning a new dictionary raises OnSelectedItemsChanged once with it still
                // empty; the Clear and Add calls that follow change that same instance in place
                // and raise no property change.
                SelectedItems = new Dictionary<string, object>();
            }
            SelectedItems.Clear();
            foreach (Node node in _nodeList)
            {
                if (node.IsSelected && node.Title != "All" && ItemsSource.Count > 0)
                {
                    SelectedItems.Add(node.Title, ItemsSource[node.Title]);
                }
            }
        }

        /// <summary>
        /// Refills the node list from ItemsSource, adding "All" first only when there is at least
        /// one key; a null ItemsSource leaves the list empty.
        /// </summary>
        private void DisplayInControl()
        {
            _nodeList.Clear();
            if (ItemsSource != null)
            {
                if (ItemsSource.Count > 0)
                {
                    _nodeList.Add(new Node("All"));
                }
                foreach (KeyValuePair<string, object> item in ItemsSource)
                {
                    Node node = new Node(item.Key);
                    _nodeList.Add(node);
                }
            }
            // The same collection instance is handed to the XAML combo on every rebuild.
            MultiSelectCombo.ItemsSource = _nodeList;
        }

        /// <summary>
        /// Builds Text from node states: a checked "All" node discards anything gathered and ends
        /// the loop, otherwise checked titles are joined with commas and the trailing comma is
        /// trimmed. Example: A and C checked out of A, B, C gives "A,C"; with all three checked,
        /// "All" is checked too and the text is "All".
        /// </summary>
        private void SetText()
        {
            if (SelectedItems != null)
            {
                StringBuilder displayText = new StringBuilder();
                foreach (Node node in _nodeList)
                {
                    if (node.IsSelected && node.Title == "All")
                    {
                        displayText = new StringBuilder();
                        displayText.Append("All");
                        break;
                    }
                    else if (node.IsSelected && node.Title != "All")
                    {
                        displayText.Append(node.Title);
                        displayText.Append(',');
                    }
                }
                Text = displayText.ToString().TrimEnd(',');
            }
            // When SelectedItems is null, Text keeps its previous value; only a null or empty Text
            // falls back to DefaultText.
            if (string.IsNullOrEmpty(Text))
            {
                Text = DefaultText;
            }
        }

        private void MultiSelectCombo_DropDownClosed(object sender, System.EventArgs e)
        {
            Dictionary<string, object> _selectedItms = SelectedItems;
            SelectedItems = _selectedItms;
        }

        #endregion Events
    }
}
