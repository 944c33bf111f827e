using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.util;

namespace com.soldetro.common
{
	/// <summary>
	/// Per-label placement settings, bounds and selection state. When nothing is stored for a
	/// label, the getters fall back to defaults.
	/// </summary>
	public class LabelStore : GraphReference
	{
		private java.util.Map nodeLabelSides;

		private java.util.Map nodeLabelModes;

		private java.util.Map nodeLabelKinds;

		private java.util.Map edgeLabelKinds;

		private java.util.Map edgeLabelSides;

		private java.util.Map connectorLabelKinds;

		private java.util.Map connectorLabelSides;

		private java.util.Map labelBounds;

		private java.util.Set selectedLabels;

		private bool enabled;

		private TSConstRect defaultBounds;

		private java.util.List labels;

		private int scale;

		private bool visible;

		public LabelStore()
		{
			scale = 1;
			visible = true;
			nodeLabelSides = new TSHashMap();
			nodeLabelModes = new TSHashMap();
			nodeLabelKinds = new TSHashMap();
			edgeLabelKinds = new TSHashMap();
			edgeLabelSides = new TSHashMap();
			connectorLabelKinds = new TSHashMap();
			connectorLabelSides = new TSHashMap();
			labelBounds = new TSHashMap();
			selectedLabels = new NodeSet();
			enabled = false;
			// Unbounded by default, so a label with no stored bounds has no limit on its area.
			defaultBounds = new TSConstRect(double.NegativeInfinity, double.NegativeInfinity, double.PositiveInfinity, double.PositiveInfinity);
		}

		public virtual void SetScale(int i)
		{
			scale = i;
		}

		/// <summary>Accessor for the label placement method for edge labels. </summary>
		public virtual int GetEdgeLabelKind(TSEdgeLabel tsel)
		{
			object o = edgeLabelKinds.get(tsel);
			int i;
			if (o == null)
			{
				i = 1;
			}
			else
			{
				i = ((java.lang.Integer)o).intValue();
			}
			return i;
		}

		/// <summary>Sets the label placement method for edge labels. </summary>
		public virtual void SetEdgeLabelKind(TSEdgeLabel tsel, int i)
		{
			edgeLabelKinds.put(tsel, new java.lang.Integer(i));
		}

		/// <summary>Accessor for the label placement method for connector labels. </summary>
		public virtual int GetConnectorLabelKind(TSConnectorLabel tscl)
		{
			// Falls back to 1 for a connector label that has no stored kind.
			object o = connectorLabelKinds.get(tscl);
			return o == null ? 1 : ((java.lang.Integer)o).intValue();
		}

		/// <summary>Sets the label placement method for connector labels. </summary>
		public virtual void SetConnectorLabelKind(TSConnectorLabel tscl, int i)
		{
			connectorLabelKinds.put(tscl, new java.lang.Integer(i));
		}

		/// <summary>Accessor for the allowed node label space area. </summary>
		public virtual TSConstRect GetLabelBounds(TSLabel tsl)
		{
			TSConstRect tscr = (TSConstRect)labelBounds.get(tsl);
			if (tscr == null)
			{
				tscr = defaultBounds;
			}
			return tscr;
		}

		/// <summary>
		/// Sets the allowed node label space area to the given rectangle. 
		/// </summary>
		/// <param name="tsl">the label for which to set the allowed node label space area.</param>
		/// <param name="tscr">the new allowed node label space area.</param>
		public virtual void SetLabelBounds(TSLabel tsl, TSConstRect tscr)
		{
			labelBounds.put(tsl, tscr);
		}

		/// <summary>
		/// Reads nodeLabelKinds, which SetNodeLabelMode writes; SetNodeLabelKind writes
		/// nodeLabelSides instead.
		/// </summary>
		public virtual int GetNodeLabelKind(TSNodeLabel tsnl)
		{
			object o = nodeLabelKinds.get(tsnl);
			int i;
			if (o == null)
			{
				i = 1;
			}
			else
			{
				i = ((java.lang.Integer)o).intValue();
			}
			return i;
		}

		public virtual void SetNodeLabelKind(TSNodeLabel tsnl, int i)
		{
			nodeLabelSides.put(tsnl, new java.lang.Integer(i));
		}

		public virtual int GetConnectorLabelSide(TSConnectorLabel tscl)
		{
			// Falls back to 4 for a connector label that has no stored side.
			object o = connectorLabelSides.get(tscl);
			return o == null ? 4 : ((java.lang.Integer)o).intValue();
		}

		public virtual void SetConnectorLabelSide(TSConnectorLabel tscl, int i)
		{
			connectorLabelSides.put(tscl, new java.lang.Integer(i));
		}

		public virtual int GetEdgeLabelSide(TSEdgeLabel tsel)
		{
			object o = edgeLabelSides.get(tsel);
			int i;
			if (o == null)
			{
				i = 4;
			}
			else
			{
				i = ((java.lang.Integer)o).intValue();
			}
			return i;
		}

		public virtual void SetEdgeLabelSide(TSEdgeLabel tsel, int i)
		{
			edgeLabelSides.put(tsel, new java.lang.Integer(i));
		}

		/// <summary>
		/// Reads nodeLabelSides, which SetNodeLabelKind writes. A stored 5 with kind 1, or 0 or 1
		/// with kind 0, is turned back to the default of 4.
		/// </summary>
		public virtual int GetNodeLabelSide(TSNodeLabel tsnl)
		{
			int i = GetNodeLabelKind(tsnl);
			object o = nodeLabelSides.get(tsnl);
			int j;
			if (o == null)
			{
				j = 4;
			}
			else
			{
				j = ((java.lang.Integer)o).intValue();
			}
			if (j == 5 && i == 1)
			{
				j = 4;
			}
			else
			{
				if (j == 0 || j == 1)
				{
					if (i == 0)
					{
						j = 4;
					}
				}
			}
			return j;
		}

