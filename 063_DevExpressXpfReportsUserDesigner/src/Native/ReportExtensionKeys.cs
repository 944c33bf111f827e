/*
 * Holds a shared string key constant whose value matches its name.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class ReportExtensionKeys {
		public const string WizardContextKey = "WizardContextKey";
	}
}
