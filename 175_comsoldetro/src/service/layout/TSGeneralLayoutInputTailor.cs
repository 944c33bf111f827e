/*
 * Gives typed getters and setters for the general layout options of one graph and of its nodes,
 * edges and connectors, each tied to a fixed option key. Graph-level options use the graph field,
 * which comes from the two-argument constructor or setGraph; the one-argument constructor leaves
 * it null. Setters for spacing and attachment side run a range check first and throw
 * TSServiceException with type 32 or 37 before anything is stored. The layout style goes through
 * the base class's enumeration check instead. Writes go through the input data's setOption, while
 * most reads go through the option helper.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using IKVM.Attributes;

namespace com.soldetro.service.layout
{
	[SourceFile(null)]
	public class TSGeneralLayoutInputTailor : TSBaseLayoutInputTailor
	{
		/// <summary>
		/// Every graph-level option is keyed on whatever this field holds at the moment of the
		/// call, so calling setGraph redirects later reads and writes.
		/// </summary>
		private TSDGraph graph;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGeneralLayoutInputTailor(TSServiceInputData tssid, TSDGraph tsdg)
			: base(tssid)
		{
			graph = tsdg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getMovable(TSConnector tsc)
		{
			// The connector key begins with all:all rather than layout:all, as do the
			// attachment-side keys below.
			return getOptionAsBoolean(tsc, "all:all:connector:movable");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getEmbedded(TSDNode tsdn)
		{
			return getOptionAsBoolean(tsdn, "layout:all:node:embedded");
		}

		public virtual void setGraph(TSDGraph tsdg)
		{
			graph = tsdg;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getEmbedded(TSDEdge tsde)
		{
			return getOptionAsBoolean(tsde, "layout:all:edge:embedded");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getCompactComponentsInIncremental()
		{
			return getOptionAsBoolean(graph, "layout:all:graph:incrementalCompaction");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getComponentConstantSpacing()
		{
			return getOptionAsDouble(graph, "layout:all:graph:componentConstantSpacing");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getComponentProportionalSpacing()
		{
			return getOptionAsDouble(graph, "layout:all:graph:componentProportionalSpacing");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getDetectComponents()
		{
			return getOptionAsBoolean(graph, "layout:all:graph:detectComponents");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool getDetectDisconnectedNodes()
		{
			return getOptionAsBoolean(graph, "layout:all:graph:detectDisconnectedNodes");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getDisconnectedNodeConstantSpacing()
		{
			return getOptionAsDouble(graph, "layout:all:graph:disconnectedNodesConstantSpacing");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getDisconnectedNodeProportionalSpacing()
		{
			return getOptionAsDouble(graph, "layout:all:graph:disconnectedNodesProportionalSpacing");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateDisconnectedNodeConstantSpacing(double d)
		{
			// Any value from 0 upward passes, and a negative value throws with type 32.
			if (d < 0.0 || d > double.PositiveInfinity)
			{
				int type = 32;
				string message = "Invalid disconnected node spacing specified!";
				throw new TSServiceException(type, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateAttachmentSide(int i)
		{
			// Only the integers 1 through 15 are accepted. For example, 0 or 16 throws with type
			// 37, while 15 passes.
			if (i != 1 && i != 2 && i != 3 && i != 4 && i != 5 && i != 6 && i != 7 && i != 8 && i != 9 && i != 10 && i != 11 && i != 12 && i != 13 && i != 14 && i != 15)
			{
				int type = 37;
				string message = "Invalid attachment side specified!";
				throw new TSServiceException(type, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateDisconnectedNodeProportionalSpacing(double d)
		{
			// Proportional spacing must lie between 0 and 5 inclusive. For example, 5.0 passes and
			// 5.5 throws with type 32.
			if (d < 0.0 || d > 5.0)
			{
				int type = 32;
				string message = "Invalid disconnected node spacing specified!";
				throw new TSServiceException(type, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateComponentConstantSpacing(double d)
		{
			// Uses the same lower bound of 0 as the disconnected-node constant spacing, but its
			// own message.
			if (d < 0.0 || d > double.PositiveInfinity)
			{
				int type = 32;
				string message = "Invalid component spacing specified!";
				throw new TSServiceException(type, message);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ValidateComponentProportionalSpacing(double d)
		{
			// Uses the same 0 to 5 inclusive range as the disconnected-node proportional spacing.
			if (d < 0.0 || d > 5.0)
			{
				int type = 32;
				string message = "Invalid component spacing specified!";
				throw new TSServiceException(type, message);
			}
		}

		public virtual TSDGraph getGraph()
		{
			return graph;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSGeneralLayoutInputTailor(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDetectComponents(bool b)
		{
			int flag = (b ? 1 : 0);
			// The int round trip leaves the flag as it was, so true is stored as true and false as
			// false.
			getInputData().setOption(graph, "layout:all:graph:detectComponents", flag != 0);
		}

		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setComponentAspectRatio(double d)
		{
			// Delegates to a new SynoFenInputTailor on the same input. It needs a graph whose
			// owner is a TSDGraphManager; a null graph or another owner type throws.
			SynoFenInputTailor synoFenInputTailor = new SynoFenInputTailor(getInputData(), (TSDGraphManager)getGraph().getOwner());
			// The aspect ratio is stored as that tailor's drawing fitting, so this method and
			// getComponentAspectRatio work on the same option.
			synoFenInputTailor.setDrawingFitting(d);
		}

		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual double getComponentAspectRatio()
		{
			SynoFenInputTailor synoFenInputTailor = new SynoFenInputTailor(getInputData(), (TSDGraphManager)getGraph().getOwner());
			return synoFenInputTailor.getDrawingFitting();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setComponentConstantSpacing(double d)
		{
			// The check throws before setOption runs, so a rejected value leaves the stored option
			// unchanged.
			ValidateComponentConstantSpacing(d);
			getInputData().setOption(graph, "layout:all:graph:componentConstantSpacing", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setComponentProportionalSpacing(double d)
		{
			ValidateComponentProportionalSpacing(d);
			getInputData().setOption(graph, "layout:all:graph:componentProportionalSpacing", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCompactComponentsInIncremental(bool b)
		{
			int flag = (b ? 1 : 0);
			getInputData().setOption(graph, "layout:all:graph:incrementalCompaction", flag != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDetectDisconnectedNodes(bool b)
		{
			int flag = (b ? 1 : 0);
			getInputData().setOption(graph, "layout:all:graph:detectDisconnectedNodes", flag != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDisconnectedNodeConstantSpacing(double d)
		{
			ValidateDisconnectedNodeConstantSpacing(d);
			getInputData().setOption(graph, "layout:all:graph:disconnectedNodesConstantSpacing", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setDisconnectedNodeProportionalSpacing(double d)
		{
			ValidateDisconnectedNodeProportionalSpacing(d);
			getInputData().setOption(graph, "layout:all:graph:disconnectedNodesProportionalSpacing", d);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLayoutStyle(int i)
		{
			// An unknown style is not rejected; it is replaced by the option's default before it
			// is stored.
			setValidEnumeration(graph, "layout:all:graph:layoutStyle", i);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getLayoutStyle()
		{
			// Reading also checks the enums table, so a stored value that is outside it reads back
			// as the default.
			return getValidEnumeration(graph, "layout:all:graph:layoutStyle");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEmbedded(TSDNode tsdn, bool b)
		{
			int flag = (b ? 1 : 0);
			getInputData().setOption(tsdn, "layout:all:node:embedded", flag != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setEmbedded(TSDEdge tsde, bool b)
		{
			int flag = (b ? 1 : 0);
			getInputData().setOption(tsde, "layout:all:edge:embedded", flag != 0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setMovable(TSConnector tsc, bool b)
		{
			int flag = (b ? 1 : 0);
			getInputData().setOption(tsc, "all:all:connector:movable", flag != 0);
		}

		/// <summary>
		/// The body is empty in this class, and because the method is virtual a subclass may
		/// override it.
		/// </summary>
		public virtual void setAsCurrentLayoutStyle()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSourceAttachmentSide(TSDEdge tsde, int i)
		{
			ValidateAttachmentSide(i);
			// The side is boxed into a java.lang.Integer, and getSourceAttachmentSide reads it
			// back as an integer through the helper.
			getInputData().setOption(tsde, "all:all:edge:sourceAttachmentSide", new java.lang.Integer(i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getSourceAttachmentSide(TSDEdge tsde)
		{
			return getOptionAsInteger(tsde, "all:all:edge:sourceAttachmentSide");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setTargetAttachmentSide(TSDEdge tsde, int i)
		{
			ValidateAttachmentSide(i);
			getInputData().setOption(tsde, "all:all:edge:targetAttachmentSide", new java.lang.Integer(i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getTargetAttachmentSide(TSDEdge tsde)
		{
			return getOptionAsInteger(tsde, "all:all:edge:targetAttachmentSide");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setAttachmentSide(TSDNode tsdn, int i)
		{
			// Nodes use their own attachment-side key, separate from the per-edge source and
			// target keys, but share the same 1 to 15 check.
			ValidateAttachmentSide(i);
			getInputData().setOption(tsdn, "all:all:node:attachmentSide", new java.lang.Integer(i));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getAttachmentSide(TSDNode tsdn)
		{
			return getOptionAsInteger(tsdn, "all:all:node:attachmentSide");
		}
	}
}
