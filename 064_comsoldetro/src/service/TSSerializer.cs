/*
 * Turns service output data into a string and back: the data is written as XML by
 * TSServiceOutputDataXMLWriter, gzip-compressed as UTF-8 and Base64-encoded, and
 * outputDataFromString reverses the same steps in the opposite order. Subclasses supply the
 * input-data conversions through the two abstract methods, which also return a TSObjectTable. Both
 * output methods take the TSObjectTable from the caller and hand it to the XML reader or writer
 * along with the output data. IOException is rethrown as TSRuntimeException with the original
 * attached.
 */
using System;
using System.Runtime.Serialization;
using com.soldetro.service.xml;
using com.soldetro.util;
using com.soldetro.util.xml;
using java.io;
using java.lang;
using java.util.zip;
namespace com.soldetro.service
{
	
	/// <exclude/>
	[IKVM.Attributes.SourceFileAttribute((string) null)]
	[Serializable]
	public abstract class TSSerializer : java.lang.Object, java.io.Serializable.__Interface, ISerializable
	{
		public abstract TSObjectTable inputDataFromString(string str, TSServiceInputData tssid, TSServiceName tssn);
		
		public abstract TSObjectTable inputDataToString(TSServiceInputData tssid, StringBuffer sb, TSServiceName tssn);
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public TSSerializer()
		{
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void  outputDataFromString(string str, TSObjectTable tsot, TSServiceOutputData tssod, TSServiceName tssn)
		{
			{
				try
				{
					// The service name is set before reading, so tssod carries it even when
					// decoding fails.
					tssod.setServiceName(tssn);
					// Base64 decode, gunzip and a UTF-8 reader, which is the reverse of the steps
					// outputDataToString takes.
					BufferedReader br = new BufferedReader(new InputStreamReader(new GZIPInputStream(new ByteArrayInputStream(com.soldetro.util.Base64.decode(str))), "UTF-8"));
					TSServiceOutputDataXMLReader r = new TSServiceOutputDataXMLReader(br);
					r.setObjectTable(tsot);
					r.setServiceOutputData(tssod);
					r.read();
				}
				catch (IOException e)
				{
					// Rethrown unchecked with the cause kept through setOriginalException, so
					// callers need not handle IOException.
					TSRuntimeException e2 = new TSRuntimeException(e.getMessage());
					e2.setOriginalException(e);
					throw e2;
				}
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string outputDataToString(TSObjectTable tsot, TSServiceOutputData tssod, TSServiceName tssn)
		{
			{
				try
				{
					ByteArrayOutputStream baos = new ByteArrayOutputStream();
					// Characters are encoded as UTF-8 before gzip, which matches the charset
					// outputDataFromString reads with.
					OutputStreamWriter writer = new OutputStreamWriter(new GZIPOutputStream(baos), "UTF-8");
					TSServiceOutputDataXMLWriter w = new TSServiceOutputDataXMLWriter(writer);
					w.setObjectTable(tsot);
					w.setServiceOutputData(tssod);
					// Indenting is turned off, so no whitespace is added to the XML before it is
					// compressed.
					w.setIndenting(false);
					w.write();
					// The compressed bytes collected in baos are Base64-encoded into the returned
					// string.
					return com.soldetro.util.Base64.encodeBytes(baos.toByteArray());
				}
				catch (IOException e)
				{
					TSRuntimeException e2 = new TSRuntimeException(e.getMessage());
					e2.setOriginalException(e);
					throw e2;
				}
			}
		}
		
		[System.Security.SecurityCritical]
		[IKVM.Attributes.HideFromJavaAttribute]
		protected virtual void  GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}
		
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}
		
		[IKVM.Attributes.HideFromJavaAttribute]
		protected TSSerializer(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}

		private const long serialVersionUID = 1L;
	}
}
