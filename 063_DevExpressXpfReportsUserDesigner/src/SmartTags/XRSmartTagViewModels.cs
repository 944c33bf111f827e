/*
 * Defines the smart tag view models for individual report controls, for shapes and for sub-bands.
 * Each wraps an XtraReportDiagramItem through SmartTagViewModelBase and exposes untyped properties
 * whose accessors forward a path string to GetPropertyValue or SetPropertyValue. For bound values
 * such as barcode and label text, gauge values and picture images, the constructor reads
 * ReportModel.DataBindingMode once and stores the matching path in a readonly field, so an
 * existing instance keeps that path if the mode later changes. A few setters raise PropertyChanged
 * themselves after writing.
 */
using DevExpress.Internal;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraPrinting.Shape.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.SmartTags {
    /// <summary>
    /// Smart tag model for a shape control that also carries the RotatedShape given at
    /// construction; the template selectors read it to decide which of the editors below are shown.
    /// </summary>
    public class ShapePropertiesModel : SmartTagViewModelBase {
        readonly RotatedShape shape;
        public ShapePropertiesModel(XtraReportDiagramItem reportModel, RotatedShape shape) : base(reportModel) {
            this.shape = shape;
        }
        /// <summary>
        /// The selectors test this wrapper's inner Shape property, so the concrete shape type there
        /// drives which editor template appears.
        /// </summary>
        public RotatedShape Shape { get { return shape; } }
        public object FillColor {
            get { return GetPropertyValue("FillColor"); }
            set { SetPropertyValue("FillColor", value); }
        }
        /// <summary>
        /// These accessors exist for every shape kind; the class does no filtering, and
        /// SmartTagShapePropertiesTemplateSelector picks which group of them is shown for the
        /// current shape.
        /// </summary>
        public object Fillet {
            get { return GetPropertyValue("Shape.Fillet"); }
            set { SetPropertyValue("Shape.Fillet", value); }
        }
        public object ArrowHeight {
            get { return GetPropertyValue("Shape.ArrowHeight"); }
            set { SetPropertyValue("Shape.ArrowHeight", value); }
        }
        public object ArrowWidth {
            get { return GetPropertyValue("Shape.ArrowWidth"); }
            set { SetPropertyValue("Shape.ArrowWidth", value); }
        }
        public object NumberOfSides {
            get { return GetPropertyValue("Shape.NumberOfSides"); }
            set { SetPropertyValue("Shape.NumberOfSides", value); }
        }
        public object StarPointCount {
            get { return GetPropertyValue("Shape.StarPointCount"); }
            set { SetPropertyValue("Shape.StarPointCount", value); }
        }
        public object Concavity {
            get { return GetPropertyValue("Shape.Concavity"); }
            set { SetPropertyValue("Shape.Concavity", value); }
        }
        public object HorizontalLineWidth {
            get { return GetPropertyValue("Shape.HorizontalLineWidth"); }
            set { SetPropertyValue("Shape.HorizontalLineWidth", value); }
        }
        public object VerticalLineWidth {
            get { return GetPropertyValue("Shape.VerticalLineWidth"); }
            set { SetPropertyValue("Shape.VerticalLineWidth", value); }
        }
        public object TipLength {
            get { return GetPropertyValue("Shape.TipLength"); }
            set { SetPropertyValue("Shape.TipLength", value); }
        }
        public object TailLength {
            get { return GetPropertyValue("Shape.TailLength"); }
            set { SetPropertyValue("Shape.TailLength", value); }
        }
    }
    /// <summary>
    /// Carries the same PageBreak and KeepTogether paths as ReportHeaderBandSmartTagViewModel but
    /// derives straight from BandSmartTagViewModel, so edits to one class are not shared with the
    /// other.
    /// </summary>
    public class SubBandSmartTagViewModel : BandSmartTagViewModel {
        public SubBandSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object PageBreak {
            get { return GetPropertyValue("PageBreak"); }
            set { SetPropertyValue("PageBreak", value); }
        }
        public object KeepTogether {
            get { return GetPropertyValue("KeepTogether"); }
            set { SetPropertyValue("KeepTogether", value); }
        }
    }
    /// <summary>
    /// Barcode smart tag model; the path used by TextBinding depends on the report's data binding
    /// mode at construction.
    /// </summary>
    public class XRBarCodeSmartTagViewModel : SmartTagViewModelBase {
        readonly string textBindingPath;
        public XRBarCodeSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
            // Bindings mode uses the Text entry of DataBindings, Expressions uses BeforePrintText,
            // and any other mode falls to the nested BeforePrint.BeforePrintText path.
            if(ReportModel.DataBindingMode == DataBindingMode.Bindings) {
                textBindingPath = "DataBindings.Text.Data";
            } else if(ReportModel.DataBindingMode == DataBindingMode.Expressions) {
                textBindingPath = "BeforePrintText";
            } else {
                textBindingPath = "BeforePrint.BeforePrintText";
            }
        }
        /// <summary>
        /// The exposed name differs from the path: Symbology reads and writes EditableSymbology,
        /// just as Orientation below maps to BarCodeOrientation.
        /// </summary>
        public object Symbology {
            get { return GetPropertyValue("EditableSymbology"); }
            set { SetPropertyValue("EditableSymbology", value); }
        }
        public object Module {
            get { return GetPropertyValue("Module"); }
            set { SetPropertyValue("Module", value); }
        }
        public object AutoModule {
            get { return GetPropertyValue("AutoModule"); }
            set { SetPropertyValue("AutoModule", value); }
        }
        public object Orientation {
            get { return GetPropertyValue("BarCodeOrientation"); }
            set { SetPropertyValue("BarCodeOrientation", value); }
        }
        public object Text {
            get { return GetPropertyValue("Text"); }
            set { SetPropertyValue("Text", value); }
        }
        /// <summary>
        /// Reads and writes through the mode-specific path chosen in the constructor, not the plain
        /// Text path above it.
        /// </summary>
        public object TextBinding {
            get { return GetPropertyValue(textBindingPath); }
            set {
                SetPropertyValue(textBindingPath, value);
                // After writing, the setter raises PropertyChanged itself; the lambda only yields
                // the member name TextBinding, which is also this property's name.
                RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRCheckBoxSmartTagViewModel x) => x.TextBinding));
            }
        }
        public object TextFormatString {
            get { return GetPropertyValue("TextFormatString"); }
            set { SetPropertyValue("TextFormatString", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
        public object ShowText {
            get { return GetPropertyValue("ShowText"); }
            set { SetPropertyValue("ShowText", value); }
        }
    }
    /// <summary>
    /// Label smart tag model; XRCharacterCombSmartTagViewModel derives from it, and its TextBinding
    /// path is chosen from the data binding mode as it is for the barcode.
    /// </summary>
    public class XRLabelSmartTagViewModel : SmartTagViewModelBase {
        readonly string textBindingPath;
        public XRLabelSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
            // Traced: Bindings gives DataBindings.Text.Data, ExpressionsAdvanced gives
            // BeforePrint.BeforePrintText, and any other mode, Expressions included, gives
            // BeforePrintText; the barcode constructor tests in the other order, naming
            // Expressions and leaving the rest to the nested path.
            textBindingPath = ReportModel.DataBindingMode == DataBindingMode.Bindings ? "DataBindings.Text.Data" :
                ReportModel.DataBindingMode == DataBindingMode.ExpressionsAdvanced ? "BeforePrint.BeforePrintText" : "BeforePrintText";
        }
        public object Text {
            get { return GetPropertyValue("Text"); }
            set { SetPropertyValue("Text", value); }
        }
        public object TextBinding {
            get { return GetPropertyValue(textBindingPath); }
            set {
                SetPropertyValue(textBindingPath, value);
                RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRCheckBoxSmartTagViewModel x) => x.TextBinding));
            }
        }
        public object TextFormatString {
            get { return GetPropertyValue("TextFormatString"); }
            set { SetPropertyValue("TextFormatString", value); }
        }
        /// <summary>
        /// The summary settings all sit under the Summary member: Running here, then Func and
        /// IgnoreNullValues below.
        /// </summary>
        public object SummaryRunning {
            get { return GetPropertyValue("Summary.Running"); }
            set { SetPropertyValue("Summary.Running", value); }
        }
        public object SummaryFunc {
            get { return GetPropertyValue("Summary.Func"); }
            set { SetPropertyValue("Summary.Func", value); }
        }
        /// <summary>
        /// Angle and AutoWidth are shown only where AngleSmartTagPropertyTemplateSelector and
        /// AutoWidthSmartTagPropertyTemplateSelector accept the model's exact type.
        /// </summary>
        public object Angle {
            get { return GetPropertyValue("Angle"); }
            set { SetPropertyValue("Angle", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
        public object IgnoreNullValues {
            get { return GetPropertyValue("Summary.IgnoreNullValues"); }
            set { SetPropertyValue("Summary.IgnoreNullValues", value); }
        }
        public object AutoWidth {
            get { return GetPropertyValue("AutoWidth"); }
            set { SetPropertyValue("AutoWidth", value); }
        }
        public object CanGrow {
            get { return GetPropertyValue("CanGrow"); }
            set { SetPropertyValue("CanGrow", value); }
        }
        public object CanShrink {
            get { return GetPropertyValue("CanShrink"); }
            set { SetPropertyValue("CanShrink", value); }
        }
        public object Multiline {
            get { return GetPropertyValue("Multiline"); }
            set { SetPropertyValue("Multiline", value); }
        }
        public object WordWrap {
            get { return GetPropertyValue("WordWrap"); }
            set { SetPropertyValue("WordWrap", value); }
        }
    }
    /// <summary>
    /// Adds nothing to the label model, so it inherits every label accessor and the same
    /// TextBinding path choice; as a separate type the selectors compare exactly, it gets the
    /// auto-width editor but no angle editor.
    /// </summary>
    public class XRCharacterCombSmartTagViewModel : XRLabelSmartTagViewModel {
        public XRCharacterCombSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
        }
    }
    /// <summary>
    /// Chart smart tag model exposing only its data source, data member and formatting rules.
    /// </summary>
    public class XRChartSmartTagViewModel : SmartTagViewModelBase {
        public XRChartSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object DataSource {
            get { return GetPropertyValue("DataSource"); }
            set { SetPropertyValue("DataSource", value); }
        }
        public object DataMember {
            get { return GetPropertyValue("DataMember"); }
            set { SetPropertyValue("DataMember", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
    }
    /// <summary>
    /// Cross-band box model; the cross-band line model derives from it and inherits these three
    /// accessors.
    /// </summary>
    public class XRCrossBandBoxSmartTagViewModel : SmartTagViewModelBase {
        public XRCrossBandBoxSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object StartBand {
            get { return GetPropertyValue("StartBand"); }
            set {
                SetPropertyValue("StartBand", value);
                // After the band is written, the setter raises PropertyChanged for the same name
                // itself, so bindings to StartBand re-read the value.
                RaisePropertyChanged("StartBand");
            }
        }
        public object EndBand {
            get { return GetPropertyValue("EndBand"); }
            set {
                SetPropertyValue("EndBand", value);
                // EndBand raises its own change notification in the same way.
                RaisePropertyChanged("EndBand");
            }
        }
        public object AnchorVertical {
            get { return GetPropertyValue("AnchorVertical"); }
            set { SetPropertyValue("AnchorVertical", value); }
        }
    }
    public class XRCrossBandLineSmartTagViewModel : XRCrossBandBoxSmartTagViewModel {
        public XRCrossBandLineSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object LineStyle {
            get { return GetPropertyValue("LineStyle"); }
            set { SetPropertyValue("LineStyle", value); }
        }
    }
    /// <summary>
    /// Gauge smart tag model; four readonly fields hold the mode-specific paths for the bound
    /// actual, target, minimum and maximum values.
    /// </summary>
    public class XRGaugeSmartTagViewModel : SmartTagViewModelBase {
        readonly string actualValue;
        readonly string targetValue;
        readonly string minimum;
        readonly string maximum;
        public XRGaugeSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
            // Bindings mode uses the matching DataBindings entries, Expressions uses the
            // BeforePrint-prefixed members, and any other mode uses the same members nested under
            // BeforePrint; each branch assigns all four fields.
            if(ReportModel.DataBindingMode == DataBindingMode.Bindings) {
                actualValue = "DataBindings.ActualValue.Data";
                targetValue = "DataBindings.TargetValue.Data";
                maximum = "DataBindings.Maximum.Data";
                minimum = "DataBindings.Minimum.Data";
            } else if(ReportModel.DataBindingMode == DataBindingMode.Expressions) {
                actualValue = "BeforePrintActualValue";
                targetValue = "BeforePrintTargetValue";
                maximum = "BeforePrintMaximum";
                minimum = "BeforePrintMinimum";
            } else {
                actualValue = "BeforePrint.BeforePrintActualValue";
                targetValue = "BeforePrint.BeforePrintTargetValue";
                maximum = "BeforePrint.BeforePrintMaximum";
                minimum = "BeforePrint.BeforePrintMinimum";
            }
        }
        public object ViewType {
            get { return GetPropertyValue("ViewType"); }
            set {
                SetPropertyValue("ViewType", value);
                // Changing ViewType also raises PropertyChanged for ViewStyle, so editors bound to
                // ViewStyle re-read it once the type is set.
                RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRGaugeSmartTagViewModel x) => x.ViewType));
                RaisePropertyChanged(ExpressionHelper.GetPropertyName((XRGaugeSmartTagViewModel x) => x.ViewStyle));
            }
        }
        public object ViewStyle {
            get { return GetPropertyValue("ViewStyle"); }
            set { SetPropertyValue("ViewStyle", value); }
        }
        public object ViewTheme {
            get { return GetPropertyValue("ViewTheme"); }
            set { SetPropertyValue("ViewTheme", value); }
        }
        /// <summary>
        /// Each gauge value comes in a pair: the plain property edits a fixed path, while the
        /// DataBinding variant edits the path chosen in the constructor.
        /// </summary>
        public object ActualValue {
            get { return GetPropertyValue("ActualValue"); }
            set { SetPropertyValue("ActualValue", value); }
        }
        public object DataBindingActualValue {
            get { return GetPropertyValue(actualValue); }
            set { SetPropertyValue(actualValue, value); }
        }
        public object TargetValue {
            get { return GetPropertyValue("TargetValue"); }
            set { SetPropertyValue("TargetValue", value); }
        }
        public object DataBindingTargetValue {
            get { return GetPropertyValue(targetValue); }
            set { SetPropertyValue(targetValue, value); }
        }
        public object Minimum {
            get { return GetPropertyValue("Minimum"); }
            set { SetPropertyValue("Minimum", value); }
        }
        public object DataBindingMinimum {
            get { return GetPropertyValue(minimum); }
            set { SetPropertyValue(minimum, value); }
        }
        public object Maximum {
            get { return GetPropertyValue("Maximum"); }
            set { SetPropertyValue("Maximum", value); }
        }
        public object DataBindingMaximum {
            get { return GetPropertyValue(maximum); }
            set { SetPropertyValue(maximum, value); }
        }
    }
    /// <summary>
    /// Line smart tag model with direction, style, width, vertical anchoring and formatting rules.
    /// </summary>
    public class XRLineSmartTagViewModel : SmartTagViewModelBase {
        public XRLineSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object LineDirection {
            get { return GetPropertyValue("LineDirection"); }
            set { SetPropertyValue("LineDirection", value); }
        }
        public object LineStyle {
            get { return GetPropertyValue("LineStyle"); }
            set { SetPropertyValue("LineStyle", value); }
        }
        public object LineWidth {
            get { return GetPropertyValue("LineWidth"); }
            set { SetPropertyValue("LineWidth", value); }
        }
        public object AnchorVertical {
            get { return GetPropertyValue("AnchorVertical"); }
            set { SetPropertyValue("AnchorVertical", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
    }
    /// <summary>
    /// Declares no properties of its own, so a page break's smart tag exposes only what
    /// SmartTagViewModelBase provides.
    /// </summary>
    public class XRPageBreakSmartTagViewModel : SmartTagViewModelBase {
        public XRPageBreakSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
    }
    public class XRPageInfoSmartTagViewModel : SmartTagViewModelBase {
        public XRPageInfoSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) { }
        public object PageInfo {
            get { return GetPropertyValue("PageInfo"); }
            set { SetPropertyValue("PageInfo", value); }
        }
        public object StartPageNumber {
            get { return GetPropertyValue("StartPageNumber"); }
            set { SetPropertyValue("StartPageNumber", value); }
        }
        /// <summary>
        /// Format is exposed under a different name from its path, TextFormatString.
        /// </summary>
        public object Format {
            get { return GetPropertyValue("TextFormatString"); }
            set { SetPropertyValue("TextFormatString", value); }
        }
        public object RunningBand {
            get { return GetPropertyValue("RunningBand"); }
            set { SetPropertyValue("RunningBand", value); }
        }
        public object AnchorVertical {
            get { return GetPropertyValue("AnchorVertical"); }
            set { SetPropertyValue("AnchorVertical", value); }
        }
        public object FormattingRules {
            get { return GetPropertyValue("FormattingRules"); }
            set { SetPropertyValue("FormattingRules", value); }
        }
    }
    /// <summary>
    /// Picture box smart tag model; Image and ImageUrl each have a plain accessor and a data-bound
    /// one whose path depends on the binding mode read at construction.
    /// </summary>
    public class XRPictureBoxSmartTagViewModel : SmartTagViewModelBase {
        readonly string image;
        readonly string imageUrl;
        public XRPictureBoxSmartTagViewModel(XtraReportDiagramItem reportModel) : base(reportModel) {
            // Bindings mode gives DataBindings.Image.Data and DataBindings.ImageUrl.Data,
            // Expressions gives BeforePrintImage and BeforePrintImageUrl, and any other mode nests
            // both under BeforePrint.
            if(ReportModel.DataBindingMode == DataBindingMode.Bindings) {
                image = "DataBindings.Image.Data";
                imageUrl = "DataBindings.ImageUrl.Data";
            } else if(ReportModel.DataBindingMode == DataBindingMode.Expressions) {
                image = "BeforePrintImage";
                imageUrl = "BeforePrintImageUrl";
            } else {
                image = "BeforePrint.BeforePrintImage";
                imageUrl = "BeforePrint.BeforePrintImageUrl";
            }
        }
        public object Image {
            get { return GetPropertyValue("Image"); }
            set { SetPropertyValue("Image", value); }
        }
        public object ImageDataBinding {
            get { return GetPropertyValue(image); }
            set { SetPropertyValue(image, value); }
        }
        public object ImageUrl {
            get { return GetPropertyValue("ImageUrl"); }
            set { SetPropertyValue("ImageUrl", value); }
        }
        public object ImageUrlDataBinding {
            get { return GetPropertyValue(imageUrl); }
            set { SetPropertyValue(imageUrl, value); }
        }
        public object Sizing {
            get { return GetPropertyValue("Sizing"); }
            set { SetPropertyValue("Sizing", value); }
        }
        public object ImageAlignment {
            get { return GetPropertyValue("ImageAlignment"); }
            set { SetPropertyValue("ImageAlignment", value); }
        }
    }
}
