using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.WindowsUI.Internal;

namespace DevExpress.Xpf.WindowsUI {
    /// <summary>
    /// An item of a HamburgerSubMenu: whether it also shows in the sub-menu's preview list, the sub-menu that owns
    /// it, and the button that stands for it in that preview list.
    /// </summary>
    public interface IHamburgerSubMenuItem {
        bool ShowInPreview { get; }
        HamburgerSubMenu Owner { get; }
        HamburgerSubMenuPreviewNavigationButton PreviewItem { get; }
    }

    /// <summary>
    /// The default sub-menu item: a selectable navigation button that tells its sub-menu when it joins or leaves the
    /// preview list.
    /// </summary>
    public class HamburgerSubMenuNavigationButton : HamburgerMenuNavigationButton<HamburgerSubMenu>, IHamburgerSubMenuItem {
        public static readonly DependencyProperty ShowInPreviewProperty = DependencyProperty.Register("ShowInPreview", typeof(bool), typeof(HamburgerSubMenuNavigationButton),
            new FrameworkPropertyMetadata(false, (d, e) => ((HamburgerSubMenuNavigationButton)d).OnShowInPreviewChanged()));
        HamburgerSubMenuPreviewNavigationButton previewItem;

        public bool ShowInPreview {
            get { return (bool)GetValue(ShowInPreviewProperty); }
            set { SetValue(ShowInPreviewProperty, value); }
        }
        public HamburgerSubMenuPreviewNavigationButton PreviewItem {
            get { return previewItem ?? (previewItem = new HamburgerSubMenuPreviewNavigationButton(this)); }
        }
        protected override void OnOwnerChanged(HamburgerSubMenu oldOwner) {
            base.OnOwnerChanged(oldOwner);
            if(oldOwner != null)
                oldOwner.RemovePreviewItem(this);
            OnShowInPreviewChanged();
        }
        void OnShowInPreviewChanged() {
            if(Owner != null)
                Owner.OnItemShowInPreviewChanged(this);
        }
    }
}

namespace DevExpress.Xpf.WindowsUI.Internal {
    /// <summary>
    /// The button that stands for a sub-menu item in the preview list: it shows the item's content, and a click on
    /// it is a click on the item.
    /// </summary>
    public class HamburgerSubMenuPreviewNavigationButton : Button {
        public HamburgerSubMenuPreviewNavigationButton(IHamburgerSubMenuItem owner) {
            Owner = owner;
            var element = owner as ContentControl;
            if(element != null)
                Content = element.Content;
        }
        public IHamburgerSubMenuItem Owner { get; private set; }
        protected override void OnClick() {
            base.OnClick();
            var item = Owner as ISelectable;
            var selection = Owner.Owner as ISupportSelection;
            if(item != null && selection != null)
                selection.OnItemClick(item);
        }
    }

    /// <summary>
    /// The "more" button of a sub-menu: it opens the sub-menu's fly-out with all its items.
    /// </summary>
    public class HamburgerSubMenuMoreButton : HamburgerMenuButtonBase<HamburgerSubMenu> {
        protected override void OnClick() {
            base.OnClick();
            if(Owner != null)
                Owner.ShowFlyout();
        }
    }
}
