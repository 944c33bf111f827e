/*
 * Describes the analysis service to the service framework: its names, serializer, option
 * description file, enumeration table, and constraint XML reader and writer. The static
 * constructor builds one serializer, one shared Instance and one description reader, and every
 * instance returns those same objects from its getters. readConstraintManager finds the object
 * named by an element's parent attribute and makes sure a constraint manager is stored on it,
 * creating a default one if needed. It then has a manager reader parse the element into that
 * manager.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.dotnet
{
    [Serializable]
	public class AnalysisServiceName : com.soldetro.service.TSServiceName
	{
		[NonSerialized]
        public static com.soldetro.service.TSServiceName Instance;

		[NonSerialized]
        internal static com.soldetro.service.TSSerializer serializer;

        [NonSerialized]
        internal static com.soldetro.service.TSServiceDescriptionReader descriptionReader;

        private const long SerialVersionUid = -2655657222949263967L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeStatics()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AnalysisServiceName()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override com.soldetro.service.xml.TSConstraintXMLReader getConstraintReader()
		{
			// A new reader is built on each call, so callers never share one reader object.
			return new ClusterConstraintXMLReader();
		}

		public override com.soldetro.service.TSServiceDescriptionReader getServiceDescription()
		{
			return descriptionReader;
		}

		public override string getDefaultName()
		{
			return "analysis";
		}

		public override com.soldetro.service.TSSerializer getSerializer()
		{
			return serializer;
		}

		public override string getServiceClassName()
		{
			return "TSAnalysisService";
		}

		public override string getServiceFullClassName()
		{
			return "com.soldetro.service.analysis.server.TSAnalysisService";
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override com.soldetro.service.xml.TSConstraintXMLWriter getConstraintWriter()
		{
			return new ClusterConstraintXmlWriter();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override com.soldetro.util.xml.TSMappingTable getEnumerationTable()
		{
			return ConstraintMappingTable.GetInstance();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void readConstraintManager(org.w3c.dom.Element e, com.soldetro.service.xml.TSServiceInputDataXMLReader tssidxmlr)
		{
			// Resolves the parent attribute to an object the top-level reader has already read. An
			// id that resolves to nothing throws TSObjectNotFoundException carrying that id.
			string parentId = com.soldetro.util.xml.TSXMLUtilities.parseStringAttribute("parent", e);
			object obj = ((com.soldetro.util.xml.TSTopLevelXMLReader)tssidxmlr).getObject(parentId);
			if (obj == null)
			{
				throw new com.soldetro.util.xml.TSObjectNotFoundException(parentId);
			}
			// The manager is stored as an option on the parent object, so a second call for the
			// same parent reuses the stored manager rather than replacing it.
			com.soldetro.service.TSConstraintManager manager = (com.soldetro.service.TSConstraintManager)tssidxmlr.getServiceInputData().getValue(obj, "clustering:graph:constraintManager");
			if (manager == null)
			{
				manager = new DefaultConstraintManager();
				tssidxmlr.getServiceInputData().setOption(obj, "clustering:graph:constraintManager", (DefaultConstraintManager)manager);
			}
			if (e != null)
			{
				// The manager reader is given this reader as parent, this service's constraint
				// reader and the target manager, all before it processes the element.
				com.soldetro.service.xml.TSConstraintManagerXMLReader managerReader = new com.soldetro.service.xml.TSConstraintManagerXMLReader();
				((com.soldetro.util.xml.TSXMLReader)managerReader).setParent(tssidxmlr);
				managerReader.setConstraintReader(getConstraintReader());
				managerReader.setConstraintManager(manager);
				managerReader.processDOMElement(e);
			}
		}

		static AnalysisServiceName()
		{
			// The runtime runs this before the type is first used, so getSerializer and
			// getServiceDescription return these objects unless something assigns the fields
			// again.
			serializer = new CompressedServiceSerializer();
			Instance = new AnalysisServiceName();
			descriptionReader = new com.soldetro.service.TSServiceDescriptionReader("/com/soldetro/service/analysis/options.xml");
		}

		/// <summary>
		/// Deserialization constructor for ISerializable; it passes everything to the base class.
		/// </summary>
		protected AnalysisServiceName(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
