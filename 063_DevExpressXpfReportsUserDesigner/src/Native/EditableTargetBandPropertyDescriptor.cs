/*
 * Exposes a fixed-name EditableTargetBand property of SortingOptions type to the property grid as
 * a non-expandable row whose editor comes from a themed template.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    class EditableTargetBandPropertyDescriptor : NonExpandablePropertyDescriptor<DevExpress.XtraReports.UI.SortingOptions> {
        public override string Name { get { return "EditableTargetBand"; } }
        protected override IEnumerable<System.Attribute> GetAdditionalAttributes() {
            return new[] {
                new PropertyGridEditorAttribute() {
                    // Template lookup goes by this exact key, so it has to stay in step with the
                    // theme resource of that name.
                    TemplateKey = new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_EditableTargetBand_PropertyGridEditor")
                }
            };
        }
    }
}
