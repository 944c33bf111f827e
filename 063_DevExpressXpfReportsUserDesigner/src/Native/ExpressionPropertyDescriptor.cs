/*
 * Describes the editable expression rows of the report designer's property grid and the grouping
 * rows above them. ExpressionEditPropertyDescriptorBase fixes the attributes and converter at
 * construction. A row with no browsable child property names becomes a leaf with an expression
 * editor and an optional validator. A row with names is expanded through its converter into child
 * descriptors from ExpressionPropertiesHelper.EnumChildProperties. After each write the owning
 * control's data bindings are invalidated. The two subclasses only pick a constructor: one for a
 * property path, one for a named scope.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.Expressions.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Data.Filtering;
using System.Reflection;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    abstract class ExpressionEditPropertyDescriptorBase : ExpressionPropertyDescriptor {
        readonly ExpressionEditPropertyConverter converter;
        readonly Type realComponentType;
        /// <summary>
        /// ComponentType reports this private empty type instead of the real control type, which is
        /// kept separately in RealComponentType.
        /// </summary>
        class ExpressionBindingObject { }
        public override Type ComponentType { get { return typeof(ExpressionBindingObject); } }
        public Type RealComponentType {
            get { return realComponentType; }
        }
        public override TypeConverter Converter { get { return converter; } }
        protected ExpressionEditPropertyDescriptorBase(Type realComponentType, Type resultType, string propertyPath, string displayName, string eventName, IEnumerable<string> browsableProperties, IList<ExpressionBinding> expressionBindings)
            : base(eventName, propertyPath, eventName + GetName(propertyPath), GetAttributes(eventName, displayName, browsableProperties, resultType), expressionBindings) {
            this.realComponentType = realComponentType;
            converter = new ExpressionEditPropertyConverter(this, browsableProperties);
        }
        protected ExpressionEditPropertyDescriptorBase(Type realComponentType, string scopeName, string eventName, IEnumerable<string> browsableProperties, IList<ExpressionBinding> expressionBindings)
            : base(eventName, "", scopeName, GetAttributes(eventName, "", browsableProperties), expressionBindings) {
            this.realComponentType = realComponentType;
            converter = new ExpressionEditPropertyConverter(this, browsableProperties);
        }
        public override void SetValue(object component, object value) {
            // The stored value is updated first, then the control's data bindings are invalidated;
            // if the component is not an XRControlDiagramItem or no invalidator is obtained, the
            // null-tolerant Return/Do chain skips the invalidation.
            base.SetValue(component, value);
            XRControl control = (component as XRControlDiagramItem).Return(x => x.XRObject, () => null);
            ReportExtensions.XRControlInvalidator invaldiator = null;
            control.Do(x => XRControlInvalidator.GetInvalidator(x, out invaldiator));
            invaldiator.Do(x => x.InvalidateDataBindings());
        }
        static Attribute[] GetAttributes(string eventName, string displayName, IEnumerable<string> browsableProperties, Type resultType = null) {
            List<Attribute> attributes = new List<Attribute>() {
                new ExpressionPropertyAttribute(resultType: resultType),
                new CategoryAttribute(eventName),
                new DisplayNameAttribute(displayName),
                new DefaultValueAttribute(String.Empty)
            };
            // Leaves only: a row with child names is edited through its children, so it gets
            // neither the validator nor the expression editor template.
            if(!browsableProperties.Any()) {
                CreateValidationAttribute().Do(x => attributes.Add(x));
                attributes.Add(new PropertyGridEditorAttribute() {
                    TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ExpressionBinding_PropertyGridEditor")
                });
                return attributes.ToArray();
            } else
                return attributes.ToArray();
        }
        static private System.Attribute CreateValidationAttribute() {
            Assembly mvvm = typeof(ViewModelSource).Assembly;
            // The validation attribute type is looked up by name in the MVVM assembly; if it is
            // not found, null comes back and the caller's Do adds nothing.
            Type customValidationAttributeType = mvvm.GetType("DevExpress.Mvvm.Native.CustomValidationAttribute");
            return customValidationAttributeType.Return(
                x => (System.Attribute)Activator.CreateInstance(x, new object[] { expressionValidation, null }),
                () => null);
        }
        /// <summary>
        /// Null or empty text counts as valid, meaning no expression; otherwise the text must parse
        /// to a non-null criteria, and any exception during parsing or the check yields false.
        /// </summary>
        static readonly Func<object, bool> expressionValidation = (val) => {
            string strQuery = val as string;
            if(string.IsNullOrEmpty(strQuery))
                return true;
            try {
                CriteriaOperator where = CriteriaOperator.TryParse(strQuery);
                return !where.Equals(null);
            } catch {
                return false;
            }
        };

        class ExpressionEditPropertyConverter : TypeConverter {
            readonly IEnumerable<string> propertyNames;
            readonly ExpressionEditPropertyDescriptorBase property;
            public ExpressionEditPropertyConverter(ExpressionEditPropertyDescriptorBase property, IEnumerable<string> propertyNames) {
                this.property = property;
                this.propertyNames = propertyNames;
            }
            /// <summary>
            /// Expansion is offered exactly when browsable names were given, matching the leaf test
            /// in GetAttributes, and GetProperties builds a new child collection on each request.
            /// </summary>
            public override bool GetPropertiesSupported(System.ComponentModel.ITypeDescriptorContext context) {
                return propertyNames.Any();
            }
            public override PropertyDescriptorCollection GetProperties(System.ComponentModel.ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
                IEnumerable<ExpressionEditPropertyDescriptor> properties = ExpressionPropertiesHelper.EnumChildProperties(property, propertyNames);
                return new PropertyDescriptorCollection(properties.ToArray());
            }
        }
    }
    class ExpressionEditPropertyDescriptor : ExpressionEditPropertyDescriptorBase {
        public const string BeforePrintText = "BeforePrintText";
        public ExpressionEditPropertyDescriptor(Type realComponentType, Type resultType, string propertyPath, string displayName, string eventName, IEnumerable<string> browsableProperties, IList<ExpressionBinding> expressionBindings)
            : base(realComponentType, resultType, propertyPath, displayName, eventName, browsableProperties, expressionBindings) {
        }
    }
    class ExpressionScopePropertyDescriptor : ExpressionEditPropertyDescriptorBase {
        public ExpressionScopePropertyDescriptor(Type realComponentType, string scopeName, string eventName, IEnumerable<string> browsableProperties, IList<ExpressionBinding> expressionBindings)
            : base(realComponentType, scopeName, eventName, browsableProperties, expressionBindings) {
        }
    }
}
