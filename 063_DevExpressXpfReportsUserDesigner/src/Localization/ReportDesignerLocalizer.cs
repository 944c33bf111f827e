using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.Localization {
	/// <summary>
	/// The designer's captions by id. Ids with no caption of their own come back as their names.
	/// </summary>
	public static class ReportDesignerLocalizer {
		static readonly Dictionary<ReportDesignerStringId, string> strings = new Dictionary<ReportDesignerStringId, string> {
			{ ReportDesignerStringId.ExpressionEditor_Fields_Caption, "Fields" }
		};
		public static string GetString(ReportDesignerStringId id) {
			string value;
			return strings.TryGetValue(id, out value) ? value : id.ToString();
		}
	}
}
