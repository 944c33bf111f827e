/*
 * Reads and writes circular layout options for one graph and its nodes and edges. All values live
 * in the shared service input data under string keys. Getters pass a key to base-class helpers
 * that convert the stored value. Each setter first runs a private range check that throws
 * TSServiceException with a numeric code, and stores the value only if the check passes. Cluster
 * layout style and node embedding also consult an alternate key, so values written under another
 * name still take effect. Graph-level options all target getGraph().
 */
using System;
using com.soldetro.drawing;
namespace com.soldetro.service.layout
{
	public class TSCircularLayoutInputTailor : TSGeneralLayoutInputTailor
	{
		public TSCircularLayoutInputTailor(TSServiceInputData tssid)
			: base(tssid)
		{
		}

		/// <summary>
		/// Edge cost is kept per edge, and getOptionAsInteger reads the same key that setCost
		/// writes.
		/// </summary>
		public virtual int getCost(TSDEdge tsde)
		{
			return getOptionAsInteger(tsde, "layout:circular:edge:cost");
		}

		public virtual void setCost(TSDEdge tsde, int i)
		{
			// Widened to double so the shared bound check can run; a cost such as -1 throws code
			// 39 and nothing is stored.
			ValidateEdgeCost((double)i);
			getInputData().setOption(tsde, "layout:circular:edge:cost", i);
		}

		public TSCircularLayoutInputTailor(TSServiceInputData tssid, TSDGraph tsdg)
			: base(tssid, tsdg)
		{
		}

		public virtual double getBalance()
		{
			return getOptionAsDouble(getGraph(), "layout:circular:graph:balance");
		}

		/// <summary>
		/// Looks up the current key first, then the alternate clusterGraphLayoutStyle key, and only
		/// then falls back to getOptionAsInteger. For example, with only the alternate key set to
		/// 3, num is 3. The winning value is passed to getValidEnumeration under the current key.
		/// </summary>
		public virtual int getClusterLayoutStyle()
		{
			// Stored values are cast to java.lang.Integer, so a value of another type under either
			// key throws InvalidCastException.
			java.lang.Integer value = (java.lang.Integer)getInputData().getValue(getGraph(), "layout:circular:graph:clusterLayoutStyle");
			java.lang.Integer value2 = (java.lang.Integer)getInputData().getValue(getGraph(), "layout:circular:graph:clusterGraphLayoutStyle");
			int num;
			if (value != null)
			{
				num = value.intValue();
			}
			else if (value2 != null)
			{
				num = value2.intValue();
			}
			else
			{
				num = getOptionAsInteger(getGraph(), "layout:circular:graph:clusterLayoutStyle");
			}
			return getValidEnumeration(num, "layout:circular:graph:clusterLayoutStyle");
		}

		public virtual double getClusterSizeFactor()
		{
			return getOptionAsDouble(getGraph(), "layout:circular:graph:clusterSizeFactor");
		}

		public virtual double getClusterSpacing()
		{
			return getOptionAsDouble(getGraph(), "layout:circular:graph:clusterSpacing");
		}

