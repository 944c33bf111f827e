/*
 * Declares COM interop interfaces for MSXML DOM nodes, elements, attributes, node lists and named
 * node maps, so managed code can read and edit a document held by the native parser. No member has
 * a managed body: each call goes to the COM object, with the GUID selecting the interface, each
 * DispId naming the member and MarshalAs converting values to VARIANT, BSTR or interface pointers.
 * Lists and maps hand back IXMLDOMNode, which the attribute and element interfaces extend, so
 * callers cast a node to reach the narrower members.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSXML2
{
                /// <summary>
                /// TypeIdentifier lets the runtime treat this declaration as the same type as any
                /// other declaration carrying this GUID. Casting a node to it runs QueryInterface
                /// with the GUID and throws InvalidCastException when the node is not an attribute.
                /// </summary>
                [ComImport, Guid("2933BF85-7B36-11D2-B20E-00C04F983E60"), TypeIdentifier]
                public interface IXMLDOMAttribute : IXMLDOMNode
                {
                                /// <summary>
                                /// Repeats IXMLDOMNode's nodeValue with the same DispId, so either
                                /// interface reaches one property.
                                /// </summary>
                                [DispId(3)]
                                object nodeValue
                                {
                                                // Struct marshalling carries the value as a VARIANT,
                                                // so the object's runtime type follows the variant
                                                // type the node returns.
                                                [return: MarshalAs(UnmanagedType.Struct)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(3)]
                                                get;
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(3)]
                                                [param: In]
                                                [param: MarshalAs(UnmanagedType.Struct)]
                                                set;
                                }

                                /// <summary>
                                /// Attribute-specific property under its own DispId; in the DOM it
                                /// reads and writes the same text as nodeValue.
                                /// </summary>
                                [DispId(120)]
                                object value
                                {
                                                [return: MarshalAs(UnmanagedType.Struct)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(120)]
                                                get;
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(120)]
                                                [param: In]
                                                [param: MarshalAs(UnmanagedType.Struct)]
                                                set;
                                }
                }

                /// <summary>
                /// Element interface; as with attributes, casting a node that is not an element
                /// throws InvalidCastException.
                /// </summary>
                [ComImport, Guid("2933BF86-7B36-11D2-B20E-00C04F983E60"), TypeIdentifier]
                public interface IXMLDOMElement : IXMLDOMNode
                {
                                /// <summary>
                                /// Same DispId as IXMLDOMNode.childNodes; the list is live, so
                                /// inserting or removing children changes its length and positions.
                                /// </summary>
                                [DispId(7)]
                                IXMLDOMNodeList childNodes
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(7)]
                                                get;
                                }

                                /// <summary>
                                /// Returns the element's attributes as a map that can be read by
                                /// name or by position.
                                /// </summary>
                                [DispId(12)]
                                IXMLDOMNamedNodeMap attributes
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(12)]
                                                get;
                                }
                }

                /// <summary>
                /// Map of nodes keyed by name, mainly an element's attributes; entries can also be
                /// read by zero-based position.
                /// </summary>
                [ComImport, Guid("2933BF83-7B36-11D2-B20E-00C04F983E60"), TypeIdentifier]
                public interface IXMLDOMNamedNodeMap : IEnumerable
                {
                                /// <summary>
                                /// Looks up by the full name as written, prefix included, and
                                /// returns null when no entry has that name.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(83)]
                                IXMLDOMNode getNamedItem([In][MarshalAs(UnmanagedType.BStr)] string name);

                                /// <summary>
                                /// Adds the node to the map, replacing an entry with the same name;
                                /// the replaced node is returned, or null when nothing was
                                /// replaced.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(84)]
                                IXMLDOMNode setNamedItem([In][MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newItem);

                                /// <summary>
                                /// IndexerName gives the indexer the COM name item, and DispId 0
                                /// makes it the default member, so map[i] and item(i) reach the
                                /// same call.
                                /// </summary>
                                [IndexerName("item")]
                                [DispId(0)]
                                IXMLDOMNode this[[In] int index]
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(0)]
                                                get;
                                }

                                /// <summary>
                                /// Count of entries; valid positions run from 0 to length - 1, so
                                /// an element with three attributes has length 3 and indexes 0 to
                                /// 2.
                                /// </summary>
                                [DispId(74)]
                                int length
                                {
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(74)]
                                                get;
                                }
                }

                /// <summary>
                /// Base interface exposed by every MSXML node, whatever its kind.
                /// </summary>
                [ComImport, Guid("2933BF80-7B36-11D2-B20E-00C04F983E60"), TypeIdentifier]
                public interface IXMLDOMNode
                {
                                /// <summary>
                                /// Text of text, comment and attribute nodes; null for elements and
                                /// the document, per the DOM.
                                /// </summary>
                                [DispId(3)]
                                object nodeValue
                                {
                                                [return: MarshalAs(UnmanagedType.Struct)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(3)]
                                                get;
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(3)]
                                                [param: In]
                                                [param: MarshalAs(UnmanagedType.Struct)]
                                                set;
                                }

                                /// <summary>
                                /// Null for the document itself, for attributes and for nodes not
                                /// yet inserted into a tree.
                                /// </summary>
                                [DispId(6)]
                                IXMLDOMNode parentNode
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(6)]
                                                get;
                                }

                                [DispId(7)]
                                IXMLDOMNodeList childNodes
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(7)]
                                                get;
                                }

                                /// <summary>
                                /// Null after the last child, which is what ends a walk across
                                /// siblings.
                                /// </summary>
                                [DispId(11)]
                                IXMLDOMNode nextSibling
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(11)]
                                                get;
                                }

                                /// <summary>
                                /// Same DispId 12 as IXMLDOMElement.attributes, so both interfaces
                                /// reach one property.
                                /// </summary>
                                [DispId(12)]
                                IXMLDOMNamedNodeMap attributes
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(12)]
                                                get;
                                }

                                /// <summary>
                                /// Arguments go new child first, then old; oldChild must be a child
                                /// of this node, and the detached oldChild is returned.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(14)]
                                IXMLDOMNode replaceChild([In][MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild, [In][MarshalAs(UnmanagedType.Interface)] IXMLDOMNode oldChild);

                                /// <summary>
                                /// Adds the node as the last child and returns it; a node already
                                /// in the tree is moved rather than copied.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(16)]
                                IXMLDOMNode appendChild([In][MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild);

                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(17)]
                                bool hasChildNodes();

                                /// <summary>
                                /// With deep true the whole subtree is copied, with false only the
                                /// node itself; the copy has no parent until it is inserted.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.Interface)]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(19)]
                                IXMLDOMNode cloneNode([In] bool deep);

                                /// <summary>
                                /// Value converted to the node's declared data type; a node with
                                /// none declared yields a string.
                                /// </summary>
                                [DispId(25)]
                                object nodeTypedValue
                                {
                                                [return: MarshalAs(UnmanagedType.Struct)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(25)]
                                                get;
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(25)]
                                                [param: In]
                                                [param: MarshalAs(UnmanagedType.Struct)]
                                                set;
                                }

                                /// <summary>
                                /// Read-only markup of the node and all of its descendants.
                                /// </summary>
                                [DispId(27)]
                                string xml
                                {
                                                [return: MarshalAs(UnmanagedType.BStr)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(27)]
                                                get;
                                }

                                /// <summary>
                                /// Name without any namespace prefix: an element written x:part
                                /// gives part.
                                /// </summary>
                                [DispId(34)]
                                string baseName
                                {
                                                [return: MarshalAs(UnmanagedType.BStr)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(34)]
                                                get;
                                }
                }

                /// <summary>
                /// Ordered list of nodes, read by zero-based index or enumerated with foreach.
                /// </summary>
                [ComImport, Guid("2933BF82-7B36-11D2-B20E-00C04F983E60"), TypeIdentifier]
                public interface IXMLDOMNodeList : IEnumerable
                {
                                /// <summary>
                                /// Default member like the map's item; the index runs from 0 to
                                /// length - 1.
                                /// </summary>
                                [IndexerName("item")]
                                [DispId(0)]
                                IXMLDOMNode this[[In] int index]
                                {
                                                [return: MarshalAs(UnmanagedType.Interface)]
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(0)]
                                                get;
                                }

                                /// <summary>
                                /// Number of nodes; re-read it after edits, since childNodes lists
                                /// follow the tree.
                                /// </summary>
                                [DispId(74)]
                                int length
                                {
                                                [MethodImpl(MethodImplOptions.InternalCall)]
                                                [DispId(74)]
                                                get;
                                }

                                /// <summary>
                                /// DispId -4 is the standard new-enumerator id; the custom
                                /// marshaler wraps the returned IEnumVARIANT in an IEnumerator so
                                /// foreach yields the nodes in order.
                                /// </summary>
                                [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
                                [MethodImpl(MethodImplOptions.InternalCall)]
                                [DispId(-4)]
                                IEnumerator GetEnumerator();
                }
}