		/// <summary>
		/// Writes nodeLabelModes, the map that GetNodeLabelMode reads.
		/// </summary>
		public virtual void SetNodeLabelSide(TSNodeLabel tsnl, int i)
		{
			nodeLabelModes.put(tsnl, new java.lang.Integer(i));
		}

		/// <summary>
		/// Calculates and returns the placement strategy for the given label based
		/// upon the current settings.
		/// </summary>
		/// <remarks>
		/// Calculates and returns the placement strategy for the given label based
		/// upon the current settings.  A simple precedence rule is used to generate
		/// the appropriate value.
		/// </remarks>
		public virtual int GetNodeLabelMode(TSNodeLabel tsnl)
		{
			int i = GetNodeLabelSide(tsnl);
			object o = nodeLabelModes.get(tsnl);
			int j;
			if (o == null)
			{
				j = 1;
			}
			else
			{
				j = ((java.lang.Integer)o).intValue();
			}
			// Mode 0 or 2 with side 0 or 1, or mode 4 or 5 with side 2 or 3, is reported as 3. For
			// example, stored mode 2 with side 1 gives 3.
			if ((j == 0 || j == 2) && (i == 0 || i == 1))
			{
				j = 3;
			}
			else if ((j == 4 || j == 5) && (i == 2 || i == 3))
			{
				j = 3;
			}
			return j;
		}

		public virtual void SetNodeLabelMode(TSNodeLabel tsnl, int i)
		{
			nodeLabelKinds.put(tsnl, new java.lang.Integer(i));
		}

		public virtual int GetScale()
		{
			return scale;
		}

		public virtual void SetEnabled(bool b)
		{
			enabled = b;
		}

		public virtual void SetLabels(java.util.List l)
		{
			this.labels = l;
		}

		public virtual bool IsEnabled()
		{
			return enabled;
		}

		public virtual void SetLabelSelected(TSLabel tsl, bool b)
		{
			if (b)
			{
				selectedLabels.add(tsl);
			}
			else
			{
				selectedLabels.remove(tsl);
			}
		}

		/// <summary>Returns true if the given node label is selected, false otherwise</summary>
		public virtual bool IsLabelSelected(TSLabel tsl)
		{
			return selectedLabels.contains(tsl);
		}

		public virtual java.util.List GetLabels()
		{
			return labels;
		}

		/// <summary>
		/// Merges entries into the existing maps instead of clearing them first. Enabled, labels
		/// and visible are not copied.
		/// </summary>
		public virtual void CopyFrom(LabelStore other)
		{
			nodeLabelModes.putAll(other.nodeLabelModes);
			nodeLabelSides.putAll(other.nodeLabelSides);
			nodeLabelKinds.putAll(other.nodeLabelKinds);
			edgeLabelKinds.putAll(other.edgeLabelKinds);
			edgeLabelSides.putAll(other.edgeLabelSides);
			connectorLabelKinds.putAll(other.connectorLabelKinds);
			connectorLabelSides.putAll(other.connectorLabelSides);
			labelBounds.putAll(other.labelBounds);
			selectedLabels.addAll(other.selectedLabels);
			scale = other.GetScale();
		}

		/// <summary>
		/// Each setter is paired with the getter that reads the map it writes, so the resolved
		/// values are stored under the same maps as in other. Getters that fall back to defaults or
		/// adjust values store those resolved values here.
		/// </summary>
		internal virtual void CopyLabelStates(LabelStore other, java.util.List list)
		{
			java.util.Iterator iterator = list.iterator();
			while (iterator.hasNext())
			{
				TSLabel tsl = (TSLabel)iterator.next();
				if (tsl is TSNodeLabel)
				{
					TSNodeLabel tsnl = (TSNodeLabel)tsl;
					SetNodeLabelMode(tsnl, other.GetNodeLabelKind(tsnl));
					SetNodeLabelKind(tsnl, other.GetNodeLabelSide(tsnl));
					SetNodeLabelSide(tsnl, other.GetNodeLabelMode(tsnl));
				}
				else if (tsl is TSEdgeLabel)
				{
					TSEdgeLabel tsel = (TSEdgeLabel)tsl;
					SetEdgeLabelKind(tsel, other.GetEdgeLabelKind(tsel));
					SetEdgeLabelSide(tsel, other.GetEdgeLabelSide(tsel));
				}
				else if (tsl is TSConnectorLabel)
				{
					TSConnectorLabel tscl = (TSConnectorLabel)tsl;
					// Uses the defaults if other has no stored connector kind or side for this label.
					SetConnectorLabelKind(tscl, other.GetConnectorLabelKind(tscl));
					SetConnectorLabelSide(tscl, other.GetConnectorLabelSide(tscl));
				}
				SetLabelBounds(tsl, other.GetLabelBounds(tsl));
			}
		}

		public virtual void SetVisible(bool b)
		{
			visible = b;
		}

		public virtual bool IsVisible()
		{
			return visible;
		}

		protected internal override void ResetLabels()
		{
			nodeLabelKinds.clear();
			nodeLabelSides.clear();
			nodeLabelModes.clear();
			edgeLabelKinds.clear();
			edgeLabelSides.clear();
			connectorLabelKinds.clear();
			connectorLabelSides.clear();
			labelBounds.clear();
			selectedLabels.clear();
			base.ResetLabels();
		}
	}
}