		/// <summary>
		/// The all-layouts key wins over the hierarchical key, and a stored value counts only if it
		/// is a java.lang.Boolean; otherwise the getOptionAsBoolean default is used.
		/// </summary>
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
				bool flag = ((java.lang.Boolean)value2).booleanValue();
				// Copies the hierarchical value into the all-layouts key, so the next call takes
				// the first branch; this read therefore writes to the input data.
				setEmbedded(tsdn, flag);
				result = flag;
			}
			else
			{
				result = getOptionAsBoolean(tsdn, "layout:all:node:embedded");
			}
			return result;
		}

		public virtual int getMaxNumberOfClusters()
		{
			return getOptionAsInteger(getGraph(), "layout:circular:graph:maxNumberOfClusters");
		}

		public virtual int getMinNumberOfClusters()
		{
			return getOptionAsInteger(getGraph(), "layout:circular:graph:minNumberOfClusters");
		}

		public virtual double getNodeSpacing()
		{
			return getOptionAsDouble(getGraph(), "layout:circular:graph:nodeSpacing");
		}

		public virtual int getQuality()
		{
			return getValidEnumeration(getGraph(), "layout:circular:graph:quality");
		}

		public virtual int getWeight(TSDNode tsdn)
		{
			return getOptionAsInteger(tsdn, "layout:circular:node:weight");
		}

		/// <summary>
		/// Negative spacing such as -0.5 throws code 32; zero is accepted.
		/// </summary>
		private void ValidateNodeSpacing(double d)
		{
			if (d < 0.0 || d > double.PositiveInfinity)
			{
				throw new TSServiceException(32, "Invalid node spacing specified!");
			}
		}

		/// <summary>
		/// Only 0, 1 and 2 pass; any other value throws code 38 before setQuality stores anything.
		/// </summary>
		private void ValidateQuality(int i)
		{
			if (i != 0 && i != 1 && i != 2)
			{
				throw new TSServiceException(38, "Invalid quality specified!");
			}
		}

		/// <summary>
		/// Shares code 32 with node spacing, so only the message tells the two apart; negative
		/// values throw.
		/// </summary>
		private void ValidateClusterSpacing(double d)
		{
			if (d < 0.0 || d > double.PositiveInfinity)
			{
				throw new TSServiceException(32, "Invalid cluster spacing specified!");
			}
		}

		/// <summary>
		/// Only the codes 3 and 4 pass; any other value throws code 42.
		/// </summary>
		private void ValidateClusterLayoutStyle(int i)
		{
			if (i != 4 && i != 3)
			{
				throw new TSServiceException(42, "Invalid cluster layout style specified!");
			}
		}

		/// <summary>
		/// The upper bound equals int.MaxValue, so for the int costs that setCost passes, only
		/// negative values throw code 39.
		/// </summary>
		private void ValidateEdgeCost(double d)
		{
			if (d < 0.0 || d > 2.147483647E+09)
			{
				throw new TSServiceException(39, "Invalid edge cost specified!");
			}
		}

		/// <summary>
		/// Zero or a negative count throws code 43; every positive int passes.
		/// </summary>
		private void ValidateMinNumberOfClusters(int i)
		{
			if (i < 1 || i > 2147483647)
			{
				throw new TSServiceException(43, "Invalid minimum number of clusters specified!");
			}
		}

		/// <summary>
		/// Same bounds as edge cost but with code 40; for the int weights from setWeight, only
		/// negatives throw.
		/// </summary>
		private void ValidateNodeWeight(double d)
		{
			if (d < 0.0 || d > 2.147483647E+09)
			{
				throw new TSServiceException(40, "Invalid node weight specified!");
			}
		}

		/// <summary>
		/// Zero or a negative count throws code 44; each bound is checked on its own.
		/// </summary>
		private void ValidateMaxNumberOfClusters(int i)
		{
			if (i < 1 || i > 2147483647)
			{
				throw new TSServiceException(44, "Invalid maximum number of clusters specified!");
			}
		}

		/// <summary>
		/// Accepts 0.2 through 5.0 inclusive; 0.1 or 5.5 throws code 41.
		/// </summary>
		private void ValidateBalance(double d)
		{
			if (d < 0.20000000000000001 || d > 5.0)
			{
				throw new TSServiceException(41, "Invalid balance specified!");
			}
		}

		/// <summary>
		/// Accepts 0.01 through 100.0 inclusive; values outside that range throw code 45.
		/// </summary>
		private void ValidateClusterSizeFactor(double d)
		{
			if (d < 0.01 || d > 100.0)
			{
				throw new TSServiceException(45, "Invalid cluster size factor specified!");
			}
		}

		/// <summary>
		/// The int round trip gives back b unchanged. The value is stored only under the
		/// all-layouts key, which getEmbedded reads first.
		/// </summary>
		public override void setEmbedded(TSDNode tsdn, bool b)
		{
			int i = b ? 1 : 0;
			getInputData().setOption(tsdn, "layout:all:node:embedded", i != 0);
		}

		/// <summary>
		/// Passes this tailor's style code 4 to the base setLayoutStyle.
		/// </summary>
		public override void setAsCurrentLayoutStyle()
		{
			setLayoutStyle(4);
		}

		public virtual void setQuality(int i)
		{
			ValidateQuality(i);
			// Stored through setValidEnumeration, which pairs with the getValidEnumeration read in
			// getQuality.
			setValidEnumeration(getGraph(), "layout:circular:graph:quality", i);
		}

		public virtual void setNodeSpacing(double d)
		{
			ValidateNodeSpacing(d);
			getInputData().setOption(getGraph(), "layout:circular:graph:nodeSpacing", (object)d);
		}

		public virtual void setClusterSpacing(double d)
		{
			ValidateClusterSpacing(d);
			getInputData().setOption(getGraph(), "layout:circular:graph:clusterSpacing", (object)d);
		}

		public virtual void setWeight(TSDNode tsdn, int i)
		{
			ValidateNodeWeight((double)i);
			getInputData().setOption(tsdn, "layout:circular:node:weight", i);
		}

		public virtual void setBalance(double d)
		{
			ValidateBalance(d);
			getInputData().setOption(getGraph(), "layout:circular:graph:balance", (object)d);
		}

		public virtual void setClusterLayoutStyle(int i)
		{
			ValidateClusterLayoutStyle(i);
			// Writes only the current key. Any value under clusterGraphLayoutStyle is then
			// shadowed, because getClusterLayoutStyle checks the current key first.
			setValidEnumeration(getGraph(), "layout:circular:graph:clusterLayoutStyle", i);
		}

		public virtual void setMaxNumberOfClusters(int i)
		{
			ValidateMaxNumberOfClusters(i);
			getInputData().setOption(getGraph(), "layout:circular:graph:maxNumberOfClusters", i);
		}

		public virtual void setMinNumberOfClusters(int i)
		{
			ValidateMinNumberOfClusters(i);
			getInputData().setOption(getGraph(), "layout:circular:graph:minNumberOfClusters", i);
		}

		public virtual void setClusterSizeFactor(double d)
		{
			ValidateClusterSizeFactor(d);
			getInputData().setOption(getGraph(), "layout:circular:graph:clusterSizeFactor", (object)d);
		}
	}
}
