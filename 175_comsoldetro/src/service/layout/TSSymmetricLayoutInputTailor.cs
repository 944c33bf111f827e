/*
 * Reads and writes symmetric layout options for a graph, its edges and its nodes, kept in the
 * shared service input data under string keys. Setters store values without local range checks.
 * Enumerated quality goes through setValidEnumeration, and other values go through setOption. Node
 * embedding prefers the all-layouts key, and on first read it copies a value found only under the
 * hierarchical key into the all-layouts key.
 */
using System;
using com.soldetro.drawing;
namespace com.soldetro.service.layout
{
	public class TSSymmetricLayoutInputTailor : TSGeneralLayoutInputTailor
	{
		public TSSymmetricLayoutInputTailor(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		/// <summary>
		/// Reads the desiredLengthMultiplier key that setDesiredLength writes, and returns the
		/// value as stored with no scaling here.
		/// </summary>
		public virtual double getDesiredLength(TSDEdge tsde)
		{
			return getOptionAsDouble(tsde, "layout:symmetric:edge:desiredLengthMultiplier");
		}

		public virtual void setDesiredLength(TSDEdge tsde, double d)
		{
			getInputData().setOption(tsde, "layout:symmetric:edge:desiredLengthMultiplier", (object)d);
		}

		public TSSymmetricLayoutInputTailor(TSServiceInputData tssid, TSDGraph tsdg)
			: base(tssid, tsdg)
		{
		}

		public override bool getEmbedded(TSDNode tsdn)
		{
			object value = getInputData().getValue(tsdn, "layout:all:node:embedded");
			object value2 = getInputData().getValue(tsdn, "layout:hierarchical:node:embedded");
			bool result;
			if (value != null && value is java.lang.Boolean)
			{
				result = ((java.lang.Boolean)value).booleanValue();
			}
			else if (value2 != null && value2 is java.lang.Boolean)
			{
				// Copies the hierarchical value into the all-layouts key, so later calls take the
				// first branch and this read writes to the input data.
				bool flag = ((java.lang.Boolean)value2).booleanValue();
				setEmbedded(tsdn, flag);
				result = flag;
			}
			else
			{
				result = getOptionAsBoolean(tsdn, "layout:all:node:embedded");
			}
			return result;
		}

		public virtual double getNodeSpacing()
		{
			return getOptionAsDouble(getGraph(), "layout:symmetric:graph:nodeSpacing");
		}

		public virtual int getQuality()
		{
			return getValidEnumeration(getGraph(), "layout:symmetric:graph:quality");
		}

		/// <summary>
		/// The seed is stored and returned as a plain int; any value, including zero or a negative
		/// one, passes through.
		/// </summary>
		public virtual int getRandomSeed()
		{
			return getOptionAsInteger(getGraph(), "layout:symmetric:graph:randomSeed");
		}

		/// <summary>
		/// The int round trip gives back b unchanged, and only the all-layouts key is written.
		/// </summary>
		public override void setEmbedded(TSDNode tsdn, bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(tsdn, "layout:all:node:embedded", i != 0);
		}

		public override void setAsCurrentLayoutStyle()
		{
			// Passes this tailor's style code 3 to the base setLayoutStyle.
			setLayoutStyle(3);
		}

		public virtual void setQuality(int i)
		{
			setValidEnumeration(getGraph(), "layout:symmetric:graph:quality", i);
		}

		public virtual void setNodeSpacing(double d)
		{
			getInputData().setOption(getGraph(), "layout:symmetric:graph:nodeSpacing", (object)d);
		}

		public virtual void setRandomSeed(int i)
		{
			getInputData().setOption(getGraph(), "layout:symmetric:graph:randomSeed", i);
		}

		/// <summary>
		/// Marked obsolete, yet getConstrained still reads the same key, so values written here are
		/// still returned.
		/// </summary>
		[Obsolete]
		public virtual void setConstrained(TSDNode tsdn, bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(tsdn, "layout:symmetric:node:constrained", i != 0);
		}

		public virtual bool getConstrained(TSDNode tsdn)
		{
			return getOptionAsBoolean(tsdn, "layout:symmetric:node:constrained");
		}
	}
}
