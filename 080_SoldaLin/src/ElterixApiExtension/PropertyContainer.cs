using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ElterixApiExtension
{
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>A value about to be set on a property of a container.</summary>
	public class PropertySpecEventArgs : EventArgs
	{
		public PropertySpecEventArgs(PropertySpec property, object val)
		{
			Property = property;
			Value = val;
		}

		public PropertySpec Property { get; private set; }
		public object Value { get; set; }
	}

	/// <summary>
	/// A property the grid shows: its name, category, type, whether it is read-only, its value, and
	/// how a new value is written back to the object it comes from.
	/// </summary>
	public class PropertySpec
	{
		public PropertySpec(string name, string category, Type type, bool readOnly, object value, Action<object> apply)
		{
			Name = name;
			Category = category;
			Type = type;
			ReadOnly = readOnly;
			Value = value;
			Apply = apply;
		}

		public string Name { get; private set; }
		public string Category { get; private set; }
		public string Description { get; set; }
		public Type Type { get; private set; }
		public bool ReadOnly { get; private set; }
		public object Value { get; set; }
		public Action<object> Apply { get; private set; }
	}

	/// <summary>The properties of one kind that an object gives the grid.</summary>
	public class PropertyTable
	{
		public PropertyTable()
		{
			Properties = new List<PropertySpec>();
		}

		public List<PropertySpec> Properties { get; private set; }
	}

	/// <summary>
	/// An object for the property grid made of property specs. Values set in the grid are kept until
	/// ApplyChanges writes them back to their objects (the pane does it inside a host action).
	/// </summary>
	public class PropertyContainer : ICustomTypeDescriptor
	{
		private static readonly List<KeyValuePair<PropertySpec, object>> s_Pending = new List<KeyValuePair<PropertySpec, object>>();
		protected readonly List<PropertySpec> m_Properties = new List<PropertySpec>();

		public PropertyContainer()
		{
			// A new container shows a new selection: values set for the former one and never applied are dropped.
			s_Pending.Clear();
		}

		/// <summary>Raised before a value set in the grid is kept.</summary>
		public event PropertySpecEventHandler BeforeSetValue;

		public IList<PropertySpec> Properties
		{
			get { return m_Properties; }
		}

		/// <summary>Writes the values set since the last call back to their objects, in the order they were set.</summary>
		public static void ApplyChanges()
		{
			List<KeyValuePair<PropertySpec, object>> pending = new List<KeyValuePair<PropertySpec, object>>(s_Pending);
			s_Pending.Clear();
			foreach (KeyValuePair<PropertySpec, object> change in pending)
			{
				change.Key.Apply(change.Value);
			}
		}

		protected void SetValue(PropertySpec spec, object value)
		{
			PropertySpecEventArgs e = new PropertySpecEventArgs(spec, value);
			if (BeforeSetValue != null)
			{
				BeforeSetValue(this, e);
			}
			spec.Value = e.Value;
			s_Pending.Add(new KeyValuePair<PropertySpec, object>(spec, e.Value));
		}

		private class SpecDescriptor : PropertyDescriptor
		{
			private readonly PropertySpec m_Spec;

			public SpecDescriptor(PropertySpec spec)
				: base(spec.Name, new Attribute[] { new CategoryAttribute(spec.Category), new DescriptionAttribute(spec.Description ?? ""), new ReadOnlyAttribute(spec.ReadOnly) })
			{
				m_Spec = spec;
			}

			public override Type ComponentType { get { return typeof(PropertyContainer); } }
			public override bool IsReadOnly { get { return m_Spec.ReadOnly; } }
			public override Type PropertyType { get { return m_Spec.Type; } }
			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			public override bool ShouldSerializeValue(object component) { return false; }

			public override object GetValue(object component)
			{
				PropertySpec spec = SpecOf(component);
				return spec == null ? null : spec.Value;
			}

			public override void SetValue(object component, object value)
			{
				PropertySpec spec = SpecOf(component);
				if (spec != null)
				{
					((PropertyContainer)component).SetValue(spec, value);
				}
				OnValueChanged(component, EventArgs.Empty);
			}

			/// <summary>The spec of this name in the container (several selected objects share a descriptor by name).</summary>
			private PropertySpec SpecOf(object component)
			{
				PropertyContainer container = component as PropertyContainer;
				return container == null ? null : container.m_Properties.Contains(m_Spec) ? m_Spec
					: container.m_Properties.FirstOrDefault(p => p.Name == m_Spec.Name && p.Category == m_Spec.Category);
			}
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(m_Properties.Select(p => (PropertyDescriptor)new SpecDescriptor(p)).ToArray());
		}

		public PropertyDescriptorCollection GetProperties() { return GetProperties(null); }
		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
	}
}
