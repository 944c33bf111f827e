/*
 * Stores the option values and constraints for a layout operation on a graph manager, in a shared
 * input data object keyed by option name strings. Getters read the options back through base
 * helpers. The drawing-fitting getter migrates a value found only under the legacy aspect-ratio
 * key into the current key. Every constraint adder builds a constraint, fills in its members, then
 * hands it to a constraint manager that is stored in the same input data. That manager is created
 * on first use and bound to the tailor's graph manager. The remove and query methods never create
 * it, and dispose unbinds it.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.graph;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using Object = System.Object;

namespace com.soldetro.service.layout;

[SourceFile(null)]
public class SynoFenInputTailor : TSGeneralOperationInputTailor
{
	/// <summary>
	/// Passes only the input data, so the base constructor takes the graph manager that is already
	/// stored in it; the two-argument constructor stores a new one instead.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public SynoFenInputTailor(TSServiceInputData tssid)
		: base(tssid)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual int getLayoutStyle(TSDGraph tsdg)
	{
		// Layout style is read per graph, not per graph manager, and goes through the base
		// enumeration check.
		return getValidEnumeration(tsdg, "layout:all:graph:layoutStyle");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getBundleOppositeMultiEdges()
	{
		return getOptionAsBoolean(getGraphManager(), "layout:orthogonal:graphManager:bundleOppositeMultiEdges");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getDrawingFitting()
	{
		// Both keys are read raw first so that the current key wins; the legacy aspect-ratio key
		// is consulted only when the current one holds no Number.
		object value = base.getInputData().getValue(getGraphManager(), "layout:all:graphManager:drawingFitting");
		object value2 = base.getInputData().getValue(getGraphManager(), "layout:all:graphManager:aspectRatio");
		double result;
		if (value != null && value is Number)
		{
			result = ((Number)value).doubleValue();
		}
		else if (value2 != null && value2 is Number)
		{
			result = ((Number)value2).doubleValue();
			// Copies the legacy value into the current key, so later reads take the first branch.
			// Because setDrawingFitting validates, a legacy value such as 20 makes this getter
			// throw instead of returning it.
			setDrawingFitting(result);
		}
		else
		{
			// Neither key holds a Number, so the value comes from the base double helper for the
			// current key.
			result = getOptionAsDouble(getGraphManager(), "layout:all:graphManager:drawingFitting");
		}
		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool isFixed(TSDGraph tsdg)
	{
		return base.getInputData().getValueAsBoolean(tsdg, "layout:all:graph:fixed");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setDrawingFitting(double d)
	{
		validateDrawingFitting(d);
		base.getInputData().setOption(getGraphManager(), "layout:all:graphManager:drawingFitting", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual SynoFenConstraintManager getConstraintManager()
	{
		object value = base.getInputData().getValue(getGraphManager(), "all:all:graphManager:constraintManager");
		// Null is allowed and means no manager has been stored yet. Any other type is passed to
		// the helper's wrong-type exception before the cast.
		if (value != null && !(value is SynoFenConstraintManager))
		{
			getLayoutHelper().throwWrongTypeException("all:all:graphManager:constraintManager");
		}
		return (SynoFenConstraintManager)value;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getIncrementalLayout()
	{
		return getOptionAsBoolean(getGraphManager(), "layout:all:graphManager:incrementalLayout");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public SynoFenInputTailor(TSServiceInputData tssid, TSDGraphManager tsdgm)
		: base(tssid, tsdgm)
	{
	}

	/// <summary>
	/// Lazily creates the constraint manager so that every add method has one to append to; it is
	/// stored in the input data, so all later calls share the same instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private SynoFenConstraintManager getOrCreateConstraintManager()
	{
		SynoFenConstraintManager synoFenConstraintManager = getConstraintManager();
		if (synoFenConstraintManager == null)
		{
			synoFenConstraintManager = new SynoFenConstraintManager();
			// Binds the new manager to the current graph manager before storing it. A manager
			// created while the graph manager is null stays unbound.
			synoFenConstraintManager.setGraphManager(getGraphManager());
			setConstraintManager(synoFenConstraintManager);
		}
		return synoFenConstraintManager;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void validateDrawingFitting(double d)
	{
		// Zero is always accepted; any other value must lie within 0.1 to 10.0 inclusive. For
		// example, 0.05 and 12 throw error 46, while 0.1, 1.5 and 10 pass.
		if (!(d == 0f) && ((double)d < 0.1 || (double)d > 10.0))
		{
			throw new TSServiceException(46, "Invalid Aspect Ratio option specified!");
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setConstraintManager(SynoFenConstraintManager tslcm)
	{
		base.getInputData().setOption(getGraphManager(), "all:all:graphManager:constraintManager", tslcm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setAsCurrentOperation()
	{
		setLayoutServiceOperation(1000);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setIncrementalLayout(bool b)
	{
		base.getInputData().setOption(getGraphManager(), "layout:all:graphManager:incrementalLayout", (b ? 1 : 0) != 0);
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setAspectRatio(double d)
	{
		// Writes to the same drawing-fitting key, with the same validation, as setDrawingFitting.
		validateDrawingFitting(d);
		base.getInputData().setOption(getGraphManager(), "layout:all:graphManager:drawingFitting", d);
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getAspectRatio()
	{
		// Reads the current key directly, so unlike getDrawingFitting it does not fall back to or
		// migrate the legacy aspect-ratio value.
		return getOptionAsDouble(getGraphManager(), "layout:all:graphManager:drawingFitting");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setDrawingFitting(double d1, double d2)
	{
		// Takes the ratio d1 / d2. For example, 1600 and 900 store about 1.78 after validation. A
		// zero d2 returns without storing or throwing anything.
		if (!(d2 == 0f))
		{
			setDrawingFitting(d1 / d2);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setFixed(TSDGraph tsdg, bool b)
	{
		base.getInputData().setOption(tsdg, "layout:all:graph:fixed", (b ? 1 : 0) != 0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSAlignmentConstraint addAlignmentConstraint(List l, int i1, int i2, int i3)
	{
		// The int arguments are reordered: i3 and i1 go to the constructor as its second and third
		// values, and i2 becomes the alignment.
		TSAlignmentConstraint tSAlignmentConstraint = new TSAlignmentConstraint(-1, i3, i1);
		tSAlignmentConstraint.setAlignment(i2);
		tSAlignmentConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSAlignmentConstraint);
		return tSAlignmentConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSPointFixedRegionConstraint addPointFixedRegionConstraint(TSDNode tsdn, double d1, double d2, int i)
	{
		// The single int goes to the constructor after -1; the node and its centre point (d1, d2)
		// are set before the constraint is registered.
		TSPointFixedRegionConstraint tSPointFixedRegionConstraint = new TSPointFixedRegionConstraint(-1, i);
		tSPointFixedRegionConstraint.setNode(tsdn);
		tSPointFixedRegionConstraint.setCenter(d1, d2);
		getOrCreateConstraintManager().addConstraint(tSPointFixedRegionConstraint);
		return tSPointFixedRegionConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSClosedGroupConstraint addClosedGroupConstraint(List l, int i)
	{
		// The constraint is filled from the list before it is added, so its members are in place
		// when the manager receives it.
		TSClosedGroupConstraint tSClosedGroupConstraint = new TSClosedGroupConstraint(-1, i);
		tSClosedGroupConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSClosedGroupConstraint);
		return tSClosedGroupConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSRouteConstraint addRouteConstraint(List l, TSDEdge tsde, int i)
	{
		// The edge is set first, then the list's elements are added to the constraint.
		TSRouteConstraint tSRouteConstraint = new TSRouteConstraint(-1, i);
		tSRouteConstraint.setEdge(tsde);
		tSRouteConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSRouteConstraint);
		return tSRouteConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSBundleConstraint addBundleConstraint(List l, int i)
	{
		TSBundleConstraint tSBundleConstraint = new TSBundleConstraint(-1, i);
		// Each element is cast to TSDEdge as it is added, so a list holding any other type fails
		// with an InvalidCastException. Edges cast before the failure stay on a constraint that
		// never reaches the manager.
		Iterator iterator = l.iterator();
		while (iterator.hasNext())
		{
			tSBundleConstraint.addEdge((TSDEdge)iterator.next());
		}
		SynoFenConstraintManager synoFenConstraintManager = getOrCreateConstraintManager();
		synoFenConstraintManager.addConstraint(tSBundleConstraint);
		return tSBundleConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setBundleOppositeMultiEdges(bool b)
	{
		base.getInputData().setOption(getGraphManager(), "layout:orthogonal:graphManager:bundleOppositeMultiEdges", (b ? 1 : 0) != 0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSSeparationConstraint addSeparationConstraint(List l1, List l2, int i1, double d, int i2)
	{
		// The constructor takes i2 then i1, the reverse of the parameter order. l1 feeds the first
		// node list and l2 the second, and every element must cast to TSDNode.
		TSSeparationConstraint tSSeparationConstraint = new TSSeparationConstraint(-1, i2, i1);
		tSSeparationConstraint.setSpacing(d);
		Iterator iterator = l1.iterator();
		while (iterator.hasNext())
		{
			tSSeparationConstraint.addNodeToFirstList((TSDNode)iterator.next());
		}
		iterator = l2.iterator();
		while (iterator.hasNext())
		{
			tSSeparationConstraint.addNodeToSecondList((TSDNode)iterator.next());
		}
		SynoFenConstraintManager synoFenConstraintManager = getOrCreateConstraintManager();
		synoFenConstraintManager.addConstraint(tSSeparationConstraint);
		return tSSeparationConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSSequenceConstraint addSequenceConstraint(List l, int i1, double d, int i2)
	{
		// As with separation, the last int parameter comes before i1 in the constructor call.
		TSSequenceConstraint tSSequenceConstraint = new TSSequenceConstraint(-1, i2, i1);
		tSSequenceConstraint.setSpacing(d);
		tSSequenceConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSSequenceConstraint);
		return tSSequenceConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSBandFloatingRegionConstraint addBandFloatingRegionConstraint(List l, int i1, double d, int i2)
	{
		// Same argument order as the sequence constraint; d is stored as the distance, not as
		// spacing.
		TSBandFloatingRegionConstraint tSBandFloatingRegionConstraint = new TSBandFloatingRegionConstraint(-1, i2, i1);
		tSBandFloatingRegionConstraint.setDistance(d);
		tSBandFloatingRegionConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSBandFloatingRegionConstraint);
		return tSBandFloatingRegionConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSCircleFixedRegionConstraint addCircleFixedRegionConstraint(List l, double d1, double d2, double d3, int i)
	{
		// The centre (d1, d2) and radius d3 are set one by one before the nodes in l are added.
		TSCircleFixedRegionConstraint tSCircleFixedRegionConstraint = new TSCircleFixedRegionConstraint(-1, i);
		tSCircleFixedRegionConstraint.setX(d1);
		tSCircleFixedRegionConstraint.setY(d2);
		tSCircleFixedRegionConstraint.setRadius(d3);
		tSCircleFixedRegionConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSCircleFixedRegionConstraint);
		return tSCircleFixedRegionConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void insertConstraint(SynoFenConstraint tslc)
	{
		// Accepts a constraint built elsewhere and registers it the same way, creating the manager
		// if needed.
		getOrCreateConstraintManager().addConstraint(tslc);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void removeConstraint(SynoFenConstraint tslc)
	{
		// Unlike the add methods, this does not create a manager; with no manager the call does
		// nothing.
		SynoFenConstraintManager constraintManager = getConstraintManager();
		if (constraintManager != null)
		{
			constraintManager.removeConstraint(tslc);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void removeAllConstraints()
	{
		SynoFenConstraintManager constraintManager = getConstraintManager();
		if (constraintManager != null)
		{
			constraintManager.clear();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual List getConstraints()
	{
		SynoFenConstraintManager constraintManager = getConstraintManager();
		if (constraintManager != null)
		{
			return constraintManager.getConstraints();
		}
		// Null, not an empty list, is returned when no constraint manager has ever been stored.
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSOpenGroupConstraint addOpenGroupConstraint(List l, int i)
	{
		TSOpenGroupConstraint tSOpenGroupConstraint = new TSOpenGroupConstraint(-1, i);
		tSOpenGroupConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSOpenGroupConstraint);
		return tSOpenGroupConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSOpenGroupConstraint addOpenGroupConstraint(List l)
	{
		// The one-argument group overloads use the constraint's parameterless constructor instead
		// of passing -1 and an int.
		TSOpenGroupConstraint tSOpenGroupConstraint = new TSOpenGroupConstraint();
		tSOpenGroupConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSOpenGroupConstraint);
		return tSOpenGroupConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSSeparateGroupConstraint addSeparateGroupConstraint(List l)
	{
		TSSeparateGroupConstraint tSSeparateGroupConstraint = new TSSeparateGroupConstraint();
		tSSeparateGroupConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSSeparateGroupConstraint);
		return tSSeparateGroupConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual TSClosedGroupConstraint addClosedGroupConstraint(List l)
	{
		TSClosedGroupConstraint tSClosedGroupConstraint = new TSClosedGroupConstraint();
		tSClosedGroupConstraint.addAll(l);
		getOrCreateConstraintManager().addConstraint(tSClosedGroupConstraint);
		return tSClosedGroupConstraint;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void dispose()
	{
		// Only detaches the manager from the graph manager. The manager and its constraints stay
		// in the input data, and a later add reuses this unbound manager.
		if (getConstraintManager() != null)
		{
			getConstraintManager().setGraphManager(null);
		}
	}
}
