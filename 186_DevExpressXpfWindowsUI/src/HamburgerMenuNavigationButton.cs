/*
 * Extends the generic navigation button base, with HamburgerMenu as its owner type, adding a
 * placement and an optional image glyph. The static constructor registers the dependency
 * properties. A Placement change calls UpdateCollectionIndex, and a click runs the base click
 * handling before asking the owner menu to close. UI Automation sees the button through a
 * selectable-button peer.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.WindowsUI.Internal;
using DevExpress.Xpf.WindowsUI.Automation;

namespace DevExpress.Xpf.WindowsUI {
	public class HamburgerMenuNavigationButton : HamburgerMenuNavigationButton<HamburgerMenu>, IHamburgerMenuItem, IHamburgerMenuItemBase, IVisualItem, IGlyphElement {
		/// <summary>
		/// Each field is assigned through an out parameter in the static constructor.
		/// </summary>
		public static readonly DependencyProperty PlacementProperty = null;
		public static readonly DependencyProperty GlyphProperty = null;
		public static readonly DependencyProperty GlyphWidthProperty = null;
		public static readonly DependencyProperty GlyphHeightProperty = null;
		public static readonly DependencyProperty GlyphStretchProperty = null;
		static HamburgerMenuNavigationButton() {
			var dProperty = DependencyPropertyRegistrator<HamburgerMenuNavigationButton>.New()
				.OverrideDefaultStyleKey();
			// Defaults to Top, unlike the hyperlink button's Bottom; each change calls
			// OnPlacementChanged.
			dProperty.Register(x => x.Placement, out PlacementProperty, HamburgerMenuItemPlacement.Top, (d, e) => d.OnPlacementChanged());
			// AffectsParentMeasure means that setting or clearing the glyph invalidates the
			// parent's measure, so the parent lays out the item again.
			dProperty.Register(x => x.Glyph, out GlyphProperty, (ImageSource)null, FrameworkPropertyMetadataOptions.AffectsParentMeasure);
			// The glyph defaults to 24 by 24 units, scaled with Uniform stretch unless
			// GlyphStretch is changed.
			dProperty.Register(x => x.GlyphWidth, out GlyphWidthProperty, 24d);
			dProperty.Register(x => x.GlyphHeight, out GlyphHeightProperty, 24d);
			dProperty.Register(x => x.GlyphStretch, out GlyphStretchProperty, Stretch.Uniform);
		}
		public HamburgerMenuItemPlacement Placement {
			get { return (HamburgerMenuItemPlacement)GetValue(PlacementProperty); }
			set { SetValue(PlacementProperty, value); }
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
		protected override AutomationPeer OnCreateAutomationPeer() {
			// Exposes the button to UI Automation through a peer typed for selectable hamburger
			// buttons.
			return new HamburgerMenuSelectableButtonAutomationPeer<HamburgerMenuNavigationButton>(this);
		}
		protected override void OnClick() {
			// The base handling runs first, and only then is the menu asked to close.
			base.OnClick();
			Owner.Do(x => x.CloseMenu());
		}
		protected virtual void OnPlacementChanged() {
			this.UpdateCollectionIndex();
		}
	}
}
