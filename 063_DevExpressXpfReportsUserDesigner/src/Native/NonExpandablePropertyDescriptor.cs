using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// Shows the component's property of type T as one entry with a plain converter, so the grid does
	/// not expand it into nested properties. Derived classes add attributes (such as an editor template)
	/// through GetAdditionalAttributes.
	/// </summary>
	public abstract class NonExpandablePropertyDescriptor<T> : PropertyDescriptor {
		protected NonExpandablePropertyDescriptor()
			: base(typeof(T).Name, null) { }
		public override Type ComponentType { get { return typeof(object); } }
		public override Type PropertyType { get { return typeof(T); } }
		public override bool IsReadOnly { get { return false; } }
		public override TypeConverter Converter { get { return new TypeConverter(); } }
		protected virtual IEnumerable<Attribute> GetAdditionalAttributes() {
			return Enumerable.Empty<Attribute>();
		}
		protected override void FillAttributes(IList attributeList) {
			base.FillAttributes(attributeList);
			foreach(Attribute attribute in GetAdditionalAttributes())
				attributeList.Add(attribute);
		}
		static PropertyDescriptor FindProperty(object component) {
			return component == null ? null : TypeDescriptor.GetProperties(component).Cast<PropertyDescriptor>().FirstOrDefault(x => x.PropertyType == typeof(T));
		}
		public override object GetValue(object component) {
			PropertyDescriptor property = FindProperty(component);
			return property == null ? null : property.GetValue(component);
		}
		public override void SetValue(object component, object value) {
			PropertyDescriptor property = FindProperty(component);
			if(property != null)
				property.SetValue(component, value);
		}
		public override bool CanResetValue(object component) { return false; }
		public override void ResetValue(object component) { }
		public override bool ShouldSerializeValue(object component) { return false; }
	}
}
