// Stands in for DevExpress.Xpf.WindowsUI.Internal owner support: an item's owner kept as an attached value, and
// the index update an item asks for when its placement changes.
using System.Windows;

namespace DevExpress.Xpf.WindowsUI.Internal
{
    public interface ISupportOwner<TOwner> where TOwner : class
    {
        TOwner Owner { get; set; }
    }

    public static class SupportOwnerExtensions
    {
        public static readonly DependencyProperty OwnerProperty =
            DependencyProperty.RegisterAttached("Owner", typeof(object), typeof(SupportOwnerExtensions));

        public static TOwner GetOwner<TOwner>(this ISupportOwner<TOwner> item) where TOwner : class
        {
            var d = item as DependencyObject;
            return d == null ? null : d.GetValue(OwnerProperty) as TOwner;
        }

        public static void SetOwner<TOwner>(this ISupportOwner<TOwner> item, TOwner owner) where TOwner : class
        {
            var d = item as DependencyObject;
            if (d != null) d.SetValue(OwnerProperty, owner);
        }

        /// <summary>
        /// Placement only decides where the owner draws the item (top or bottom list); with no drawing here the
        /// item keeps its place.
        /// </summary>
        public static void UpdateCollectionIndex(this IHamburgerMenuItem item)
        {
        }
    }
}
