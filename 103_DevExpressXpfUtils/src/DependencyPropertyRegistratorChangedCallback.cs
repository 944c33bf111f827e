/*
 * Two generic delegate shapes for dependency-property callbacks, typed by owner and value: one
 * receives old and new values, one returns a coerced value.
 */
using System.Windows;
namespace DevExpress.Xpf.Utils {
	public delegate void DependencyPropertyRegistratorChangedCallback<in TOwnerType, in TPropertyType>(TOwnerType d, TPropertyType oldValue, TPropertyType newValue) where TOwnerType : DependencyObject;
	public delegate object DependencyPropertyRegistratorCoerceCallback<in TOwnerType, in TPropertyType>(TOwnerType d, TPropertyType value) where TOwnerType : DependencyObject;
}
