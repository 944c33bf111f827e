namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
	/// <summary>
	/// A model that can tell whether it has a property, so that editors for the ones it lacks can be
	/// hidden.
	/// </summary>
	public interface ISupportHiddenProperties {
		bool ContainsProperty(string propertyName);
	}
}
