// Stands in for the DevExpress.Xpf.WindowsUI hamburger-menu button bases and special bar elements: a button knows
// its owner; a navigation button is selectable and reports its click to its owner's selection.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.WindowsUI.Internal;

namespace DevExpress.Xpf.WindowsUI
{
    public class HamburgerMenuButtonBase<TOwner> : ButtonBase, ISupportOwner<TOwner>, IVisualItem where TOwner : class
    {
        private TOwner _owner;

        public TOwner Owner
        {
            get { return _owner; }
            set
            {
                var oldOwner = _owner;
                if (ReferenceEquals(oldOwner, value)) return;
                _owner = value;
                OnOwnerChanged(oldOwner);
            }
        }

        protected virtual void OnOwnerChanged(TOwner oldOwner)
        {
        }

        UIElement IVisualItem.Visual { get { return this; } }
    }

    public class HamburgerMenuNavigationButton<TOwner> : HamburgerMenuButtonBase<TOwner>, ISelectableHamburgerMenuItem where TOwner : class
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(HamburgerMenuNavigationButton<TOwner>),
            new FrameworkPropertyMetadata(false, (d, e) => ((HamburgerMenuNavigationButton<TOwner>)d).OnIsSelectedChanged((bool)e.NewValue)));
        public static readonly DependencyProperty CompactModeVisibilityProperty = DependencyProperty.Register("CompactModeVisibility", typeof(HamburgerItemCompactModeVisibility), typeof(HamburgerMenuNavigationButton<TOwner>),
            new FrameworkPropertyMetadata(HamburgerItemCompactModeVisibility.Auto));
        public static readonly DependencyProperty SelectOnClickProperty = DependencyProperty.Register("SelectOnClick", typeof(bool), typeof(HamburgerMenuNavigationButton<TOwner>),
            new FrameworkPropertyMetadata(true));

        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        public HamburgerItemCompactModeVisibility CompactModeVisibility { get { return (HamburgerItemCompactModeVisibility)GetValue(CompactModeVisibilityProperty); } set { SetValue(CompactModeVisibilityProperty, value); } }

        public bool SelectOnClick { get { return (bool)GetValue(SelectOnClickProperty); } set { SetValue(SelectOnClickProperty, value); } }

        /// <summary>
        /// SelectOnClick is not read here, so every click reaches the owner, whereas DevExpress
        /// does not select a clicked item whose SelectOnClick is false.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();
            var selection = Owner as ISupportSelection;
            if (selection != null) selection.OnItemClick(this);
        }

        private void OnIsSelectedChanged(bool isSelected)
        {
            var selection = Owner as ISupportSelection;
            if (selection != null) selection.UpdateSelection(this, isSelected);
        }
    }

    public class HamburgerMenuEmptySpaceBar : Button
    {
    }

    public class HamburgerMenuBottomBarSeparator : Control
    {
    }
}
