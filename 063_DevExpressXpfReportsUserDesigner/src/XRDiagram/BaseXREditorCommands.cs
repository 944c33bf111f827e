/*
 * Declares, as abstract read-only properties on an ImmutableObject, the commands that open the
 * designer's specialized editors and save or load chart layouts; subclasses must supply them. The
 * file-loading command is the only one typed to take an IReportDesignerUI argument.
 */
using DevExpress.Diagram.Core;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class BaseXREditorCommands : ImmutableObject {
		public abstract ICommand RunChartDesignerCommand { get; }
		public abstract ICommand RunPivotGridDesignerCommand { get; }
		public abstract ICommand RunRichTextEditorCommand { get; }
		public abstract ICommand RunBandsCollectionEditorCommand { get; }
		public abstract ICommand SaveChartLayout { get; }
		public abstract ICommand LoadChartLayout { get; }
		public abstract ICommand<IReportDesignerUI> LoadFile { get; }
		public abstract ICommand ConfigureConnectionCommand { get; }
		public abstract ICommand RunWatermarkEditorCommand { get; }
	}
}
