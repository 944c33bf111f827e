/*
 * Base reader for a label element; each subclass supplies the step that creates a label.
 * processDOMElement reads the name, attributes and size from the element into whichever label was
 * last passed to setLabel. Attributes go through a nested attribute reader whose parent is this
 * reader.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using com;
using com.soldetro;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.drawing.xml;
using com.soldetro.graph;
using com.soldetro.graph.xml;
using com.soldetro.util;
using com.soldetro.util.xml;
using java.io;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro
{
	namespace drawing
	{
		namespace xml
		{
			[Serializable]
			[SourceFile(null)]
			public abstract class TSLabelXMLReader : TSXMLReader
			{
				/// <summary>
				/// This is the target of processDOMElement and stays null until setLabel is called.
				/// </summary>
				internal TSLabel CurrentLabel;

				internal com.soldetro.graph.xml.TSAttributeXMLReader AttributeReader;

				private const long serialVersionUID = 1L;

				/// <summary>
				/// Subclasses create a new label on the given owner object.
				/// </summary>
				protected internal abstract TSLabel addLabel(PrinoVanObject tsgo);

				public virtual com.soldetro.graph.xml.TSAttributeXMLReader getAttributeReader()
				{
					return AttributeReader;
				}

				public virtual TSLabel getLabel()
				{
					return CurrentLabel;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				protected internal virtual com.soldetro.graph.xml.TSAttributeXMLReader newAttributeXMLReader()
				{
					return new com.soldetro.graph.xml.TSAttributeXMLReader();
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public virtual void setAttributeReader(com.soldetro.graph.xml.TSAttributeXMLReader tsaxmlr)
				{
					// The parent is linked on every set, so a replacement attribute reader is
					// attached to this reader as well.
					AttributeReader = tsaxmlr;
					((TSXMLReader)(object)AttributeReader).setParent((TSXMLReader)this);
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				public TSLabelXMLReader()
					: base()
				{
					// The overridable factory is called from the constructor, so a subclass
					// override runs before that subclass's own constructor body.
					setAttributeReader(newAttributeXMLReader());
				}

				public virtual void setLabel(TSLabel tsl)
				{
					CurrentLabel = tsl;
				}

				[MethodImpl(MethodImplOptions.NoInlining)]
				[Throws(new string[] { "com.soldetro.util.xml.TSObjectNotFoundException" })]
				public override void processDOMElement(org.w3c.dom.Element e)
				{
					// All three steps read into getLabel(), so the label must be set before this
					// runs.
					TSXMLHelper.parseName(getLabel(), e, this);
					TSXMLHelper.parseAttributes(getLabel(), getAttributeReader(), e, this);
					TSDXMLHelper.ReadSize(getLabel(), e, (TSXMLReader)this);
				}

				[HideFromJava]
				protected TSLabelXMLReader(SerializationInfo value0, StreamingContext value1)
					: base(value0, value1)
				{
				}
			}
		}
	}
}
