/*
 * Wraps one node of a configuration tree for WPF binding and builds the whole subtree in the
 * constructor, giving each child node its own view model that shares the same configurator client
 * view model. Sales-info icons and header key/value pairs are built once, when the node is
 * constructed. Most properties read straight from the wrapped ConsolidatedTreeItem, and the
 * setters write into it and raise change notifications. Selecting a node reports its item to the
 * shared client view model, which also answers the root check and the validation text.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Imaging;

namespace PelreVo.ViewModels
{
	public class ConsolidatedTreeItemViewModel : ViewModelBase
	{
		/// <summary>
		/// Shared by every node of the tree; it supplies ConfigEnvelop for IsRootItem and
		/// ValidationInfo and receives selection changes.
		/// </summary>
		ConfiguratorClientViewModel _configuratorClientViewModel;
		
		ObservableCollection<ConsolidatedTreeItemViewModel> _children;
		ObservableCollection<SalesInfoVm> _salesInfoCollection;
		ObservableCollection<TokenItem>_HeaderInfo;
		


		/// <summary>
		/// New nodes start unselected and expanded.
		/// </summary>
		bool _isSelected = false;
		bool _isExpanded = true;

		public ConsolidatedTreeItemViewModel(ConsolidatedTreeItem consolidatedTreeItem, ConfiguratorClientViewModel configuratorClientViewModel)
		{
			_configuratorClientViewModel = configuratorClientViewModel;
			// The item must be assigned before the two builders below run, because BuidSalesInfo
			// reads ConsolidatedTreeItem.SalesInfoList directly.
			ConsolidatedTreeItem = consolidatedTreeItem;
			
			BuidSalesInfo();
			BuildHeaderInfo();

			// Children are created eagerly and recursively, so constructing the root builds view
			// models for every descendant.
			_children = new ObservableCollection<ConsolidatedTreeItemViewModel>();
			if (ConsolidatedTreeItem.Children != null)
			{
				foreach (ConsolidatedTreeItem item in ConsolidatedTreeItem.Children)
				{

					ConsolidatedTreeItemViewModel childItem = new ConsolidatedTreeItemViewModel(item, configuratorClientViewModel);
					ChildrenCollection.Add(childItem);
				}
			}
		}

		/// <summary>
		/// HeaderInfo is left null, not an empty collection, when the item has no header or an
		/// empty key list; that null is what makes HeaderInfoVisible false.
		/// </summary>
		private void BuildHeaderInfo()
		{
			ObservableCollection<TokenItem>obHeaderInfo= null;
			if (this.ConsolidatedTreeItem?.HeaderInfo != null)
			{
				if (ConsolidatedTreeItem.HeaderInfo.KeyValueList != null && ConsolidatedTreeItem.HeaderInfo.KeyValueList.Any())
				{
					
					// Each key/value pair becomes one TokenItem, in the order of KeyValueList.
					obHeaderInfo = new ObservableCollection<TokenItem>(ConsolidatedTreeItem.HeaderInfo.KeyValueList.Select(cur => new TokenItem() { ItemName = cur.Key, ItemValue = cur.Value }));
				}
			}
			HeaderInfo = obHeaderInfo;
		}
	
		public ConsolidatedTreeItem ConsolidatedTreeItem{get;set;}
		
		public ObservableCollection<ConsolidatedTreeItemViewModel> ChildrenCollection
		{
			get
			{
				return _children;
			}

			set
			{
				// Notifies only when a different collection instance is assigned.
				if (ChildrenCollection != value)
				{
					_children = value;
					RaisePropertyChanged(() => ChildrenCollection);
				}
			}
		}
		
		public ObservableCollection<SalesInfoVm>SalesInfoList
		{
			get 
			{ 
				return this._salesInfoCollection; 
			}
			set 
			{ 
				// Unlike the other setters, this one raises a notification even when the same
				// collection is assigned again.
				this._salesInfoCollection = value;
				RaisePropertyChanged(() => SalesInfoList);
			}
		}

		public ObservableCollection<TokenItem> HeaderInfo
		{
			get { return _HeaderInfo; }
			set

			{ 
				if(_HeaderInfo != value)
				{
					_HeaderInfo = value;
					RaisePropertyChanged(() => this.HeaderInfo);
					// HeaderInfoVisible is computed from HeaderInfo and has no setter of its own,
					// so its change is raised here.
					RaisePropertyChanged(() => this.HeaderInfoVisible);
				}

			}
		}

		public bool HeaderInfoVisible
		{
			get
			{
				return HeaderInfo != null;
			}
		}

		/// <summary>
		/// Writes the field directly without raising SalesInfoList, since it runs from the
		/// constructor; a later call replaces the collection silently.
		/// </summary>
		public void BuidSalesInfo()
		{
			_salesInfoCollection = new ObservableCollection<SalesInfoVm>();
			if(ConsolidatedTreeItem.SalesInfoList != null)
			{
				foreach(SalesInfo si in ConsolidatedTreeItem.SalesInfoList)
				{
					string toolTipMsg = si.TooltipMessage();
					// The icon is a packaged resource named after the sales info, e.g. a SalesInfo
					// named "Discount" loads Resources/Discount.png.
					BitmapImage img = new BitmapImage(new System.Uri($"pack://application:,,,/PelreVo;component/Resources/{si.Name}.png"));
					this._salesInfoCollection.Add(new SalesInfoVm(toolTipMsg, img));
				}
			}
		}

		public string UnitOfMeasure
		{
			get { return this.ConsolidatedTreeItem?.UnitOfMeasure; }
		}
		/// <summary>
		/// False for both a null and an empty unit of measure.
		/// </summary>
		public bool HasUnitOfMeasure
		{
			get
			{
				return !string.IsNullOrEmpty(UnitOfMeasure);
			}
		}
        
        public bool IsUsage
        {
            get
            {
                return this.ConsolidatedTreeItem != null && this.ConsolidatedTreeItem.IsUsage;
            }
        }

		public bool IsRootItem
		{
			get
			{
				// Root status depends on the client's current ConfigEnvelop, not only on the item
				// itself.
				return this.ConsolidatedTreeItem.IsRoot(_configuratorClientViewModel.ConfigEnvelop);
			}
		}

		public bool IsRemoveEnabled
		{
			get
			{
				return ConsolidatedTreeItem.IsRemoveEnabled;
			}
		}

		public ItemIdentifier ConsolidatedTreeItemID => ConsolidatedTreeItem.OriginalItem;

		public string ConsolidatedTreeItemName { get
			{
				return ConsolidatedTreeItem.Name;
			}
			set
			{
				if (ConsolidatedTreeItem.Name != value)
				{
					ConsolidatedTreeItem.Name = value;
					RaisePropertyChanged(() => ConsolidatedTreeItemName);
				}
			}
		}

		public string ConsolidatedTreeItemDescription
		{
			get
			{
				return ConsolidatedTreeItem.GetUIName();
			}
			set
			{
				if (ConsolidatedTreeItem.Description != value)
				{
					ConsolidatedTreeItem.Description = value;
					RaisePropertyChanged(() => ConsolidatedTreeItemDescription);
				}
			}
		}
        
        /// <summary>
        /// Quantities of 1 or less are shown as blank text, e.g. 0 or 1 gives "" and 3 gives "3".
        /// </summary>
        public string ConsolidatedTreeItemGuiQty
        {
            get
            {
                var guiQty = ConsolidatedTreeItem.GetGUIQuantity();

                if (guiQty <= 1)
                    return string.Empty;
                else
                    return guiQty.ToString();
            }
        }

        public int ConsolidatedTreeItemSystemQty
		{
			get
			{
				return ConsolidatedTreeItem.SystemQty;
			}
			set
			{
				if (ConsolidatedTreeItem.SystemQty != value)
				{
					ConsolidatedTreeItem.SystemQty = value;
					RaisePropertyChanged(() => ConsolidatedTreeItemSystemQty);
				}
			}
		}

		public int ConsolidatedTreeItemUserQty
		{
			get
			{
				return ConsolidatedTreeItem.UserQty;
			}
			set
			{
				if (ConsolidatedTreeItem.UserQty != value)
				{
					ConsolidatedTreeItem.UserQty = value;
					RaisePropertyChanged(() => ConsolidatedTreeItemUserQty);
				}
			}
		}

		public bool HasSystemSelection => ConsolidatedTreeItem.HasSystemSelection();

		public bool AttentionRequired => ConsolidatedTreeItem.AttentionRequired;


        public bool isUnresolvedItem { get { return ConsolidatedTreeItem.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem; } }
        public bool isService { get { return ConsolidatedTreeItem.TreeItemType == ConsolidatedTreeItemType.ServiceItem; } }
        public bool isServiceOptionGroup
        {
            get
            {
                return this.ConsolidatedTreeItem.IsServiceOptionGroup();
            }
        }

        public bool IsUnresolved { get { return ConsolidatedTreeItem.TreeItemType == ConsolidatedTreeItemType.UnresolvedItem; } }

		/// <summary>
		/// Comes from the whole envelope, so every node returns the same text.
		/// </summary>
		public string ValidationInfo => _configuratorClientViewModel.ConfigEnvelop.GetValidationInfo();

		public bool IsValid
		{
			get
			{
				return ConsolidatedTreeItem.IsValid;
			}
			set
			{
				if (ConsolidatedTreeItem.IsValid!= value )
				{
					ConsolidatedTreeItem.IsValid = value;
					RaisePropertyChanged(() => IsValid);
				}
			}
		}

		public System.Windows.Media.Brush ItemColor
		{
			get
			{
                // Service items and service option groups are drawn in blue; everything else is
                // black.
                if (isService || isServiceOptionGroup)
                    return System.Windows.Media.Brushes.Blue;
                else
				    return System.Windows.Media.Brushes.Black;
			}
		}

		public bool IsSelected
		{
			get
			{
				return _isSelected;
			}
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					RaisePropertyChanged(() => IsSelected);
					// Only a change to true reports to the client; deselecting a node sends
					// nothing.
					if (value == true)
					{
						OnSelected();
					}
				}
			}
		}

		public bool IsExpanded
		{
			get
			{
				return _isExpanded;
			}

			set
			{
				if (_isExpanded != value)
				{
					_isExpanded = value;
					RaisePropertyChanged(() => IsExpanded);
				}
			}
		}

       
        /// <summary>
        /// Returns the font style name as a string for XAML binding; italic marks items that have a
        /// system selection.
        /// </summary>
        public string ItemFontStyle
        {
			get
			{
				if (HasSystemSelection == true)
				{
					return "Italic";
				}
				else
				{
					return "Normal";
				}
			}
         

        }

        public string ItemFontWeight
        {
            get
            {
                // Non-physical items are shown in bold.
                if (ConsolidatedTreeItem.IsPhysical == false)
                    return "Bold";
                else
                    return "Normal";
            }


        }

        void OnSelected()
		{
			_configuratorClientViewModel.ActiveConsolidatedTreeItemChanged(ConsolidatedTreeItem);
		}

		/// <summary>
		/// Matching is case-insensitive under the invariant culture, e.g. "abc" matches "XABCY"; an
		/// empty search text matches nothing.
		/// </summary>
		public bool NameContainsText(string text)
		{
			if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(ConsolidatedTreeItemName))
				return false;
			
			return ConsolidatedTreeItemName.IndexOf(text, System.StringComparison.InvariantCultureIgnoreCase) > -1;
		}
	}
}
