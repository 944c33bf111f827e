/*
 * Turns service input data into a single text string and back. Writing streams a graph manager and
 * the input data as XML through a UTF-8 writer, gzip and a byte buffer, then encodes the bytes as
 * Base64; reading undoes those steps in reverse order. Both sides name their sections graphManager
 * and the service's default name, so a string reads back only under the same service name. Each
 * method returns the object table built by the top-level writer or reader, or null after an
 * IOException.
 */
using System;
using com.soldetro.drawing;
using com.soldetro.drawing.xml;
using com.soldetro.service.xml;
using com.soldetro.util;
using com.soldetro.util.xml;
using System.Runtime.Serialization;
using java.io;
using java.util.zip;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.layout
{
	[Serializable]
	public class SynoFenSerializer : TSSerializer
	{
		private const long serialVersionUID = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenSerializer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TSObjectTable inputDataToString(TSServiceInputData tssid, java.lang.StringBuffer sb, TSServiceName tssn)
		{
			try
			{
				java.io.ByteArrayOutputStream byteArrayOutputStream = new java.io.ByteArrayOutputStream();
				TSCompositeXMLWriter compositeWriter = new TSCompositeXMLWriter(new java.io.OutputStreamWriter(new java.util.zip.GZIPOutputStream(byteArrayOutputStream), "UTF-8"));
				compositeWriter.setIndenting(false);
				// The graph manager is optional. Without it, no graphManager section is written
				// and the input-data writer gets no object table.
				TSDGraphManager tSDGraphManager = (TSDGraphManager)tssid.getValue(null, "all:all:none:graphManager");
				TSServiceInputDataXMLWriter inputDataWriter = new TSServiceInputDataXMLWriter();
				if (tSDGraphManager != null)
				{
					compositeWriter.setWriter("graphManager", new TSDGraphManagerXMLWriter());
					compositeWriter.setObjectToWrite("graphManager", tSDGraphManager);
					// The table is sized from the graph manager's object count.
					inputDataWriter.setObjectTable(new TSObjectTable(tSDGraphManager.numberOfObjects()));
				}
				inputDataWriter.setWritingDefaults(false);
				compositeWriter.setWriter(tssn.getDefaultName(), inputDataWriter);
				compositeWriter.setObjectToWrite(tssn.getDefaultName(), tssid);
				((TSTopLevelXMLWriter)compositeWriter).write();
				// Encoding runs only after write returns, so if write throws an IOException,
				// nothing is appended to sb and null is returned.
				sb.append(Base64.encodeBytes(byteArrayOutputStream.toByteArray()));
				return ((TSTopLevelXMLWriter)compositeWriter).getObjectTable();
			}
			catch (java.io.IOException)
			{
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public sealed override TSObjectTable inputDataFromString(string str, TSServiceInputData tssid, TSServiceName tssn)
		{
			try
			{
				object inputStreamReader = new java.io.InputStreamReader(new java.util.zip.GZIPInputStream(new java.io.ByteArrayInputStream(Base64.decode(str))), "UTF-8");
				TSCompositeXMLReader compositeReader = new TSCompositeXMLReader(new java.io.BufferedReader((java.io.Reader)inputStreamReader));
				// A new TSDGraphManager is always supplied as the target for the graphManager
				// section, whether or not the string holds one.
				TSDGraphManager tSDGraphManager = new TSDGraphManager();
				compositeReader.setReader("graphManager", new TSDGraphManagerXMLReader());
				compositeReader.setObjectToRead("graphManager", tSDGraphManager);
				TSServiceInputDataXMLReader inputDataReader = new TSServiceInputDataXMLReader();
				compositeReader.setReader(tssn.getDefaultName(), inputDataReader);
				compositeReader.setObjectToRead(tssn.getDefaultName(), tssid);
				((TSTopLevelXMLReader)compositeReader).read();
				return ((TSTopLevelXMLReader)compositeReader).getObjectTable();
			}
			catch (java.io.IOException)
			{
			}
			return null;
		}

		[HideFromJava]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected SynoFenSerializer(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
		{
		}
	}
}
