using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// The property a dotted path ends at, and the object that holds it. Both are null when any step of
	/// the path is missing.
	/// </summary>
	public sealed class PropertyData {
		PropertyData(PropertyDescriptor propertyDescriptor, object component) {
			PropertyDescriptor = propertyDescriptor;
			Component = component;
		}
		public PropertyDescriptor PropertyDescriptor { get; private set; }
		public object Component { get; private set; }

		/// <summary>
		/// Walks the path from the component: each step but the last reads a property's value, so
		/// "MultiColumn.Mode" gives the Mode property with the MultiColumn object as its component.
		/// </summary>
		public static PropertyData GetPropertyData(object component, string path) {
			object current = component;
			PropertyDescriptor property = null;
			string[] names = (path ?? string.Empty).Split('.');
			for(int i = 0; i < names.Length; i++) {
				if(current == null)
					return new PropertyData(null, null);
				property = TypeDescriptor.GetProperties(current)[names[i]];
				if(property == null)
					return new PropertyData(null, null);
				if(i < names.Length - 1)
					current = property.GetValue(current);
			}
			return new PropertyData(property, current);
		}
	}
}
