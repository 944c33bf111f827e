/*
 * Hamburger menu panels that hand measuring and arranging of their children to a pluggable layout
 * calculator. On each layout pass the panel wraps its non-collapsed children in
 * HamburgerItemMeasureInfo records and copies its compact settings into the calculator. It then
 * passes those records to the calculator for sizing and placement. The items panels can also add
 * an extra element (an empty-space bar or a bottom-bar separator) to Children while
 * ShowSpecialElements is true. That element is created lazily and discarded when the flag is
 * turned off. A separate submenu panel stacks its children vertically without a calculator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Internal;
namespace DevExpress.Xpf.WindowsUI.Internal {
	/// <summary>
	/// Measure and arrange are done by ActualCalculator; derived panels only decide which
	/// calculator is used by default.
	/// </summary>
	public abstract class HamburgerMenuPanelBase : ItemsSourcePanel {
		public static readonly DependencyProperty IsCompactProperty;
		public static readonly DependencyProperty CompactItemWidthProperty;
		public static readonly DependencyProperty MinItemHeightProperty;
		public static readonly DependencyProperty LayoutCalculatorProperty;
		/// <summary>
		/// A change to IsCompact or CompactItemWidth reconfigures the calculator at once as well as
		/// invalidating measure. A change to MinItemHeight only reaches the calculator at the next
		/// MeasureOverride, through PrepareLayoutCalculator.
		/// </summary>
		static HamburgerMenuPanelBase() {
			DependencyPropertyRegistrator<HamburgerMenuPanelBase>.New()
				.OverrideDefaultStyleKey()
				.Register(x => x.IsCompact, out IsCompactProperty, false, (d, e) => d.PrepareLayoutCalculator(), FrameworkPropertyMetadataOptions.AffectsMeasure)
				.Register(x => x.CompactItemWidth, out CompactItemWidthProperty, double.NaN, (d, e) => d.PrepareLayoutCalculator(), FrameworkPropertyMetadataOptions.AffectsMeasure)
				.Register(x => x.MinItemHeight, out MinItemHeightProperty, double.NaN, FrameworkPropertyMetadataOptions.AffectsMeasure)
				.Register(x => x.LayoutCalculator, out LayoutCalculatorProperty, default(IHamburgerMenuLayoutCalculator), FrameworkPropertyMetadataOptions.AffectsMeasure);
		}
		/// <summary>
		/// Created once, on first use, when no LayoutCalculator is set, and then reused for every
		/// later layout pass.
		/// </summary>
		private IHamburgerMenuLayoutCalculator defaultCalculator;
		protected abstract IHamburgerMenuLayoutCalculator CreateDefaultLayoutCalculator();
		public bool IsCompact {
			get { return (bool)GetValue(IsCompactProperty); }
			set { SetValue(IsCompactProperty, value); }
		}
		public double CompactItemWidth {
			get { return (double)GetValue(CompactItemWidthProperty); }
			set { SetValue(CompactItemWidthProperty, value); }
		}
		public double MinItemHeight {
			get { return (double)GetValue(MinItemHeightProperty); }
			set { SetValue(MinItemHeightProperty, value); }
		}
		public IHamburgerMenuLayoutCalculator LayoutCalculator {
			get { return (IHamburgerMenuLayoutCalculator)GetValue(LayoutCalculatorProperty); }
			set { SetValue(LayoutCalculatorProperty, value); }
		}
		/// <summary>
		/// An explicit LayoutCalculator always wins over the default. If
		/// CreateDefaultLayoutCalculator returns null, the cache stays empty, so every access calls
		/// it again and throws.
		/// </summary>
		protected internal IHamburgerMenuLayoutCalculator ActualCalculator {
			get {
				if(LayoutCalculator != null)
					return LayoutCalculator;
				if(defaultCalculator == null) {
					defaultCalculator = CreateDefaultLayoutCalculator();
					if(defaultCalculator == null)
						throw new InvalidOperationException("LayoutCalculator cannot be null.");
				}
				return defaultCalculator;
			}
		}
		/// <summary>
		/// With no children the base measure is used. Otherwise the calculator is reset and
		/// refilled with the current settings before every measure, then receives freshly measured
		/// item records.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize) {
			if(Children.Count == 0)
				return base.MeasureOverride(availableSize);
			PrepareLayoutCalculator();
			var size = ActualCalculator.OnMeasure(GetItemsInfo(true, CompactItemWidth));
			return size;
		}
		protected virtual void PrepareLayoutCalculator() {
			ActualCalculator.Reset();
			ActualCalculator.IsCompact = IsCompact;
			ActualCalculator.CompactItemWidth = CompactItemWidth;
			ActualCalculator.MinItemHeight = MinItemHeight;
		}
		/// <summary>
		/// Arrange does not re-measure: it reuses each child's DesiredSize from the last measure.
		/// The callback arranges every element at the Location the calculator gave it.
		/// </summary>
		protected override Size ArrangeOverride(Size finalSize){
			if(Children.Count == 0)
				return base.ArrangeOverride(finalSize);
			return ActualCalculator.OnArrange(finalSize, GetItemsInfo(false, CompactItemWidth), x => x.VisualItem.Arrange(x.Location));
		}
		/// <summary>
		/// Special items are always included, whatever the calculator says. NaN is harmless here
		/// because no measuring happens.
		/// </summary>
		internal IEnumerable<UIElement> GetVisibleItems() {
			return GetItemsInfo(false, double.NaN).Where(x => x.IsSpecialItem || ActualCalculator.IsItemVisible(x)).Select(x => x.VisualItem);
		}
		/// <summary>
		/// The sequence is lazy, so measuring happens only when the calculator enumerates it, and
		/// again on each further enumeration. Collapsed children never reach the calculator.
		/// </summary>
		IEnumerable<HamburgerItemMeasureInfo> GetItemsInfo(bool doMeasure, double compactWidth) {
			return Children.OfType<UIElement>().Where(x => x.Visibility != Visibility.Collapsed).Select(x => {
				if(doMeasure) {
					// A child is first measured with unlimited space to learn its natural width.
					// If that width is below compactWidth, it is measured again at that width: a
					// 30-wide item with a compact width of 48 is re-measured against 48. A NaN
					// compactWidth never compares greater, so no second measure happens.
					// InvalidateMeasure forces the measure even when the constraint is unchanged.
					x.InvalidateMeasure();
					x.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
					if(compactWidth > x.DesiredSize.Width) {
						x.InvalidateMeasure();
						x.Measure(new Size(compactWidth, double.PositiveInfinity));
					}
				}
				return new HamburgerItemMeasureInfo(x);
			});
		}
	}
	/// <summary>
	/// Adds optional special elements, built by the derived class, to the panel's children.
	/// </summary>
	public abstract class HamburgerMenuItemsPanelBase : HamburgerMenuPanelBase {
		public static readonly DependencyProperty ShowSpecialElementsProperty;
		static HamburgerMenuItemsPanelBase() {
			DependencyPropertyRegistrator<HamburgerMenuItemsPanelBase>.New()
				.OverrideDefaultStyleKey()
				.Register(x => x.ShowSpecialElements, out ShowSpecialElementsProperty, false, (d, e) => d.OnShowSpecialElementsChanged());
		}
		/// <summary>
		/// Filled by InitializeSpecialElementsCore; isInitialized stops it from being filled twice
		/// while shown.
		/// </summary>
		readonly List<UIElement> specialElements;
		bool isInitialized;
		public bool ShowSpecialElements {
			get { return (bool)GetValue(ShowSpecialElementsProperty); }
			set { SetValue(ShowSpecialElementsProperty, value); }
		}
		protected List<UIElement> SpecialElements { get { return specialElements; } }
		public HamburgerMenuItemsPanelBase() {
			specialElements = new List<UIElement>();
		}
		void InitializeSpecialElements() {
			if(isInitialized)
				return;
			InitializeSpecialElementsCore();
			isInitialized = true;
		}
		protected abstract void InitializeSpecialElementsCore();
		/// <summary>
		/// When turned on, the elements are created if needed and any not already among the
		/// children are added. When turned off, they are removed and the list is cleared, and the
		/// flag is reset so the next enable creates new instances.
		/// </summary>
		protected virtual void OnShowSpecialElementsChanged() {
			InitializeSpecialElements();
			foreach(var item in SpecialElements) {
				if(item == null)
					continue;
				if(ShowSpecialElements && !Children.Contains(item))
					Children.Add(item);
				else if(!ShowSpecialElements)
					Children.Remove(item);
			}
			if(!ShowSpecialElements) {
				SpecialElements.Clear();
				isInitialized = false;
			}
		}
		/// <summary>
		/// After the base populates the children, any special element missing from Children is
		/// added back; null entries are skipped.
		/// </summary>
		protected override void PopulateChildren() {
			base.PopulateChildren();
			if(ShowSpecialElements && SpecialElements != null) {
				foreach(var item in SpecialElements) {
					if(item == null)
						continue;
					if(!Children.Contains(item))
						Children.Add(item);
				}
			}
		}
	}
	/// <summary>
	/// Its special element is an empty-space bar that carries MediateBorderCommand.
	/// </summary>
	public class HamburgerMenuItemsPanel : HamburgerMenuItemsPanelBase {
		public static readonly DependencyProperty MediateBorderCommandProperty;
		static HamburgerMenuItemsPanel() {
			DependencyPropertyRegistrator<HamburgerMenuItemsPanel>.New()
				.OverrideDefaultStyleKey()
				.Register(x => x.MediateBorderCommand, out MediateBorderCommandProperty, default(ICommand), (d, e) => d.OnMediateBorderCommandChanged());
		}
		public ICommand MediateBorderCommand {
			get { return (ICommand)GetValue(MediateBorderCommandProperty); }
			set { SetValue(MediateBorderCommandProperty, value); }
		}
		protected override IHamburgerMenuLayoutCalculator CreateDefaultLayoutCalculator() {
			return new HamburgerMenuItemsLayoutCalculator();
		}
		protected override void InitializeSpecialElementsCore() {
			SpecialElements.Add(new HamburgerMenuEmptySpaceBar() { Command = MediateBorderCommand });
		}
		/// <summary>
		/// Keeps the Command of an already created bar in step with the property. It targets the
		/// first special element, which InitializeSpecialElementsCore fills with that bar.
		/// </summary>
		protected virtual void OnMediateBorderCommandChanged() {
			SpecialElements.FirstOrDefault().Do(x => ((ButtonBase)x).Command = MediateBorderCommand); 
		}
	}
	/// <summary>
	/// Bottom-bar variant: it uses the bottom-bar calculator and a separator as its special
	/// element.
	/// </summary>
	public class HamburgerMenuBottomBarItemsPanel : HamburgerMenuItemsPanelBase {
		protected override IHamburgerMenuLayoutCalculator CreateDefaultLayoutCalculator() {
			return new HamburgerMenuBottomBarItemsLayoutCalculator();
		}
		protected override void InitializeSpecialElementsCore() {
			SpecialElements.Add(new HamburgerMenuBottomBarSeparator());
		}
	}
	/// <summary>
	/// Stacks children from top to bottom. Desired width is the widest child and height is the sum:
	/// children of 100x20 and 80x30 give 100x50.
	/// </summary>
	public class HamburgerSubMenuPanel : ItemsSourcePanel {
		protected override Size MeasureOverride(Size availableSize) {
			var result = new Size(0, 0);
			foreach(UIElement item in this.Children) {
				item.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
				result.Height += item.DesiredSize.Height;
				result.Width = Math.Max(result.Width, item.DesiredSize.Width);
			}
			return result;
		}
		protected override Size ArrangeOverride(Size finalSize) {
			// Each child gets the full final width and its own desired height, offset by the
			// heights of the children above it.
			var point = new Rect(0, 0, finalSize.Width, 0);
			foreach(UIElement item in this.Children) {
				var desiredSize = item.DesiredSize;
				point.Height = desiredSize.Height;
				item.Arrange(point);
				point.Y += item.DesiredSize.Height;
			}
			return finalSize;
		}
	}
	/// <summary>
	/// Per-child snapshot that the layout calculators read and that the arrange callback uses via
	/// Location.
	/// </summary>
	public class HamburgerItemMeasureInfo {
		public HamburgerItemMeasureInfo(Size desiredSize) {
			DesiredSize = desiredSize;
			CanChangeItemHeight = true;
		}
		/// <summary>
		/// CanChangeItemHeight is true only for a FrameworkElement whose Height is unset (NaN); an
		/// element with a fixed height keeps it.
		/// </summary>
		public HamburgerItemMeasureInfo(UIElement visual) {
			DesiredSize = visual.DesiredSize;
			VisualItem = visual;
			CanChangeItemHeight = visual as FrameworkElement != null ? 
				visual.Return(x => double.IsNaN(((FrameworkElement)x).Height), () => false) : false;
			IsIconVisible = (visual as IGlyphElement).IsIconVisible();
			// Marks the panels' own injected elements, which GetVisibleItems keeps regardless of
			// the calculator.
			IsSpecialItem = (visual is HamburgerMenuBottomBarSeparator) || (visual is HamburgerMenuEmptySpaceBar);
			// Null for elements that are not bottom-bar items.
			Placement = (visual as IHamburgerMenuBottomBarItem).Return(x => (HamburgerMenuBottomBarItemPlacement?)x.Placement, () => null);
		}
		public Size DesiredSize { get; set; }
		public HamburgerMenuBottomBarItemPlacement? Placement {
			get;
			set;
		}
		public UIElement VisualItem { get; set; }
		public bool IsSpecialItem { get; set; }
		public bool IsIconVisible { get; set; }
		public bool CanChangeItemHeight { get; set; }
		public Rect Location { get; set; }
		/// <summary>
		/// An explicit Visible or Hidden CompactModeVisibility decides. Auto, or an element that is
		/// not a menu item, falls back to whether its icon is visible.
		/// </summary>
		public bool ShowInCompact {
			get {
				var item = VisualItem as IHamburgerMenuItemBase;
				return item != null && item.CompactModeVisibility != HamburgerItemCompactModeVisibility.Auto ? item.CompactModeVisibility == HamburgerItemCompactModeVisibility.Visible : IsIconVisible;
			}
		}
		public override string ToString() {
			return string.Format("Item: {0}. DesiredSize: {1}, Location: {2}, ShowInCompact: {3}, IsSpecialItem {4}", GetName(VisualItem), DesiredSize, Location, ShowInCompact, IsSpecialItem);
		}
		/// <summary>
		/// Prefers string Content, then a string ToolTip, then the element's type name, for
		/// readable debug output.
		/// </summary>
		static string GetName(UIElement visual) {
			var result = string.Empty;
			result = (visual as ContentControl).With(x => x.Content as string);
			if(result == null)
				result = (visual as FrameworkElement).With(x => x.ToolTip as string);
			if(result == null && visual != null)
				result = visual.GetType().Name;
			return result;
		}
	}
}
