/*
 * Defines the inheritable attached string property ExpressionPath, with accessor methods for
 * reading and writing it on any DependencyObject.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags.Native {
    public class ExpressionDataExtensions {
        #region DependencyProperty "ExpressionPath"
        public static readonly DependencyProperty ExpressionPathProperty;
        public static string GetExpressionPath(DependencyObject d) {
            return (string)d.GetValue(ExpressionPathProperty);
        }
        public static void SetExpressionPath(DependencyObject d, string value) {
            d.SetValue(ExpressionPathProperty, value);
        }
        static ExpressionDataExtensions() {
            var dProp = DependencyPropertyRegistrator<ExpressionDataExtensions>.New();
            // Registration happens in the static constructor, which runs before the accessors can
            // touch ExpressionPathProperty; the default is an empty string, and Inherits lets a
            // value set on an ancestor reach descendants that set none.
            dProp.RegisterAttached(d => GetExpressionPath(d), out ExpressionPathProperty, string.Empty, FrameworkPropertyMetadataOptions.Inherits);
        }
        #endregion DependencyProperty "ExpressionPath"
    }
}
