/*
 * Control that shows a sub-menu's items under a header with a back button. Header text, template,
 * padding, height and font size, the items source, the back command and the back button's
 * visibility are all dependency properties for the template to bind. After each template
 * application the back button part is read into BackButton for derived and internal code. UI
 * automation is served by a dedicated peer.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.WindowsUI.Automation;

namespace DevExpress.Xpf.WindowsUI.Internal {
    /// <summary>
    /// Declares the PART_BackButton part to tools and style authors. The code still works without
    /// that part, because the lookup uses as and yields null.
    /// </summary>
    [TemplatePart(Name = "PART_BackButton", Type = typeof(Button))]
    public class HamburgerSubMenuPane : Control {
        static HamburgerSubMenuPane() {
            // HeaderHeight defaults to NaN, the value WPF layout treats as Auto when it is bound
            // to Height. HeaderFontSize defaults to 16 and IsBackButtonVisible to true. The
            // remaining properties use the registrator's default values.
            DependencyPropertyRegistrator<HamburgerSubMenuPane>.New().OverrideDefaultStyleKey()
                .Register(x => x.ItemsSource, out ItemsSourceProperty)
                .Register(x => x.Header, out HeaderProperty)
                .Register(x => x.HeaderTemplate, out HeaderTemplateProperty)
                .Register(x => x.HeaderPadding, out HeaderPaddingProperty)
                .Register(x => x.HeaderHeight, out HeaderHeightProperty, double.NaN)
                .Register(x => x.HeaderFontSize, out HeaderFontSizeProperty, 16d)
                .Register(x => x.BackCommand, out BackCommandProperty)
                .Register(x => x.IsBackButtonVisible, out IsBackButtonVisibleProperty, true);
        }
        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty HeaderProperty;
        public static readonly DependencyProperty HeaderTemplateProperty;
        public static readonly DependencyProperty HeaderPaddingProperty;
        public static readonly DependencyProperty HeaderHeightProperty;
        public static readonly DependencyProperty HeaderFontSizeProperty;
        public static readonly DependencyProperty BackCommandProperty;
        public static readonly DependencyProperty IsBackButtonVisibleProperty;

        /// <summary>
        /// Typed as object, so any collection or single value can be assigned. The template decides
        /// how it is shown.
        /// </summary>
        public object ItemsSource {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public string Header {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }
        public DataTemplate HeaderTemplate {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }
        public Thickness HeaderPadding {
            get { return (Thickness)GetValue(HeaderPaddingProperty); }
            set { SetValue(HeaderPaddingProperty, value); }
        }
        public double HeaderHeight {
            get { return (double)GetValue(HeaderHeightProperty); }
            set { SetValue(HeaderHeightProperty, value); }
        }
        public double HeaderFontSize {
            get { return (double)GetValue(HeaderFontSizeProperty); }
            set { SetValue(HeaderFontSizeProperty, value); }
        }
        public ICommand BackCommand {
            get { return (ICommand)GetValue(BackCommandProperty); }
            set { SetValue(BackCommandProperty, value); }
        }
        public bool IsBackButtonVisible {
            get { return (bool)GetValue(IsBackButtonVisibleProperty); }
            set { SetValue(IsBackButtonVisibleProperty, value); }
        }

        /// <summary>
        /// Null when the template has no PART_BackButton or that part is not a Button. Callers must
        /// check for null before using it.
        /// </summary>
        internal protected Button BackButton { get; protected set; }

        private const string PART_BackButton = "PART_BackButton";
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Read again on every template application, so replacing the template refreshes the
            // reference.
            BackButton = GetTemplateChild(PART_BackButton) as Button;
        }
        /// <summary>
        /// Supplies a peer specific to this pane instead of the default control peer.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer() {
            return new HamburgerSubMenuPaneAutomationPeer(this);
        }
    }
}
