namespace com.soldetro.drawing.xml
{
	using com.soldetro.drawing;
	using com.soldetro.graph;
	using com.soldetro.graph.xml;
	using com.soldetro.util.xml;
	using IKVM.Attributes;
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.Serialization;
	using org.w3c.dom;

	/// <summary>
	/// This is the base reader for reading TSDNode objects. TSDNode objects
	/// have 3 components, a label, a shape, and a set of connectors.  This
	/// class uses composition to delegate the reading of those components
	/// to other readers.  To extend the default reading for a component, you
	/// extend this base class and override the newXXXReader() method.
	/// </summary>
	[System.Serializable]
	public class TSDNodeXMLReader : TSNodeXMLReader
	{
		internal TSConnectorXMLReader connectorReader;
		internal TSNodeLabelXMLReader nodeLabelReader;

		private const long serialVersionUID = 1L;


		/// <summary>
		/// The connector and label readers are set up here, so subclasses can swap them by
		/// overriding the factory methods.
		/// </summary>
		public TSDNodeXMLReader() : base()
		{
			setConnectorReader(newConnectorReader());
			setNodeLabelReader(newNodeLabelReader());
		}

		private void createConnectors(Element eConnectors)
		{
			if (null != eConnectors)
			{
				for (object iter = TSXMLUtilities.getChildrenByName("connector", eConnectors).iterator(); ((java.util.Iterator)iter).hasNext();)
				{
					Element connDom = (Element)((java.util.Iterator)iter).next();

					createConnector(connDom);
				}
			}
		}

		private void createConnector(Element eConnector)
		{
			TSDNode tsdNode = (TSDNode)getNode();

			string connId = TSXMLHelper.parseID(eConnector);

			// Get/create a connector.
			TSConnector conn = (TSConnector)getObject(connId);

			if (null == conn)
			{
				conn = tsdNode.addConnector();
				setID(connId, conn);
			}

			// Read the rest of the connector information.
			getConnectorReader().setConnector(conn);
			getConnectorReader().processDOMElement(eConnector);
		}

		public virtual TSConnectorXMLReader getConnectorReader()
		{
			return connectorReader;
		}

		public virtual TSNodeLabelXMLReader getNodeLabelReader()
		{
			return nodeLabelReader;
		}

		protected internal virtual TSConnectorXMLReader newConnectorReader()
		{
			return new TSConnectorXMLReader();
		}

		protected internal virtual TSNodeLabelXMLReader newNodeLabelReader()
		{
			return new TSNodeLabelXMLReader();
		}

		public virtual void setConnectorReader(TSConnectorXMLReader tscxmlr)
		{
			connectorReader = tscxmlr;
			// The parent is set so the child reader can resolve IDs through this reader.
			connectorReader.setParent(this);
		}

		public virtual void setNodeLabelReader(TSNodeLabelXMLReader tsnlxmlr)
		{
			nodeLabelReader = tsnlxmlr;
			nodeLabelReader.setParent(this);
		}

		/// <summary>
		/// Processes the drawing information from the passed element into the
		/// node.
		/// 
		/// </summary>
		/// <param name="e"> the dom element to use. </param>
		/// <exception cref="TSObjectNotFoundException"> </exception>
		public override void processDOMElement(Element e)
		{
			// The base node data is read first. Center, size and shape are applied to the node in
			// that order, and connectors and labels come after the shape.
			base.processDOMElement(e);
			if (getNode() is TSDNode)
			{
				TSDNode node = (TSDNode)getNode();

				// retrieve the center
				Element centerElmt = findElement(e, "center");
				// A missing "center" or "originalSize" element leaves the node's current value
				// unchanged.
				if (null != centerElmt)
				{
					node.setLocalCenter(TSDXMLHelper.ParsePoint(centerElmt));
				}

				// retrieve the size
				TSDXMLHelper.ReadSize(node, e, this);

				// retrieve the original size
				Element originalSizeElmt = findElement(e, "originalSize");
				if (null != originalSizeElmt)
				{
					node.setLocalOriginalSize(TSDXMLHelper.ParseSize(originalSizeElmt));
				}

				// retrieve the shape
				TSDXMLHelper.ReadShape(e, node, this);

				// now connectors
				Element ecconnectors = TSXMLUtilities.findElement(e, "connectors");
				createConnectors(ecconnectors);

				// now the label
				TSDXMLHelper.ReadLabels(e, getNodeLabelReader(), getNode(), "nodeLabels");
			}
		}
		[HideFromJava]
		protected TSDNodeXMLReader(SerializationInfo info, StreamingContext context) : base(info,context)
		{
		}
	}

}
