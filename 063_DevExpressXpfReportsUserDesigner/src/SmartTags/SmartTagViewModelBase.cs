/*
 * Base for smart-tag view models. It resolves property paths against the diagram's selection model
 * through PropertyData, then reads or writes through the returned descriptor on the returned
 * component. A path that cannot be resolved reads as null and ignores writes. Subscribing relays
 * selection changes as property-change notifications.
 */
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    public class SmartTagViewModelBase : ViewModelBase, ISupportHiddenProperties {
        readonly XtraReportDiagramItem reportModel;
        public SmartTagViewModelBase(XtraReportDiagramItem reportModel) {
            this.reportModel = reportModel;
        }
        public XtraReportDiagramItem ReportModel {
            get { return reportModel; }
        }

        public bool ContainsProperty(string propertyName) {
            // Reports whether the path resolves to a descriptor on the current selection.
            PropertyData data = PropertyData.GetPropertyData(reportModel.Diagram.SelectionModel, propertyName);
            return (data.PropertyDescriptor != null);
        }

        protected void SetPropertyValue(string path, object value) {
            PropertyData data = PropertyData.GetPropertyData(reportModel.Diagram.SelectionModel, path);
            if(data.PropertyDescriptor == null) 
                return;
            data.PropertyDescriptor.SetValue(data.Component, value);
        }

        protected object GetPropertyValue(string path) {
            PropertyData data = PropertyData.GetPropertyData(reportModel.Diagram.SelectionModel, path);
            if(data.PropertyDescriptor == null) 
                return null;
            return data.PropertyDescriptor.GetValue(data.Component);
        }

        void OnSelectionPropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Any change on the selection is relayed with no property names, not mapped to the
            // property that changed.
            RaisePropertiesChanged();
        }

        internal void SubscribeToPropertiesChanged() {
            // The selection model's event keeps this view model referenced, so every subscribe
            // must be paired with UnSubscribeFromPropertiesChanged.
            reportModel.Diagram.SelectionModel.PropertyChanged += OnSelectionPropertyChanged;
        }
        internal void UnSubscribeFromPropertiesChanged() {
            reportModel.Diagram.SelectionModel.PropertyChanged -= OnSelectionPropertyChanged;
        }
    }
}
