/*
 * Wraps a report band as a tree node that has a weight, a parent and observable children. A node
 * can also stand in for a group header or footer built only from a band kind and a level. A node
 * is a placeholder exactly when it has no selection model, which only the second constructor
 * leaves unset. A placeholder's weight and level come from fields filled at construction, while a
 * real node reads them from its band's report object.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	[POCOViewModel]
	public class BandModelNode: DevExpress.Mvvm.ViewModelBase {
		int placeholderWeight;
		/// <summary>
		/// Stays -1 for nodes built from a real band; GroupBandLevel reads it only for
		/// placeholders.
		/// </summary>
		int placeholderLevel = -1;
		public BandModelNode(BandDiagramItem band, IMultiModel selectionModel, BandModelNode parentBandModelNode) {
			BandSelectionModel = selectionModel;
			Band = band;
			this.Children = new ObservableCollection<BandModelNode>();
			// Weight is captured once here, while WeightInternal reads the band's current factor
			// on every call.
			Weight = band.XRObject.GetWeightingFactor();
			ParentBandModelNode = parentBandModelNode;
		}
		public BandModelNode(BandKind groupBandKind, int level, BandModelNode parent) {
			this.Children = new ObservableCollection<BandModelNode>();
			SetWeightingFactor(groupBandKind, level);
			ParentBandModelNode = parent;
			this.placeholderLevel = level;
		}
		public BandDiagramItem Band { get;private set; }
		public IMultiModel BandSelectionModel { get; private set; }
		public virtual ObservableCollection<BandModelNode> Children { get; set; }
		public BandModelNode ParentBandModelNode { get; set; }
		public virtual int Weight { get; set; }
		public virtual int WeightInternal {
			get {
				return IsPlaceHolder ? placeholderWeight : Band.XRObject.GetWeightingFactor();
			}
		}
		public bool IsPlaceHolder {
			get {
				return BandSelectionModel == null;
			}
		}
		public int GroupBandLevel {
			get {
				// A placeholder reports its stored level; a real band reports its Level only if
				// its report object is a GroupBand, and -1 otherwise.
				return this.IsPlaceHolder ? this.placeholderLevel : (this.Band.XRObject is GroupBand) ? ((GroupBand)this.Band.XRObject).Level : -1;
			}
		}
		/// <summary>
		/// Any kind other than GroupHeader builds a group footer named after GroupFooter, whatever
		/// kind was passed. Only placeholderWeight is set here, not Weight.
		/// </summary>
		void SetWeightingFactor(BandKind bandKind, int level) {
			if(bandKind == BandKind.GroupHeader) {
				this.Band = new GroupHeaderBandDiagramItem();
				this.Band.XRObjectBase = new GroupHeaderBand() { Level = level, Name = bandKind.ToString() };
				placeholderWeight = GroupHeaderBand.GetWeightingFactor(level);
			}
			else {
				this.Band = new GroupFooterBandDiagramItem();
				this.Band.XRObjectBase = new GroupFooterBand() { Level = level, Name = BandKind.GroupFooter.ToString() };
				placeholderWeight = GroupFooterBand.GetWeightingFactor(level);
			}
			this.Band.SetBandKind(bandKind);
		}
	}
}
