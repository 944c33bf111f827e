using System;
using com.soldetro.common;
using com.soldetro.service;
using java.io;
using com.soldetro.service.xml;

namespace com.soldetro.service
{
	/// <summary>
	/// Describes one service: how its description, constraints and option values are read from and
	/// written to XML, and its names.
	/// </summary>
	public interface TSServiceNameInterface : java.io.Serializable.__Interface
	{
		/// <summary>
		/// Gets the reader to the service description file.
		/// </summary>
		/// <returns> the reader to the XML file that desribes this service. </returns>
		TSServiceDescriptionReader getServiceDescription();

		/// <summary>
		/// Gets the serializer for the service.
		/// </summary>
		/// <returns> the serializer for the service. </returns>
		TSSerializer getSerializer();

		/// <summary>
		/// Gets the default name for the service.
		/// </summary>
		/// <returns> the default name for the service. </returns>
		string getDefaultName();

		/// <summary>
		/// Gets the class name of the service.
		/// </summary>
		/// <returns> the class name of the service. </returns>
		string getServiceClassName();

		/// <summary>
		/// Gets the fully qualified class name of the service.
		/// </summary>
		/// <returns> the fully qualified class name of the service. </returns>
		string getServiceFullClassName();
		/// <summary>
		/// Gets the constraint writer.
		/// </summary>
		/// <returns> the constraint writer. </returns>
		com.soldetro.service.xml.TSConstraintXMLWriter getConstraintWriter();

		/// <summary>
		/// Gets the constraint reader.
		/// </summary>
		/// <returns> the constraint reader. </returns>
		com.soldetro.service.xml.TSConstraintXMLReader getConstraintReader();

		/// <summary>
		/// Reads the constraint manager.
		/// </summary>
		/// <param name="e">the element holding the constraints.</param>
		/// <param name="tssidxmlr"> The service input data XML reader.</param>
		void readConstraintManager(org.w3c.dom.Element e, com.soldetro.service.xml.TSServiceInputDataXMLReader tssidxmlr);

		/// <summary>
		/// Gets the enumeration table.
		/// </summary>
		com.soldetro.util.xml.TSMappingTable getEnumerationTable();

		/// <summary>
		/// Converts a value to string.
		/// </summary>
		/// <param name="str">the option name.</param>
		/// <param name="obj">the value</param>
		/// <param name="tsxmlw">the XML writer.</param>
		/// <returns> the string representation of the value. </returns>
		/// <seealso cref= #convertStringToValue(String,String,TSXMLReader) </seealso>
		string convertValueToString(string str, object obj, com.soldetro.util.xml.TSXMLWriter tsxmlw);

		/// <summary>
		/// Converts a string to a value.
		/// </summary>
		/// <param name="str1">the option name.</param>
		/// <param name="str2">the value.</param>
		/// <param name="tsxmlr">the XML reader.</param>
		/// <returns> the value object. </returns>
		/// <seealso cref= #convertValueToString(String,Object,TSXMLWriter) </seealso>
		object convertStringToValue(string str1, string str2, com.soldetro.util.xml.TSXMLReader tsxmlr);

		/// <summary>
		/// Gets a string representation of the type of
		/// input/output option passed in.
		/// </summary>
		/// <param name="obj">The input/output option whose type we want to represent in a string.</param>
		/// <returns> A string representation of the type of the given object. </returns>
		string getTypeString(object obj);


	} // TSServiceNameInterface
} // com.soldetro.service
