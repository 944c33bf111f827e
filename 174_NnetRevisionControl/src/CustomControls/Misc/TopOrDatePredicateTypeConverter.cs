/*
 * Lets a property grid expand a predicate into its properties. The properties come from the
 * value's runtime type, so each predicate class shows its own fields.
 */
using System;
using System.ComponentModel;

namespace NnetRevisionControl.CustomControls.Misc
{
	public class TopOrDatePredicateTypeConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			return TypeDescriptor.GetProperties(value.GetType());
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
	}
}
