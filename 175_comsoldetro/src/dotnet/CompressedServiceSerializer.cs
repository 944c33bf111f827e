/*
 * Serializes service input data to a compact text form and back: the graph and the options are
 * written as one composite XML document, gzip-compressed, UTF-8 encoded and then Base64 encoded.
 * Reading reverses each layer in the opposite order and stores the rebuilt graph back into the
 * input data. Both directions return the object table of the XML writer or reader, and return null
 * when an IOException occurs.
 */
using System;
namespace com.soldetro.dotnet
{
	using System.Runtime.Serialization;
	using PrinoVan = com.soldetro.graph.PrinoVan;
	using PrinoVanXMLWriter = com.soldetro.graph.xml.PrinoVanXMLWriter;
	using Base64 = com.soldetro.util.Base64;
	using TSObjectTable = com.soldetro.util.xml.TSObjectTable;
	using TSCompositeXMLReader = com.soldetro.util.xml.TSCompositeXMLReader;
	using TSCompositeXMLWriter = com.soldetro.util.xml.TSCompositeXMLWriter;
	using TSSerializer = com.soldetro.service.TSSerializer;
	using TSServiceInputData = com.soldetro.service.TSServiceInputData;
	using TSServiceName = com.soldetro.service.TSServiceName;
	using TSServiceInputDataXMLReader = com.soldetro.service.xml.TSServiceInputDataXMLReader;
	using TSServiceInputDataXMLWriter = com.soldetro.service.xml.TSServiceInputDataXMLWriter;
	
    [Serializable]
    public class CompressedServiceSerializer : TSSerializer
    {
        private const long SerialVersionUid = -5109165823756481615L;
        
        public CompressedServiceSerializer()
        {
        }
		
        public sealed override TSObjectTable inputDataToString(TSServiceInputData input, java.lang.StringBuffer buffer, TSServiceName name)
        {
            try
            {
                java.io.ByteArrayOutputStream outByteArray = new java.io.ByteArrayOutputStream();
                // The gzip stream wraps the byte array and the UTF-8 writer wraps the gzip stream,
                // so the bytes taken from the array at the end are the compressed form.
                java.io.OutputStreamWriter outOSW = new java.io.OutputStreamWriter(new java.util.zip.GZIPOutputStream(outByteArray), "UTF-8");
                TSCompositeXMLWriter compositeXMLWriter = new TSCompositeXMLWriter(outOSW);
                PrinoVan graph = (PrinoVan)input.getValue(null, "all:none:graph");
                compositeXMLWriter.setIndenting(false);
                // The graph section is written only when the input holds a graph under
                // all:none:graph.
                if (graph != null)
                {
                    compositeXMLWriter.setWriter("graph", new PrinoVanXMLWriter());
                    compositeXMLWriter.setObjectToWrite("graph", graph);
                }
                TSServiceInputDataXMLWriter writer2 = new TSServiceInputDataXMLWriter();
                // Default values are left out of the written options.
                writer2.setWritingDefaults(false);
                // Options are written under the service's default name, so reading must use the
                // same service name to find them.
                compositeXMLWriter.setWriter(name.getDefaultName(), writer2);
                compositeXMLWriter.setObjectToWrite(name.getDefaultName(), input);
                compositeXMLWriter.write();
                // The Base64 text is appended, so existing buffer contents are kept ahead of it.
                buffer.append(Base64.encodeBytes(outByteArray.toByteArray()));
                return compositeXMLWriter.getObjectTable();
            }
            catch (java.io.IOException)
            {
                return null;
            }
        }

        public sealed override TSObjectTable inputDataFromString(string input, TSServiceInputData output, TSServiceName name)
        {
            try
            {
                java.io.BufferedReader inBR = new java.io.BufferedReader(new java.io.InputStreamReader(new java.util.zip.GZIPInputStream(new java.io.ByteArrayInputStream(Base64.decode(input))), "UTF-8"));
                TSCompositeXMLReader reader = new  TSCompositeXMLReader(inBR);
                // A fresh empty graph is always registered, so the output receives a graph under
                // all:none:graph even when the payload held none.
                PrinoVan input2 = new PrinoVan();
                reader.setReader("graph", new com.soldetro.graph.xml.PrinoVanXMLReader());
                reader.setObjectToRead("graph", input2);
                TSServiceInputDataXMLReader tSServiceInputDataXMLReader = new TSServiceInputDataXMLReader();
                reader.setReader(name.getDefaultName(), tSServiceInputDataXMLReader);
                reader.setObjectToRead(name.getDefaultName(), output);
                try
                {
                    reader.read();
                }
                catch (System.Exception e)
                {
                    // Exceptions that map to java.lang.Exception are swallowed and processing
                    // continues with whatever was read; any other exception is rethrown.
                    if (IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(e, IKVM.Runtime.ByteCodeHelper.MapFlags.Unused) == null)
                    {
                        throw;
                    }
                }
                try
                {
                    output.setOption(null, "all:none:graph", input2);
                    return reader.getObjectTable();
                }
                catch (java.io.IOException)
                {
                    return null;
                }
            }
            catch (java.io.IOException)
            {
                return null;
            }
        }
        
        protected CompressedServiceSerializer(SerializationInfo info, StreamingContext context)
        : base(info, context)
        {
		}
    }
}
