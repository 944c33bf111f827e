/*
 * Composite XML writer that emits a graph together with analysis service input data. Construction
 * from a writer, file or file name registers a graph writer and turns templates off; graph and
 * input data are then attached by key, and node and edge writers are set on the registered graph
 * writer. Version, product name and edition are supplied from ProductInfo.
 */
namespace com.soldetro.dotnet
{
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using TSEdgeXMLWriter = com.soldetro.graph.xml.TSEdgeXMLWriter;
	using PrinoVanXMLWriter = com.soldetro.graph.xml.PrinoVanXMLWriter;
	using TSNodeXMLWriter = com.soldetro.graph.xml.TSNodeXMLWriter;
	using TSServiceInputData = com.soldetro.service.TSServiceInputData;
	using TSCompositeXMLWriter = com.soldetro.util.xml.TSCompositeXMLWriter;
	using TSServiceInputDataXMLWriter = com.soldetro.service.xml.TSServiceInputDataXMLWriter;
	
    public class GraphServiceXmlWriter : TSCompositeXMLWriter
    {
        public virtual void WriteInputData(string str, TSServiceInputData tssid)
        {
            this.setObjectToWrite(str, tssid);
            // The data is stamped with the analysis service name, replacing any service name
            // already set on it.
            tssid.setServiceName(AnalysisServiceName.Instance);
            this.setWriter(str, new TSServiceInputDataXMLWriter(str));
        }
		
        /// <summary>
        /// The cast assumes that the writer registered under "graph" is a PrinoVanXMLWriter.
        /// Initialize and SetGraphWriter both keep this true.
        /// </summary>
        public virtual PrinoVanXMLWriter GetGraphWriter()
        {
            return (PrinoVanXMLWriter)this.getWriter("graph");
        }
        
        private void Initialize()
        {
            PrinoVanXMLWriter prinoVanXMLWriter = new PrinoVanXMLWriter();
            this.setWriter(prinoVanXMLWriter.getTagName(), prinoVanXMLWriter);
            // Templates are disabled for every instance, since all three constructors call
            // Initialize.
            this.setUsingTemplates(false);
        }
        
        public GraphServiceXmlWriter(java.io.Writer writer)
        : base(writer)
        {
            this.Initialize();
        }
        
        public GraphServiceXmlWriter(java.io.File file)
        : base(file)
        {
            this.Initialize();
        }
        
        public GraphServiceXmlWriter(string filename)
        : base(filename)
        {
            this.Initialize();
        }
		
        public virtual PrinoVan GetGraph()
        {
            return (PrinoVan)this.getObjectToWrite("graph");
        }
		
        public virtual void SetGraph(PrinoVan prinoVan)
        {
            this.setObjectToWrite("graph", prinoVan);
        }
		
        public virtual void SetGraphWriter(PrinoVanXMLWriter prinoVanXMLWriter)
        {
            this.setWriter("graph", prinoVanXMLWriter);
        }
		
        public virtual TSServiceInputData GetInputData(string str)
        {
            return (TSServiceInputData)this.getObjectToWrite(str);
        }
		
        public virtual void SetInputData(TSServiceInputData data)
        {
            // Stores the data under the analysis service's default name, which is the key
            // GetInputData must then be given to read it back.
            this.WriteInputData(AnalysisServiceName.Instance.getDefaultName(), data);
        }
		
        public virtual void SetNodeWriter(TSNodeXMLWriter tSNodeXMLWriter)
        {
            // Needs a PrinoVanXMLWriter registered under graph; otherwise the cast in
            // GetGraphWriter throws InvalidCastException.
            this.GetGraphWriter().setNodeWriter(tSNodeXMLWriter);
        }
		
        public virtual void SetEdgeWriter(TSEdgeXMLWriter tSEdgeXMLWriter)
        {
            // Same precondition as SetNodeWriter.
            this.GetGraphWriter().setEdgeWriter(tSEdgeXMLWriter);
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
    }
}
