/*
 * Provides a hamburger menu entry that opens a URI instead of selecting content. A click raises
 * RequestNavigate with a CancelEventArgs. Unless a handler cancels, it passes NavigateUri to
 * Process.Start and then asks the owning menu to close. The owner is stored through the
 * GetOwner/SetOwner extensions. A Placement change calls UpdateCollectionIndex. The inherited
 * command members are hidden from designers but still forward to ButtonBase.
 */
namespace DevExpress.Xpf.WindowsUI {
	using DevExpress.Mvvm.UI.Native;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Windows;
	using System.Windows.Automation.Peers;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.WindowsUI.Internal;
	using System.Windows.Markup;
	using DevExpress.Xpf.WindowsUI.Automation;
	public class HamburgerMenuHyperlinkButton : ButtonBase, IHamburgerMenuItem, IHamburgerMenuItemBase, IVisualItem, ISupportOwner<HamburgerMenu> {
		/// <summary>
		/// Assigned through the out parameter of Register in the static constructor, which runs
		/// before any instance can read it.
		/// </summary>
		public static readonly DependencyProperty NavigateUriProperty = null;
		public static readonly DependencyProperty PlacementProperty = null;
		public static readonly DependencyProperty CompactModeVisibilityProperty = null;
		static HamburgerMenuHyperlinkButton() {
			var dProperty = DependencyPropertyRegistrator<HamburgerMenuHyperlinkButton>.New()
				.OverrideDefaultStyleKey();
			dProperty.Register(x => x.NavigateUri, out NavigateUriProperty, (Uri)null);
			// Placement defaults to Bottom; each change calls OnPlacementChanged, which derived
			// types may override.
			dProperty.Register(x => x.Placement, out PlacementProperty, HamburgerMenuItemPlacement.Bottom,
				(d, e) => d.OnPlacementChanged());
			dProperty.Register(x => x.CompactModeVisibility, out CompactModeVisibilityProperty, HamburgerItemCompactModeVisibility.Hidden);
		}
		public HamburgerMenuItemPlacement Placement {
			get { return (HamburgerMenuItemPlacement)GetValue(PlacementProperty); }
			set { SetValue(PlacementProperty, value); }
		}
		public Uri NavigateUri {
			get { return (Uri)GetValue(NavigateUriProperty); }
			set { SetValue(NavigateUriProperty, value); }
		}
		public HamburgerItemCompactModeVisibility CompactModeVisibility {
			get { return (HamburgerItemCompactModeVisibility)GetValue(CompactModeVisibilityProperty); }
			set { SetValue(CompactModeVisibilityProperty, value); }
		}
		protected HamburgerMenu Owner {
			get { return this.GetOwner(); }
		}
		HamburgerMenu ISupportOwner<HamburgerMenu>.Owner {
			get { return Owner; }
			set {
				var oldOwner = Owner;
				// Reassigning the same menu does nothing, so OnOwnerChanged runs only on a real
				// change and receives the previous owner, which may be null.
				if (oldOwner == value) return;
				this.SetOwner(value);
				OnOwnerChanged(oldOwner);
			}
		}
		public HamburgerMenuHyperlinkButton() {
			DefaultStyleKey = typeof(HamburgerMenuHyperlinkButton);
		}
		protected override void OnClick() {
			// With no NavigateUri the click skips navigation and only closes the menu.
			if (NavigateUri != null) {
				var args = new CancelEventArgs();
				RequestNavigate.Do(x => x(this, args));
				// A handler that sets Cancel stops both the process launch and the menu close, so
				// the menu stays open.
				if (args.Cancel)
					return;
				// AbsoluteUri throws InvalidOperationException for a relative Uri, so NavigateUri
				// must be absolute here.
				System.Diagnostics.Process.Start(NavigateUri.AbsoluteUri);
			}
			Owner.Do(x => x.CloseMenu());
		}
		System.Windows.UIElement IVisualItem.Visual { get { return this; } }
		public event EventHandler<CancelEventArgs> RequestNavigate;
		protected virtual void OnOwnerChanged(HamburgerMenu oldValue) {
		}
		protected virtual void OnPlacementChanged() {
			this.UpdateCollectionIndex();
		}
		#region Hide Properties
		/// <summary>
		/// The accessors only forward to ButtonBase; the attributes hide them from the property
		/// grid and IntelliSense.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ICommand Command {
			get { return base.Command; }
			set { base.Command = value; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public object CommandParameter {
			get { return base.CommandParameter; }
			set { base.CommandParameter = value; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IInputElement CommandTarget {
			get { return base.CommandTarget; }
			set { base.CommandTarget = value; }
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new event RoutedEventHandler Click {
			add { base.Click += value; }
			remove { base.Click -= value; }
		}
		#endregion 
	}
}
