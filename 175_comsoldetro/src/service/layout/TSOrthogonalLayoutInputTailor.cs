/*
 * Reads and writes orthogonal layout options for the tailor's graph, namely spacing, quality, node
 * sizes, incremental mode, comb labeling and strict drawing fitting. It also handles the per-node
 * embedded flag. Some getters look through the current key and then one or more older keys in a
 * fixed order. When a value is found only under an older key, they copy it into the current key,
 * so later reads take the first branch. The setters write only the current keys.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.service.layout;

[SourceFile(null)]
public class TSOrthogonalLayoutInputTailor : TSGeneralLayoutInputTailor
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public TSOrthogonalLayoutInputTailor(TSServiceInputData tssid, TSDGraph tsdg)
		: base(tssid, tsdg)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override bool getEmbedded(TSDNode tsdn)
	{
		// Both keys are read raw so that the generic key takes priority over the
		// hierarchical-specific one.
		object value = base.getInputData().getValue(tsdn, "layout:all:node:embedded");
		object value2 = base.getInputData().getValue(tsdn, "layout:hierarchical:node:embedded");
		int num;
		if (value != null && value is java.lang.Boolean)
		{
			num = (((java.lang.Boolean)value).booleanValue() ? 1 : 0);
		}
		else if (value2 != null && value2 is java.lang.Boolean)
		{
			num = (((java.lang.Boolean)value2).booleanValue() ? 1 : 0);
			// Copies the hierarchical value into the generic key, so the next call returns it from
			// the first branch.
			setEmbedded(tsdn, 1 == num);
		}
		else
		{
			// Neither key holds a Boolean, so the base boolean helper supplies the value for the
			// generic key.
			num = (getOptionAsBoolean(tsdn, "layout:all:node:embedded") ? 1 : 0);
		}
		// The value is carried as 1 or 0 across the branches and turned back into a bool here.
		return 1 == num;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getHorizontalSpacingBetweenEdges()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:horizontalSpacingBetweenEdges");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getHorizontalSpacingBetweenNodes()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:horizontalSpacingBetweenNodes");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getKeepNodeSizes()
	{
		return getOptionAsBoolean(getGraph(), "layout:orthogonal:graph:keepNodeSizes");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual int getQuality()
	{
		return getValidEnumeration(getGraph(), "layout:orthogonal:graph:quality");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getStrictDrawingFitting()
	{
		// Precedence is strictDrawingFitting first, then strictAspectRatio, then aspectRatio; only
		// the first key holding a Number is used.
		object value = base.getInputData().getValue(getGraph(), "layout:orthogonal:graph:strictDrawingFitting");
		object value2 = base.getInputData().getValue(getGraph(), "layout:orthogonal:graph:strictAspectRatio");
		object value3 = base.getInputData().getValue(getGraph(), "layout:orthogonal:graph:aspectRatio");
		double result;
		if (value != null && value is Number)
		{
			result = ((Number)value).doubleValue();
		}
		else if (value2 != null && value2 is Number)
		{
			result = ((Number)value2).doubleValue();
			// Migrates the strictAspectRatio value into the current key; unlike the graph-manager
			// drawing fitting, no range check is applied.
			setStrictDrawingFitting(result);
		}
		else if (value3 != null && value3 is Number)
		{
			result = ((Number)value3).doubleValue();
			// The aspectRatio value is migrated the same way, so once a value has been read from
			// an older key, that key is no longer consulted.
			setStrictDrawingFitting(result);
		}
		else
		{
			// No key holds a Number, so the value comes from the base double helper for the
			// current key.
			result = getOptionAsDouble(getGraph(), "layout:orthogonal:graph:strictDrawingFitting");
		}
		return result;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getStrictIncremental()
	{
		return getOptionAsBoolean(getGraph(), "layout:orthogonal:graph:strictIncremental");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual bool getUseCombLabeling()
	{
		return getOptionAsBoolean(getGraph(), "layout:orthogonal:graph:useCombLabeling");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getVerticalSpacingBetweenEdges()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:verticalSpacingBetweenEdges");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getVerticalSpacingBetweenNodes()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:verticalSpacingBetweenNodes");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setEmbedded(TSDNode tsdn, bool b)
	{
		// Writes only the generic key. Since getEmbedded checks that key first, any stored
		// hierarchical value is no longer read.
		base.getInputData().setOption(tsdn, "layout:all:node:embedded", (b ? 1 : 0) != 0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setStrictDrawingFitting(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:strictDrawingFitting", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public TSOrthogonalLayoutInputTailor(TSServiceInputData tssid)
		: base(tssid)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void setAsCurrentLayoutStyle()
	{
		// Selects this style by passing code 2 to the inherited setLayoutStyle.
		setLayoutStyle(2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setHorizontalSpacingBetweenNodes(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:horizontalSpacingBetweenNodes", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setVerticalSpacingBetweenNodes(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:verticalSpacingBetweenNodes", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setHorizontalSpacingBetweenEdges(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:horizontalSpacingBetweenEdges", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setVerticalSpacingBetweenEdges(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:verticalSpacingBetweenEdges", d);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setQuality(int i)
	{
		// Goes through the base enumeration setter, which matches the enumeration check that
		// getQuality applies on read.
		setValidEnumeration(getGraph(), "layout:orthogonal:graph:quality", i);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setKeepNodeSizes(bool b)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:keepNodeSizes", (b ? 1 : 0) != 0);
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setAspectRatio(double d)
	{
		// These obsolete accessors share the strictDrawingFitting key and, unlike
		// getStrictDrawingFitting, do not look at the older keys.
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:strictDrawingFitting", d);
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getAspectRatio()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:strictDrawingFitting");
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setStrictAspectRatio(double d)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:strictDrawingFitting", d);
	}

	[Obsolete]
	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual double getStrictAspectRatio()
	{
		return getOptionAsDouble(getGraph(), "layout:orthogonal:graph:strictDrawingFitting");
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setStrictDrawingFitting(double d1, double d2)
	{
		// Stores the quotient d1 / d2 as computed, for example 4 and 3 give about 1.33. A zero d2
		// yields infinity or NaN under double division.
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:strictDrawingFitting", d1 / d2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setStrictIncremental(bool b)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:strictIncremental", (b ? 1 : 0) != 0);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void setUseCombLabeling(bool b)
	{
		base.getInputData().setOption(getGraph(), "layout:orthogonal:graph:useCombLabeling", (b ? 1 : 0) != 0);
	}
}
