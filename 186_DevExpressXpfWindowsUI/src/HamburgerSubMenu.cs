/*
 * Implements a WPF templated control for a sub menu inside a hamburger menu. Its child items come
 * either from XAML or from ItemsSource. Items flagged ShowInPreview are mirrored, in the same
 * order, into a read-only preview collection. A flyout pane lists all items, and a "more" button
 * appears when some items are left out of the preview. Selection is kept locally in standalone
 * mode, or whenever no HamburgerMenu owner is set; otherwise it is forwarded to and synced from
 * the owner. A Locker suppresses the echo calls that arise while the property callback, the item
 * containers and the owner update one another. Template parts are read after base.OnApplyTemplate,
 * and the flyout geometry is recomputed on every size change and before each opening.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System.Linq.Expressions;
using System.Windows.Markup;
using DevExpress.Xpf.WindowsUI.Internal;
using DevExpress.Xpf.WindowsUI.Automation;
using DevExpress.Mvvm.UI.Interactivity.Internal;
using DevExpress.Xpf.Editors.Flyout.Native;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.WindowsUI {
	/// <summary>
	/// These part names are looked up with GetTemplateChild in AfterApplyTemplate; the button and
	/// more-button parts then receive this sub menu as their owner.
	/// </summary>
	[TemplatePart(Name = PART_Button, Type = typeof(HamburgerSubMenuButton))]
	[TemplatePart(Name = PART_SubMenuFlyout, Type = typeof(HamburgerSubMenuFlyoutControl))]
	[TemplatePart(Name = PART_PreviewPanel, Type = typeof(HamburgerSubMenuPanel))]
	[TemplatePart(Name = PART_MoreButton, Type = typeof(HamburgerSubMenuMoreButton))]
	[TemplatePart(Name = PART_FlyoutPane, Type = typeof(HamburgerSubMenuPane))]
	[ContentProperty("Items")]
	public class HamburgerSubMenu : ContentControl, IHamburgerMenuItem, IHamburgerMenuItemBase, ISupportStandaloneSelection, ISupportSelection, ISupportOwner<HamburgerMenu>, IGlyphElement, IVisualItem, IHamburgerMenuFlyoutItem {
		private const string PART_Button = "PART_Button";
		private const string PART_SubMenuFlyout = "PART_SubMenuFlyout";
		private const string PART_PreviewPanel = "PART_PreviewPanel";
		private const string PART_MoreButton = "PART_MoreButton";
		private const string PART_FlyoutPane = "PART_FlyoutPane";
		public static readonly DependencyProperty PlacementProperty;
		public static readonly DependencyProperty ItemsSourceProperty;
		public static readonly DependencyProperty ItemTemplateProperty;
		public static readonly DependencyProperty ItemTemplateSelectorProperty;
		public static readonly DependencyProperty FlyoutHeaderProperty;
		public static readonly DependencyProperty FlyoutHeaderTemplateProperty;
		public static readonly DependencyProperty FlyoutHeaderHeightProperty;
		public static readonly DependencyProperty FlyoutHeaderFontSizeProperty;
		public static readonly DependencyProperty FlyoutHeaderPaddingProperty;
		public static readonly DependencyProperty FlyoutPaneWidthProperty;
		/// <summary>
		/// Read-only computed values are writable only through the private keys inside this class;
		/// ActualFlyoutHeaderHeight is written by UpdateActualHeaderHeight and
		/// ActualFlyoutPaneWidth by UpdateFlyoutSettings.
		/// </summary>
		public static readonly DependencyProperty ActualFlyoutHeaderHeightProperty; static readonly DependencyPropertyKey ActualFlyoutHeaderHeightPropertyKey;
		public static readonly DependencyProperty ActualFlyoutPaneWidthProperty; static readonly DependencyPropertyKey ActualFlyoutPaneWidthPropertyKey;
		public static readonly DependencyProperty MoreButtonVisibilityModeProperty;
		public static readonly DependencyProperty IsStandaloneSelectionItemModeProperty;
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty CompactModeVisibilityProperty;
		public static readonly DependencyProperty GlyphProperty;
		public static readonly DependencyProperty GlyphWidthProperty;
		public static readonly DependencyProperty GlyphHeightProperty;
		public static readonly DependencyProperty GlyphStretchProperty;
		/// <summary>
		/// These three read-only flags are derived state: more-button visibility and selection come
		/// from Items and PreviewItems, and the back-button flag from the owner's view state.
		/// </summary>
		public static readonly DependencyProperty IsMoreButtonVisibleProperty; static readonly DependencyPropertyKey IsMoreButtonVisiblePropertyKey;
		public static readonly DependencyProperty IsMoreButtonSelectedProperty; static readonly DependencyPropertyKey IsMoreButtonSelectedPropertyKey;
		public static readonly DependencyProperty IsFlyoutBackButtonVisibleProperty; static readonly DependencyPropertyKey IsFlyoutBackButtonVisiblePropertyKey;
		public static readonly DependencyProperty UseDefaultSubMenuImageColorizerProperty;
		/// <summary>
		/// Public read-only view over previewItemsCore, so outside code cannot edit it; only
		/// InsertPreviewItem and RemovePreviewItem change the underlying list.
		/// </summary>
		readonly ReadOnlyObservableCollection<HamburgerSubMenuPreviewNavigationButton> previewItems;
		readonly ObservableCollection<HamburgerSubMenuPreviewNavigationButton> previewItemsCore;
		/// <summary>
		/// Holds the sub menu items, or the containers generated for ItemsSource data, and maps
		/// between data items and containers for all selection logic.
		/// </summary>
		readonly TemplatedCollectionWithOwner<IHamburgerSubMenuItem, HamburgerSubMenu> items;
		/// <summary>
		/// Direct routing means the event is raised only on this element, at the end of
		/// OnSelectedItemChanged after the containers have been updated.
		/// </summary>
		public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent("SelectedItemChanged", RoutingStrategy.Direct, typeof(EventHandler<HamburgerMenuSelectedItemChangedEventArgs>), typeof(HamburgerSubMenu));
		static HamburgerSubMenu() {
			// NaN defaults for FlyoutHeaderHeight and FlyoutPaneWidth mean "derive automatically"
			// (see UpdateActualHeaderHeight and UpdateFlyoutSettings). SelectedItem binds two-way
			// by default, so an outside binding also receives selection changes made inside the
			// sub menu.
			DependencyPropertyRegistrator<HamburgerSubMenu>.New()
				.OverrideDefaultStyleKey()
				.Register(x => x.Placement, out PlacementProperty, HamburgerMenuItemPlacement.Top, d => d.OnPlacementChanged())
				.Register(x => x.ItemsSource, out ItemsSourceProperty, (object)null, (d, e) => d.OnItemsSourceChanged(e.OldValue))
				.Register(x => x.ItemTemplate, out ItemTemplateProperty, (DataTemplate)null, d => d.OnItemTemplateChanged())
				.Register(x => x.ItemTemplateSelector, out ItemTemplateSelectorProperty, (DataTemplateSelector)null, d => d.OnItemTemplateSelectorChanged())
				.Register(x => x.MoreButtonVisibilityMode, out MoreButtonVisibilityModeProperty, HamburgerSubMenuMoreButtonVisibility.Auto, d => d.OnMoreButtonVisibilityModeChanged())
				.Register(x => x.FlyoutHeader, out FlyoutHeaderProperty, (string)null)
				.Register(x => x.FlyoutHeaderTemplate, out FlyoutHeaderTemplateProperty, (DataTemplate)null)
				.Register(x => x.FlyoutHeaderHeight, out FlyoutHeaderHeightProperty, double.NaN, d => d.OnSubMenuHeaderHeightChanged())
				.Register(x => x.FlyoutHeaderFontSize, out FlyoutHeaderFontSizeProperty, 16d)
				.Register(x => x.FlyoutHeaderPadding, out FlyoutHeaderPaddingProperty, default(Thickness))
				.RegisterReadOnly(x => x.ActualFlyoutHeaderHeight, out ActualFlyoutHeaderHeightPropertyKey, out ActualFlyoutHeaderHeightProperty, double.NaN)
				.Register(x => x.FlyoutPaneWidth, out FlyoutPaneWidthProperty, double.NaN)
				.RegisterReadOnly(x => x.ActualFlyoutPaneWidth, out ActualFlyoutPaneWidthPropertyKey, out ActualFlyoutPaneWidthProperty, double.NaN)
				.Register(x => x.IsStandaloneSelectionItemMode, out IsStandaloneSelectionItemModeProperty, false, d => d.OnIsStandaloneSelectionItemModeChanged())
				.Register(x => x.SelectedItem, out SelectedItemProperty, (object)null, (d, e) => d.OnSelectedItemChanged(e.OldValue), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register(x => x.CompactModeVisibility, out CompactModeVisibilityProperty, HamburgerItemCompactModeVisibility.Auto, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
				.Register(x => x.Glyph, out GlyphProperty, (ImageSource)null, FrameworkPropertyMetadataOptions.AffectsParentMeasure)
				.Register(x => x.GlyphWidth, out GlyphWidthProperty, 24d)
				.Register(x => x.GlyphHeight, out GlyphHeightProperty, 24d)
				.Register(x => x.GlyphStretch, out GlyphStretchProperty, Stretch.Uniform)
				.RegisterReadOnly(x => x.IsMoreButtonVisible, out IsMoreButtonVisiblePropertyKey, out IsMoreButtonVisibleProperty, false)
				.RegisterReadOnly(x => x.IsMoreButtonSelected, out IsMoreButtonSelectedPropertyKey, out IsMoreButtonSelectedProperty, false)
				.RegisterReadOnly(x => x.IsFlyoutBackButtonVisible, out IsFlyoutBackButtonVisiblePropertyKey, out IsFlyoutBackButtonVisibleProperty, false)
				.Register(x => x.UseDefaultSubMenuImageColorizer, out UseDefaultSubMenuImageColorizerProperty, false);
		}
		public HamburgerMenuItemPlacement Placement {
			get { return (HamburgerMenuItemPlacement)GetValue(PlacementProperty); }
			set { SetValue(PlacementProperty, value); }
		}
		public object ItemsSource {
			get { return GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}
		public DataTemplate ItemTemplate {
			get { return (DataTemplate)GetValue(ItemTemplateProperty); }
			set { SetValue(ItemTemplateProperty, value); }
		}
		public DataTemplateSelector ItemTemplateSelector {
			get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
			set { SetValue(ItemTemplateSelectorProperty, value); }
		}
		public string FlyoutHeader {
			get { return (string)GetValue(FlyoutHeaderProperty); }
			set { SetValue(FlyoutHeaderProperty, value); }
		}
		public DataTemplate FlyoutHeaderTemplate {
			get { return (DataTemplate)GetValue(FlyoutHeaderTemplateProperty); }
			set { SetValue(FlyoutHeaderTemplateProperty, value); }
		}
		public double FlyoutHeaderHeight {
			get { return (double)GetValue(FlyoutHeaderHeightProperty); }
			set { SetValue(FlyoutHeaderHeightProperty, value); }
		}
		public double FlyoutHeaderFontSize {
			get { return (double)GetValue(FlyoutHeaderFontSizeProperty); }
			set { SetValue(FlyoutHeaderFontSizeProperty, value); }
		}
		public double ActualFlyoutHeaderHeight {
			get { return (double)GetValue(ActualFlyoutHeaderHeightProperty); }
			protected set { SetValue(ActualFlyoutHeaderHeightPropertyKey, value); }
		}
		public Thickness FlyoutHeaderPadding {
			get { return (Thickness)GetValue(FlyoutHeaderPaddingProperty); }
			set { SetValue(FlyoutHeaderPaddingProperty, value); }
		}
		public double FlyoutPaneWidth {
			get { return (double)GetValue(FlyoutPaneWidthProperty); }
			set { SetValue(FlyoutPaneWidthProperty, value); }
		}
		public double ActualFlyoutPaneWidth {
			get { return (double)GetValue(ActualFlyoutPaneWidthProperty); }
			protected set { SetValue(ActualFlyoutPaneWidthPropertyKey, value); }
		}
		public HamburgerSubMenuMoreButtonVisibility MoreButtonVisibilityMode {
			get { return (HamburgerSubMenuMoreButtonVisibility)GetValue(MoreButtonVisibilityModeProperty); }
			set { SetValue(MoreButtonVisibilityModeProperty, value); }
		}
		public bool IsStandaloneSelectionItemMode {
			get { return (bool)GetValue(IsStandaloneSelectionItemModeProperty); }
			set { SetValue(IsStandaloneSelectionItemModeProperty, value); }
		}
		public object SelectedItem {
			get { return GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public HamburgerItemCompactModeVisibility CompactModeVisibility {
			get { return (HamburgerItemCompactModeVisibility)GetValue(CompactModeVisibilityProperty); }
			set { SetValue(CompactModeVisibilityProperty, value); }
		}
		public ImageSource Glyph {
			get { return (ImageSource)GetValue(GlyphProperty); }
			set { SetValue(GlyphProperty, value); }
		}
		public double GlyphWidth {
			get { return (double)GetValue(GlyphWidthProperty); }
			set { SetValue(GlyphWidthProperty, value); }
		}
		public double GlyphHeight {
			get { return (double)GetValue(GlyphHeightProperty); }
			set { SetValue(GlyphHeightProperty, value); }
		}
		public Stretch GlyphStretch {
			get { return (Stretch)GetValue(GlyphStretchProperty); }
			set { SetValue(GlyphStretchProperty, value); }
		}
		public bool IsMoreButtonVisible {
			get { return (bool)GetValue(IsMoreButtonVisibleProperty); }
			protected set { SetValue(IsMoreButtonVisiblePropertyKey, value); }
		}
		public bool IsMoreButtonSelected {
			get { return (bool)GetValue(IsMoreButtonSelectedProperty); }
			protected set { SetValue(IsMoreButtonSelectedPropertyKey, value); }
		}
		public bool IsFlyoutBackButtonVisible {
			get { return (bool)GetValue(IsFlyoutBackButtonVisibleProperty); }
			protected set { SetValue(IsFlyoutBackButtonVisiblePropertyKey, value); }
		}
		public bool UseDefaultSubMenuImageColorizer {
			get { return (bool)GetValue(UseDefaultSubMenuImageColorizerProperty); }
			set { SetValue(UseDefaultSubMenuImageColorizerProperty, value); }
		}
		public TemplatedCollection<IHamburgerSubMenuItem> Items {
			get { return this.items; }
		}
		public ReadOnlyObservableCollection<HamburgerSubMenuPreviewNavigationButton> PreviewItems {
			get { return this.previewItems; }
		}
		public ICommand HideFlyoutCommand { get; private set; }
		protected internal HamburgerSubMenuButton Button { get; protected set; }
		protected internal HamburgerSubMenuFlyoutControl ItemFlyout { get; protected set; }
		protected internal HamburgerSubMenuPanel PreviewPanel { get; protected set; }
		protected internal HamburgerSubMenuMoreButton MoreButton { get; protected set; }
		protected internal HamburgerSubMenuPane FlyoutPane { get; protected set; }
		/// <summary>
		/// With no owner the sub menu always selects on its own; for example,
		/// IsStandaloneSelectionItemMode false with Owner null still yields true.
		/// </summary>
		protected bool ActualIsStandaloneSelectionItemMode { get { return IsStandaloneSelectionItemMode || Owner == null; } }
		protected ObservableCollection<HamburgerSubMenuPreviewNavigationButton> PreviewItemsCore { get { return this.previewItemsCore; } }
		/// <summary>
		/// True when SelectedItem is null or has a container in Items. It starts true, and
		/// ValidateSelection uses it to tell "just became invalid" apart from "still waiting for
		/// the container".
		/// </summary>
		protected internal bool IsSelectedContainerValid { get; private set; }
		/// <summary>
		/// Held while selection is pushed to containers or to the owner, so that SetSelectedItem
		/// and UpdateSelectionCore ignore the calls that echo back during that time.
		/// </summary>
		readonly Locker selectionLocker = new Locker();
		protected internal HamburgerMenu Owner { get { return SupportOwnerExtensions.GetOwner(this); } }
		/// <summary>
		/// The owner is stored through SupportOwnerExtensions; selection is resynced only when the
		/// reference actually changes.
		/// </summary>
		HamburgerMenu ISupportOwner<HamburgerMenu>.Owner {
			get { return Owner; }
			set {
				var oldValue = Owner;
				if(!object.ReferenceEquals(oldValue, value)) {
					SupportOwnerExtensions.SetOwner(this, value);
					OnOwnerChanged(oldValue);
				}
			}
		}
		UIElement IVisualItem.Visual { get { return this; } }
		/// <summary>
		/// IsSelectedContainerValid is set before Items exists because collection changes run
		/// ValidateSelection, which reads it; the CollectionChanged handler is attached last, after
		/// the preview collections exist.
		/// </summary>
		public HamburgerSubMenu() {
			IsSelectedContainerValid = true;
			this.items = CreateItemsCollection();
			this.previewItemsCore = new ObservableCollection<HamburgerSubMenuPreviewNavigationButton>();
			this.previewItems = new ReadOnlyObservableCollection<HamburgerSubMenuPreviewNavigationButton>(previewItemsCore);
			SizeChanged += OnSizeChanged;
			HideFlyoutCommand = new DelegateCommand(HideFlyout);
			this.Items.CollectionChanged += OnItemsChanged;
		}
		/// <summary>
		/// Any add, remove or reset in Items can create or drop the selected item's container, so
		/// the selection is revalidated.
		/// </summary>
		void OnItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
			ValidateSelection();
		}
		/// <summary>
		/// The sub menu's own ActualWidth is the fallback flyout pane width, so the flyout geometry
		/// is recomputed whenever the size changes.
		/// </summary>
		void OnSizeChanged(object sender, SizeChangedEventArgs e) {
			UpdateFlyoutSettings();
		}
		/// <summary>
		/// Old template parts are detached before base.OnApplyTemplate; the new parts are picked up
		/// after it.
		/// </summary>
		public override void OnApplyTemplate() {
			BeforeApplyTemplate();
			base.OnApplyTemplate();
			AfterApplyTemplate();
		}
		/// <summary>
		/// Detaches the previous template's buttons from this owner and returns the old flyout to
		/// default design-mode behaviour before the template is replaced.
		/// </summary>
		protected virtual void BeforeApplyTemplate() {
			((ISupportOwner<HamburgerSubMenu>)this.Button).Do(x => x.Owner = null);
			((ISupportOwner<HamburgerSubMenu>)this.MoreButton).Do(x => x.Owner = null);
			this.ItemFlyout.Do(x => InteractionHelper.SetBehaviorInDesignMode(x, InteractionBehaviorInDesignMode.Default));
		}
		/// <summary>
		/// The explicit casts throw if a named part has the wrong type; a missing part comes back
		/// as null from GetTemplateChild.
		/// </summary>
		protected virtual void AfterApplyTemplate() {
			Button = (HamburgerSubMenuButton)GetTemplateChild(PART_Button);
			ItemFlyout = (HamburgerSubMenuFlyoutControl)GetTemplateChild(PART_SubMenuFlyout);
			// Lets the flyout's interaction behaviours run in the designer as well as at run time;
			// BeforeApplyTemplate resets this to Default.
			ItemFlyout.Do(x => InteractionHelper.SetBehaviorInDesignMode(x, InteractionBehaviorInDesignMode.AsWellAsNotInDesignMode));
			PreviewPanel = (HamburgerSubMenuPanel)GetTemplateChild(PART_PreviewPanel);
			FlyoutPane = (HamburgerSubMenuPane)GetTemplateChild(PART_FlyoutPane);
			MoreButton = (HamburgerSubMenuMoreButton)GetTemplateChild(PART_MoreButton);
			((ISupportOwner<HamburgerSubMenu>)Button).Do(x => x.Owner = this);
			((ISupportOwner<HamburgerSubMenu>)MoreButton).Do(x => x.Owner = this);
			// The more-button state is refreshed here because the new MoreButton part has only
			// just been attached.
			UpdateIsMoreButtonVisibile();
			UpdateIsMoreButtonSelected();
		}
		/// <summary>
		/// Supplies the collection with a factory for objects that are not sub menu items
		/// themselves: each one is wrapped in a navigation button shown in the preview, with the
		/// object's type name as placeholder content. For example, a string becomes a button
		/// reading "String".
		/// </summary>
		protected virtual TemplatedCollectionWithOwner<IHamburgerSubMenuItem, HamburgerSubMenu> CreateItemsCollection() {
			return new TemplatedCollectionWithOwner<IHamburgerSubMenuItem, HamburgerSubMenu>(this, o => new HamburgerSubMenuNavigationButton() {
				Content = o.GetType().Name,
				ShowInPreview = true
			});
		}
		protected virtual void OnPlacementChanged() {
			this.UpdateCollectionIndex();
		}
		/// <summary>
		/// Each forwarder hands the matching property to Items, which regenerates or retemplates
		/// its containers.
		/// </summary>
		protected virtual void OnItemsSourceChanged(object oldValue) {
			((ISupportItemsSource)Items).SetItemsSource(ItemsSource);
		}
		protected virtual void OnItemTemplateChanged() {
			((ISupportItemTemplate)Items).ItemTemplate = ItemTemplate;
		}
		protected virtual void OnItemTemplateSelectorChanged() {
			((ISupportItemTemplate)Items).ItemTemplateSelector = ItemTemplateSelector;
		}
		protected virtual void OnMoreButtonVisibilityModeChanged() {
			UpdateIsMoreButtonVisibile();
		}
		protected virtual void OnSubMenuHeaderHeightChanged() {
			UpdateActualHeaderHeight();
		}
		protected virtual void OnIsStandaloneSelectionItemModeChanged() {
			SyncSelectedItem();
		}
		protected virtual void OnOwnerChanged(HamburgerMenu oldValue) {
			SyncSelectedItem();
		}
		/// <summary>
		/// An explicit height wins; for example, FlyoutHeaderHeight 48 gives 48. With NaN, the
		/// HeaderHeight from the hamburger menu template settings is used (for example, 56), or NaN
		/// when no settings are found.
		/// </summary>
		protected virtual void UpdateActualHeaderHeight() {
			if(!double.IsNaN(FlyoutHeaderHeight)) {
				ActualFlyoutHeaderHeight = FlyoutHeaderHeight;
				return;
			}
			var owner = HamburgerMenu.GetTemplateSettings(this);
			ActualFlyoutHeaderHeight = owner.Return(x => x.HeaderHeight, () => double.NaN);
		}
		/// <summary>
		/// Does nothing without an owner, because the owner is the flyout's placement target; the
		/// settings are recomputed just before opening so that the current view state is used.
		/// </summary>
		protected internal virtual void ShowFlyout() {
			if(Owner == null)
				return;
			UpdateFlyoutSettings();
			ItemFlyout.IsOpen = true;
		}
		protected internal virtual void HideFlyout() {
			ItemFlyout.IsOpen = false;
		}
		/// <summary>
		/// The horizontal offset keeps the flyout beside the menu pane. In compact mode it is the
		/// owner's CompactWidth (for example, 48); in inline view it is the pane width; otherwise
		/// it is 0 and the flyout covers the pane. Only in that last, overlay case, with an owner
		/// present, is the back button shown.
		/// </summary>
		protected virtual void UpdateFlyoutSettings() {
			ItemFlyout.PlacementTarget = Owner;
			UpdateActualHeaderHeight();
			ActualFlyoutPaneWidth = double.IsNaN(FlyoutPaneWidth) ? CalculateFlyoutActualWidth() : FlyoutPaneWidth;
			if(Owner != null && Owner.IsCompact) {
				ItemFlyout.HorizontalOffset = Owner.CompactWidth;
			} else if(Owner != null && Owner.ViewState == HamburgerMenuViewState.Inline) {
				ItemFlyout.HorizontalOffset = CalculateFlyoutActualWidth();
			} else {
				ItemFlyout.HorizontalOffset = 0;
			}
			IsFlyoutBackButtonVisible = Owner != null && Owner.ViewState != HamburgerMenuViewState.Inline && !Owner.IsCompact;
		}
		/// <summary>
		/// Prefers the actual width of the owner's SplitView pane when the pane is a
		/// FrameworkElement; otherwise falls back to this control's own ActualWidth.
		/// </summary>
		protected virtual double CalculateFlyoutActualWidth() {
			if(Owner != null && Owner.SplitView != null) {
				var pane = Owner.SplitView.Pane as FrameworkElement;
				if(pane != null) {
					return pane.ActualWidth;
				}
			}
			return this.ActualWidth;
		}
		/// <summary>
		/// Visible mode always shows the button. Auto shows it only when some items are missing
		/// from the preview; for example, 5 items with 3 previewed shows it, and 5 of 5 hides it.
		/// Any other mode yields false.
		/// </summary>
		protected void UpdateIsMoreButtonVisibile() {
			IsMoreButtonVisible = MoreButtonVisibilityMode == HamburgerSubMenuMoreButtonVisibility.Visible || MoreButtonVisibilityMode == HamburgerSubMenuMoreButtonVisibility.Auto && PreviewItems.Count != Items.Count;
		}
		/// <summary>
		/// The more button appears selected when the selected item is one of the items hidden from
		/// the preview, since it can be reached only through the flyout.
		/// </summary>
		protected void UpdateIsMoreButtonSelected() {
			IsMoreButtonSelected = Items.Where(x => !x.ShowInPreview).OfType<ISelectable>().Any(x => x.IsSelected);
		}
		/// <summary>
		/// The steps run in order under the lock: forward to the owner when shared, deselect the
		/// old container, select the new one, refresh the more button, then raise the event. The
		/// lock stops the container IsSelected changes and the owner's SetSelectedItem call from
		/// feeding back into this callback.
		/// </summary>
		protected virtual void OnSelectedItemChanged(object oldValue) {
			selectionLocker.Lock();
			if(!ActualIsStandaloneSelectionItemMode)
				SelectionOwner.Do(x => x.SetSelectedItem(SelectedItem));
			(Items.ContainerFromItem(oldValue) as ISelectable).Do(x => x.IsSelected = false);
			UpdateSelectedItemCore();
			UpdateIsMoreButtonSelected();
			this.RaiseEvent(new HamburgerMenuSelectedItemChangedEventArgs(this, oldValue, SelectedItem));
			selectionLocker.Unlock();
		}
		/// <summary>
		/// In shared mode the owner validates first and its selection is copied here. If the
		/// container was valid, it is only rechecked, and the more button is refreshed when that
		/// container has disappeared. If it was already invalid, selecting the container is
		/// retried, for example after ItemsSource has added the matching item, and the more button
		/// is refreshed once this succeeds.
		/// </summary>
		protected void ValidateSelection() {
			if(Owner != null && !ActualIsStandaloneSelectionItemMode) {
				Owner.ValidateSelection();
				SelectedItem = SelectionOwner.SelectedItem;
			}
			if(IsSelectedContainerValid) {
				IsSelectedContainerValid = SelectedItem == null || Items.ContainerFromItem(SelectedItem) != null;
				if(!IsSelectedContainerValid)
					UpdateIsMoreButtonSelected();
				return;
			}
			UpdateSelectedItemCore();
			if(IsSelectedContainerValid)
				UpdateIsMoreButtonSelected();
		}
		/// <summary>
		/// The owner seen through its selection interface; null when no owner is set.
		/// </summary>
		ISupportSelection SelectionOwner { get { return Owner; } }
		/// <summary>
		/// Finds the container for SelectedItem and marks it selected. The lock keeps the
		/// container's resulting UpdateSelection call from re-entering UpdateSelectionCore, and the
		/// validity flag is recomputed from the lookup.
		/// </summary>
		private void UpdateSelectedItemCore() {
			selectionLocker.Lock();
			var newSelectedItem = Items.ContainerFromItem(SelectedItem) as IHamburgerSubMenuItem;
			IsSelectedContainerValid = SelectedItem == null || newSelectedItem != null;
			(newSelectedItem as ISelectable).Do(x => x.IsSelected = true);
			selectionLocker.Unlock();
		}
		/// <summary>
		/// A container reports its own IsSelected change: the owner is told first in shared mode,
		/// then the local selection and more-button state follow.
		/// </summary>
		void ISupportSelection.UpdateSelection(ISelectable item, bool? isSelected) {
			if(!ActualIsStandaloneSelectionItemMode)
				SelectionOwner.UpdateSelection(item, isSelected);
			UpdateSelectionCore(item, isSelected);
			UpdateIsMoreButtonSelected();
		}
		/// <summary>
		/// In shared mode the owner alone decides what a click selects; otherwise ItemClickCore
		/// applies the local rule.
		/// </summary>
		void ISupportSelection.OnItemClick(ISelectable item) {
			if(!ActualIsStandaloneSelectionItemMode) {
				SelectionOwner.OnItemClick(item);
			} else {
				ItemClickCore(item);
			}
		}
		/// <summary>
		/// Double clicks are intentionally ignored by the sub menu.
		/// </summary>
		void ISupportSelection.OnItemDoubleClick(ISelectable item) {
		}
		/// <summary>
		/// Ignored while locked, so the owner echoing the value sent from OnSelectedItemChanged
		/// cannot start a second change.
		/// </summary>
		void ISupportSelection.SetSelectedItem(object item) {
			if(selectionLocker)
				return;
			SelectedItem = item;
		}
		/// <summary>
		/// true maps the container back to its data item and selects it; false clears the
		/// selection. null (indeterminate) resyncs only when nothing is selected yet. Calls
		/// arriving while locked are dropped.
		/// </summary>
		protected virtual void UpdateSelectionCore(ISelectable item, bool? isSelected) {
			if(item == null || selectionLocker)
				return;
			selectionLocker.Lock();
			if(isSelected.HasValue) {
				if(isSelected.Value) {
					var navigationItem = Items.ItemFromContainer(item as IHamburgerSubMenuItem);
					if(navigationItem != null) {
						SelectedItem = navigationItem;
					}
				} else {
					SelectedItem = null;
				}
			} else {
				if(SelectedItem == null) {
					SyncSelectedItem();
				}
			}
			selectionLocker.Unlock();
		}
		/// <summary>
		/// Standalone mode uses the first container already marked selected. Shared mode takes the
		/// owner's selection when it has one; otherwise it takes the first selected container here
		/// and pushes that choice up to the owner.
		/// </summary>
		protected virtual void SyncSelectedItem() {
			if(ActualIsStandaloneSelectionItemMode) {
				var navigationItem = Items.FirstOrDefault(x => x is ISelectable && ((ISelectable)x).IsSelected);
				SelectedItem = Items.ItemFromContainer(navigationItem);
			} else if(SelectionOwner != null) {
				if(SelectionOwner.SelectedItem != null) {
					SelectedItem = SelectionOwner.SelectedItem;
				} else {
					var navigationItem = Items.FirstOrDefault(x => x is ISelectable && ((ISelectable)x).IsSelected);
					SelectedItem = Items.ItemFromContainer(navigationItem);
					SelectionOwner.SetSelectedItem(SelectedItem);
				}
			}
		}
		/// <summary>
		/// Items that are not ISelectableHamburgerMenuItem select on click by default; clicking an
		/// item that is already selected does nothing.
		/// </summary>
		protected virtual void ItemClickCore(ISelectable item) {
			var selectOnClick = (item as ISelectableHamburgerMenuItem).Return(x => x.SelectOnClick, () => true);
			if(item != null && !item.IsSelected) {
				if (selectOnClick)
					UpdateSelectionCore(item, true);
			}
		}
		/// <summary>
		/// Called when an item's preview flag or owner changes; the item stays in the preview only
		/// while it belongs to this sub menu and is flagged ShowInPreview.
		/// </summary>
		internal void OnItemShowInPreviewChanged(IHamburgerSubMenuItem item) {
			if(item.Owner == this && item.ShowInPreview) {
				InsertPreviewItem(item);
			} else {
				RemovePreviewItem(item);
			}
		}
		/// <summary>
		/// Finds the preview button whose Owner is the item, then refreshes both more-button flags,
		/// since the counts and the hidden selection may have changed.
		/// </summary>
		protected internal virtual void RemovePreviewItem(IHamburgerSubMenuItem item) {
			PreviewItemsCore.Remove(PreviewItems.FirstOrDefault(x => x.Owner == item));
			UpdateIsMoreButtonVisibile();
			UpdateIsMoreButtonSelected();
		}
		/// <summary>
		/// The insertion index is the number of previewed items that come before this item in
		/// Items, so the preview keeps the order of Items. For example, with A(preview), B(hidden),
		/// C(preview) and D, turning preview on for D gives index 2.
		/// </summary>
		protected virtual void InsertPreviewItem(IHamburgerSubMenuItem item) {
			int index = Items.OfType<IHamburgerSubMenuItem>().Where(x => x.ShowInPreview).TakeWhile(x => x != item).Count();
			PreviewItemsCore.Insert(index, item.PreviewItem);
			UpdateIsMoreButtonVisibile();
			UpdateIsMoreButtonSelected();
		}
		void IHamburgerMenuFlyoutItem.ShowFlyout() {
			ShowFlyout();
		}
		void IHamburgerMenuFlyoutItem.HideFlyout() {
			HideFlyout();
		}
		/// <summary>
		/// Reports closed when the template has no flyout part.
		/// </summary>
		bool IHamburgerMenuFlyoutItem.IsOpen {
			get { return ItemFlyout != null && ItemFlyout.IsOpen; }
		}
		public event EventHandler<HamburgerMenuSelectedItemChangedEventArgs> SelectedItemChanged {
			add { AddHandler(SelectedItemChangedEvent, value); }
			remove { RemoveHandler(SelectedItemChangedEvent, value); }
		}
		protected override AutomationPeer OnCreateAutomationPeer() {
			return new HamburgerSubMenuAutomationPeer(this);
		}
		/// <summary>
		/// These members give standalone selection helpers access to the selectable containers and
		/// to the mapping between data items and containers in Items.
		/// </summary>
		IEnumerable<ISelectable> ISupportStandaloneSelection.SelectableItems {
			get { return Items.OfType<ISelectable>(); }
		}
		object ISupportStandaloneSelection.ItemFromContainer(object container) {
			return Items.ItemFromContainer(container as IHamburgerSubMenuItem);
		}
		object ISupportStandaloneSelection.ContainerFromItem(object item) {
			return Items.ContainerFromItem(item);
		}
	}
}
