/*
 * Builds the root entry of the expression section in the report designer's property grid: a
 * descriptor whose value is an empty placeholder and whose type converter expands it into
 * per-control expression descriptors. The grid asks the converter for child properties. The
 * converter reads the edited diagram item from the context and hands its XRControl and the root
 * property's name to ExpressionPropertiesHelper.GetExpressions. ExpressionPropertyAttribute tags
 * these descriptors, with IsRootProperty set only on the root.
 */
using System;
using System.Linq;
using System.Globalization;
using System.ComponentModel;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    /// <summary>
    /// Shared base for grouping rows: writes, resets and serialization are all no-ops, so a group
    /// row holds no editable value of its own; subclasses supply PropertyType and GetValue.
    /// </summary>
    public abstract class ExpressionGroupPropertyDescriptorBase : PropertyDescriptor {
        public ExpressionGroupPropertyDescriptorBase(string name, System.Attribute[] attributes)
            : base(name, attributes) {}
        public override Type ComponentType { get { return typeof(XRControl); } }
        public override bool IsReadOnly { get { return false; } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { }
        public override bool ShouldSerializeValue(object component) { return false; }
    }

    public class ExpressionPropertyAttribute : Attribute {
        public bool IsRootProperty { get; private set; }
        public Type ResultType { get; private set; }
        public ExpressionPropertyAttribute(bool isRootProperty = false, Type resultType = null) {
            IsRootProperty = isRootProperty;
            ResultType = resultType;
        }
    }

    public class RootExpressionPropertyDescriptor : ExpressionGroupPropertyDescriptorBase {
        /// <summary>
        /// One placeholder instance serves every component; it carries no data and only gives the
        /// converter something to expand.
        /// </summary>
        readonly RootExpressionObject defaultValue = new RootExpressionObject();
        public override Type PropertyType { get { return typeof(RootExpressionObject); } }
        public RootExpressionPropertyDescriptor(string name)
            : base(name, GetAttributes(name)) {}
        public override object GetValue(object component) { return defaultValue; }
        static System.Attribute[] GetAttributes(string propertyName) {
            return new System.Attribute[] {
                new ExpressionPropertyAttribute(isRootProperty: true),
                new TypeConverterAttribute(typeof(RootExpressionPropertyConverter)),
                new PropertyGridEditorAttribute() {
                    TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_RootExpression_PropertyGridEditor")
                }
            };
        }
        internal class RootExpressionObject {}

        public class RootExpressionPropertyConverter : TypeConverter {
            public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) { return true; }
            public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType) { return true; }
            /// <summary>
            /// Any source type is accepted and yields a fresh placeholder, while ConvertTo returns
            /// an empty string so the group row shows no text.
            /// </summary>
            public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value) { return new RootExpressionObject(); }
            public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) { return String.Empty; }
            public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) { return true; }
            public override PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
                // The descriptor's own name picks which expressions to list; context.Instance is
                // cast directly, so an instance that is not an IXRDiagramItem throws, and an item
                // whose XRObject is not an XRControl passes null on.
                string propertyTargetName = context.PropertyDescriptor.Name;
                XRControl xrControl = ((IXRDiagramItem)context.Instance).XRObject as XRControl;
                return new PropertyDescriptorCollection(ExpressionPropertiesHelper.GetExpressions(xrControl, propertyTargetName).ToArray());
            }
        }
    }
}
