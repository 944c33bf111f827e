/*
 * Exposes a report control's expression bindings for one event as string properties that a
 * property grid can read and edit. ExpressionPropertiesHelper turns the control's browsable
 * properties into entries: writable simple-typed ones directly, and object-typed ones as groups
 * that EnumChildProperties expands into dotted paths. Every descriptor reads and writes the
 * control's shared ExpressionBindings list, matching entries by event name and property path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	/// <summary>
	/// One expression of a control: the expression binding of PropertyPath for EventName, kept in the
	/// control's expression bindings. The value is the expression text; an empty value removes the
	/// binding.
	/// </summary>
	public abstract class ExpressionPropertyDescriptor : PropertyDescriptor {
		readonly string eventName;
		readonly string propertyPath;
		readonly IList<ExpressionBinding> expressionBindings;
		protected ExpressionPropertyDescriptor(string eventName, string propertyPath, string name, Attribute[] attributes, IList<ExpressionBinding> expressionBindings)
			: base(name, attributes) {
			this.eventName = eventName;
			this.propertyPath = propertyPath;
			this.expressionBindings = expressionBindings;
		}
		public string EventName { get { return eventName; } }
		public string PropertyPath { get { return propertyPath; } }
		public IList<ExpressionBinding> ExpressionBindings { get { return expressionBindings; } }
		public override Type PropertyType { get { return typeof(string); } }
		public override bool IsReadOnly { get { return false; } }

		/// <summary>
		/// The last step of a property path: "Font.Size" gives "Size".
		/// </summary>
		protected static string GetName(string propertyPath) {
			// With no dot, LastIndexOf gives -1, so the whole path comes back: "Text" gives
			// "Text".
			return propertyPath.Substring(propertyPath.LastIndexOf('.') + 1);
		}
		ExpressionBinding FindBinding() {
			// The match needs both the event and the full path, so the same path under two events
			// gives two separate bindings. If the list holds duplicates, only the first is used.
			return expressionBindings.FirstOrDefault(x => x.EventName == eventName && x.PropertyName == propertyPath);
		}
		public override object GetValue(object component) {
			ExpressionBinding binding = FindBinding();
			// An unbound property reads as an empty string, which SetValue treats as a removal.
			return binding == null ? string.Empty : binding.Expression;
		}
		public override void SetValue(object component, object value) {
			// A value that is not a string becomes null here, so it removes the binding just as an
			// empty one does.
			string expression = value as string;
			ExpressionBinding binding = FindBinding();
			if(string.IsNullOrEmpty(expression)) {
				if(binding != null)
					expressionBindings.Remove(binding);
			} else if(binding != null)
				binding.Expression = expression;
			else
				expressionBindings.Add(new ExpressionBinding(eventName, propertyPath, expression));
			// Raised on every path, even when there was nothing to remove.
			OnValueChanged(component, EventArgs.Empty);
		}
		/// <summary>
		/// Reset and serialization apply only while a binding exists. ResetValue passes null, which
		/// removes the binding.
		/// </summary>
		public override bool CanResetValue(object component) { return FindBinding() != null; }
		public override void ResetValue(object component) { SetValue(component, null); }
		public override bool ShouldSerializeValue(object component) { return FindBinding() != null; }
	}

	/// <summary>
	/// Builds the expression entries of a control for one event: one entry per browsable, writable
	/// property of a simple type, and one group entry per browsable object property that has such
	/// properties of its own (its children come from EnumChildProperties).
	/// </summary>
	static class ExpressionPropertiesHelper {
		internal static IEnumerable<PropertyDescriptor> GetExpressions(XRControl control, string eventName) {
			if(control == null)
				yield break;
			Type controlType = control.GetType();
			foreach(PropertyDescriptor property in TypeDescriptor.GetProperties(control)) {
				if(!property.IsBrowsable)
					continue;
				// A writable simple property becomes a leaf entry with no children. A read-only
				// simple property is skipped and never grouped.
				if(IsSimple(property.PropertyType)) {
					if(!property.IsReadOnly)
						yield return new ExpressionEditPropertyDescriptor(controlType, property.PropertyType, property.Name, property.DisplayName, eventName, Enumerable.Empty<string>(), control.ExpressionBindings);
					continue;
				}
				// An object-typed property becomes a group only if its type has at least one
				// browsable, writable, simple property; otherwise it is dropped.
				List<string> children = GetBindableProperties(property.PropertyType).ToList();
				if(children.Any())
					yield return new ExpressionEditPropertyDescriptor(controlType, property.PropertyType, property.Name, property.DisplayName, eventName, children, control.ExpressionBindings);
			}
		}
		internal static IEnumerable<ExpressionEditPropertyDescriptor> EnumChildProperties(ExpressionEditPropertyDescriptorBase property, IEnumerable<string> propertyNames) {
			foreach(string name in propertyNames) {
				// The group "Font" with the child "Size" gives the path "Font.Size", and
				// GetPropertyType resolves that path's type from the component type.
				string path = property.PropertyPath + "." + name;
				yield return new ExpressionEditPropertyDescriptor(property.RealComponentType, GetPropertyType(property.RealComponentType, path), path, name, property.EventName, Enumerable.Empty<string>(), property.ExpressionBindings);
			}
		}
		static IEnumerable<string> GetBindableProperties(Type type) {
			return TypeDescriptor.GetProperties(type).Cast<PropertyDescriptor>()
				.Where(x => x.IsBrowsable && !x.IsReadOnly && IsSimple(x.PropertyType))
				.Select(x => x.Name);
		}
		static Type GetPropertyType(Type type, string path) {
			foreach(string name in path.Split('.')) {
				// Once a step is not found, type stays null for every later step, so an unknown
				// name anywhere in the path yields null.
				PropertyDescriptor property = type == null ? null : TypeDescriptor.GetProperties(type)[name];
				type = property == null ? null : property.PropertyType;
			}
			return type;
		}
		static bool IsSimple(Type type) {
			// Nullable wrappers are unwrapped first, so int? counts as simple just like int.
			type = Nullable.GetUnderlyingType(type) ?? type;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(System.Drawing.Color);
		}
	}
}
