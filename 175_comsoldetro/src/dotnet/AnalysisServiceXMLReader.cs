/*
 * Reads an analysis service document from a reader, file, string or URL into a graph and named
 * service input data. The four public constructors register a PrinoVanXMLReader under the key
 * "graph". SetInputData then registers the object to fill and a TSServiceInputDataXMLReader under
 * the caller's name, and hands that reader the usingLatestDefaults flag. SetUsingLatestDefaults
 * therefore has to be called before SetInputData for the flag to take effect. Node and edge
 * readers are set on whichever graph reader is registered at the time.
 */
namespace com.soldetro.dotnet
{
	using System;

	using com.soldetro.graph;
	using com.soldetro.graph.xml;
	using com.soldetro.service;
	using com.soldetro.service.xml;
	using com.soldetro.util.xml;

	using java.io;
	using java.net;

	[Serializable()]
	public class AnalysisServiceXMLReader : TSCompositeXMLReader
	{
		/// <summary>
		/// Copied into each input data reader when SetInputData creates it, so changing it
		/// afterwards leaves readers that are already registered as they were.
		/// </summary>
		internal bool usingLatestDefaults;

		private const long serialVersionUID = 1942672545472687217L;

		public virtual void SetInputData(string str, TSServiceInputData tssid)
		{
			this.setObjectToRead(str, tssid);
			// Marks the input data as belonging to the analysis service before its reader is
			// attached under the same name.
			tssid.setServiceName(AnalysisServiceName.Instance);
			TSServiceInputDataXMLReader tSServiceInputDataXMLReader = new TSServiceInputDataXMLReader(str);
			tSServiceInputDataXMLReader.setUsingLatestDefaults(this.usingLatestDefaults);
			this.setReader(str, tSServiceInputDataXMLReader);
		}

		public virtual PrinoVanXMLReader GetGraphReader()
		{
			// The cast fails if something other than a PrinoVanXMLReader has been registered under
			// "graph".
			return (PrinoVanXMLReader)this.getReader("graph");
		}

		private void InitReaders()
		{
			this.setReader("graph", new PrinoVanXMLReader());
		}

		public AnalysisServiceXMLReader(Reader reader)
			: base(reader)
		{
			this.InitReaders();
		}

		public AnalysisServiceXMLReader(File file)
			: base(file)
		{
			this.InitReaders();
		}

		public AnalysisServiceXMLReader(string str)
			: base(str)
		{
			this.InitReaders();
		}

		public AnalysisServiceXMLReader(URL url)
			: base(url)
		{
			this.InitReaders();
		}

		public virtual PrinoVan GetGraph()
		{
			return (PrinoVan)this.getObjectToRead("graph");
		}

		public virtual void SetGraph(PrinoVan tsg)
		{
			this.setObjectToRead("graph", tsg);
		}

		public virtual void SetGraphReader(PrinoVanXMLReader tsgxmlr)
		{
			this.setReader("graph", tsgxmlr);
		}

		public virtual TSServiceInputData GetInputData(string str)
		{
			return (TSServiceInputData)this.getObjectToRead(str);
		}

		public virtual void SetInputData(TSServiceInputData tssid)
		{
			// Uses the analysis service's default name as the key, so a later GetInputData call
			// must pass that same name.
			this.SetInputData(AnalysisServiceName.Instance.getDefaultName(), tssid);
		}

		public virtual void SetNodeReader(TSNodeXMLReader tsnxmlr)
		{
			// Both setters go through GetGraphReader, so call them after any SetGraphReader or
			// they act on the reader that gets replaced.
			this.GetGraphReader().setNodeReader(tsnxmlr);
		}

		public virtual void SetEdgeReader(TSEdgeXMLReader tsexmlr)
		{
			this.GetGraphReader().setEdgeReader(tsexmlr);
		}

		protected internal override string getVersion()
		{
			return ProductInfo.GetVersion();
		}

		protected internal override string getProductName()
		{
			return ProductInfo.GetProductName();
		}

		protected internal override string getProductEdition()
		{
			return ProductInfo.GetProductEdition();
		}

		public virtual void SetUsingLatestDefaults(bool value)
		{
			int num = (value ? 1 : 0);
			this.usingLatestDefaults = num != 0;
		}

		/// <summary>
		/// Unlike the public constructors, this one does not call InitReaders.
		/// </summary>
		protected AnalysisServiceXMLReader(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
