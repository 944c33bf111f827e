using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension {
	public static class XRControlBindingExtensions {
		/// <summary>
		/// The property a field dropped on the control binds to, as its class names it; null for controls
		/// that take no binding.
		/// </summary>
		public static string GetDefaultBindablePropertyName(this XRControl control) {
			DefaultBindingPropertyAttribute attribute = (DefaultBindingPropertyAttribute)TypeDescriptor.GetAttributes(control)[typeof(DefaultBindingPropertyAttribute)];
			return attribute == null ? null : attribute.Name;
		}
	}

	/// <summary>
	/// Sets or clears a control's before-print expression or data binding for one property, replacing
	/// what was there, and redraws the control.
	/// </summary>
	public static class DataBindingHelper {
		const string BeforePrintEvent = "BeforePrint";
		public static void SetExpressionBindingAndInvalidate(XRControl control, ExpressionBinding expressionBinding, string propertyName) {
			RemoveExpressionBinding(control, expressionBinding.EventName, propertyName);
			control.ExpressionBindings.Add(new ExpressionBinding(expressionBinding.EventName, propertyName, expressionBinding.Expression));
			Invalidate(control);
		}
		public static void ClearExpressionBindingAndInvalidate(XRControl control, string propertyName) {
			RemoveExpressionBinding(control, BeforePrintEvent, propertyName);
			Invalidate(control);
		}
		public static void SetDataBindingAndInvalidate(XRControl control, XRBinding binding) {
			RemoveDataBinding(control, binding.PropertyName);
			control.DataBindings.Add(binding);
			Invalidate(control);
		}
		public static void ClearBindingAndInvalidate(XRControl control, string propertyName) {
			RemoveDataBinding(control, propertyName);
			Invalidate(control);
		}
		static void RemoveExpressionBinding(XRControl control, string eventName, string propertyName) {
			ExpressionBinding existing = control.ExpressionBindings[eventName, propertyName];
			if(existing != null)
				control.ExpressionBindings.Remove(existing);
		}
		static void RemoveDataBinding(XRControl control, string propertyName) {
			XRBinding existing = control.DataBindings[propertyName];
			if(existing != null)
				control.DataBindings.Remove(existing);
		}
		static void Invalidate(XRControl control) {
			ReportExtensions.XRControlInvalidator invalidator;
			if(ReportExtensions.XRControlInvalidator.GetInvalidator(control, out invalidator))
				invalidator.InvalidateDataBindings();
		}
	}
}
