/*
 * Defines a hamburger-menu button whose owner is a HamburgerSubMenu. Clicking it runs the base
 * click handling and then asks that owner to show its flyout. The button also carries glyph and
 * selection state as dependency properties, so a template can bind to them.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.WindowsUI.Internal {
    public class HamburgerSubMenuButton : HamburgerMenuButtonBase<HamburgerSubMenu> {
        static HamburgerSubMenuButton() {
            // OverrideDefaultStyleKey makes the button look up a style keyed by its own type.
            // Glyph defaults to null and uses AffectsParentMeasure, so swapping the image asks the
            // parent to remeasure. The glyph is 24 by 24 with Uniform stretch by default, and
            // IsSelected starts false.
            DependencyPropertyRegistrator<HamburgerSubMenuButton>.New().OverrideDefaultStyleKey()
                .Register(x => x.Glyph, out GlyphProperty, default(ImageSource),
                    FrameworkPropertyMetadataOptions.AffectsParentMeasure)
                .Register(x => x.GlyphWidth, out GlyphWidthProperty, 24d)
                .Register(x => x.GlyphHeight, out GlyphHeightProperty, 24d)
                .Register(x => x.GlyphStretch, out GlyphStretchProperty, Stretch.Uniform)
                .Register(x => x.IsSelected, out IsSelectedProperty, false);
        }
        public static readonly DependencyProperty GlyphProperty;
        public static readonly DependencyProperty GlyphWidthProperty;
        public static readonly DependencyProperty GlyphHeightProperty;
        public static readonly DependencyProperty GlyphStretchProperty;
        public static readonly DependencyProperty IsSelectedProperty;

        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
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
        /// <summary>
        /// The base click handling runs first. Only after it returns does the owner's flyout open,
        /// through the Do helper on Owner.
        /// </summary>
        protected override void OnClick() {
            base.OnClick();
            Owner.Do(x => x.ShowFlyout());
        }
    }
}
