using System;
using System.Runtime.CompilerServices;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ReportExtensions {
		/// <summary>
		/// Redraws the diagram item of one report control after its bindings change. The item registers
		/// itself for its control; a control no item shows has no invalidator.
		/// </summary>
		public class XRControlInvalidator {
			static readonly ConditionalWeakTable<XRControl, XRControlInvalidator> invalidators = new ConditionalWeakTable<XRControl, XRControlInvalidator>();
			readonly Action invalidate;
			XRControlInvalidator(Action invalidate) {
				this.invalidate = invalidate;
			}
			public static void Register(XRControl control, Action invalidate) {
				invalidators.Remove(control);
				invalidators.Add(control, new XRControlInvalidator(invalidate));
			}
			public static bool GetInvalidator(XRControl control, out XRControlInvalidator invalidator) {
				return invalidators.TryGetValue(control, out invalidator);
			}
			public void InvalidateDataBindings() {
				invalidate();
			}
		}

		/// <summary>
		/// A data source member that a field list node binds to, turned into a control's data binding on
		/// demand.
		/// </summary>
		public class BindingData {
			public BindingData(object dataSource, string dataMember) {
				DataSource = dataSource;
				DataMember = dataMember;
			}
			public object DataSource { get; private set; }
			public string DataMember { get; private set; }
			public XRBinding GetXRBinding(string propertyName) {
				return new XRBinding(propertyName, DataSource, DataMember);
			}
		}
	}
}
