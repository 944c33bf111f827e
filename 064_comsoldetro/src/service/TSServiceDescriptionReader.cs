using System;

using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using org.w3c.dom;using com.soldetro.common;using System.Collections;

namespace com.soldetro.service
{
	
	/// <summary> <c>TSServiceDescriptionReader</c> reads the service description and creates the <c>TSOptionItemDescriptionManager</c>
	/// to hold the result. The option name list
	/// could be retrieved from the managerThe default reader only read one
	/// version of algorithm service
	/// </summary>
	/// <seealso cref="TSOptionItemDescription">
	/// 
	/// </seealso>
	/// <seealso cref="TSOptionItemDescriptionManager">
	/// 
	/// </seealso>
	public partial class TSServiceDescriptionReader : java.lang.Object
	{
		
		private System.String textDescription;
		private TSOptionItemDescriptionManager inputDescriptionManager;
		private TSOptionItemDescriptionManager outputDescriptionManager;
		private java.io.InputStream resourceInputStream;


		/// <summary>Creates and reads descriptions for the service.</summary>
		/// <param name="str">Name of the resource to be read.
		/// 
		/// </param>
		public TSServiceDescriptionReader(System.String str):this(((java.lang.Class) typeof(TSSystem)).getResourceAsStream(str))
		{
			
		}
		
		/// <summary> Constructs the reader for the default property and constraint.
		/// The default reader only reads one set of properties.
		/// </summary>
		/// <param name="inputStream">InputStream including the definitions.
		///
		/// </param>
		public TSServiceDescriptionReader(java.io.InputStream inputStream)
		{
			// The stream must be set before parsing, since parseTSO reads it through
			// getOptionsInputStream.
			resourceInputStream = inputStream;
			// Parsing runs inside the constructor, so a malformed description makes construction
			// throw.
			parseTSO();
		}
		
		/// <summary> Reads the description document.</summary>
		private void  parseTSO()
		{  
			try
			{
				// Any failure while reading or parsing is wrapped in a TSRuntimeException that
				// keeps the original exception.
				Document xomdoc = TSXMLDocumentSerialization.createDocument(getOptionsInputStream(), false, false);
				parseTSO(xomdoc);
			}
			catch (java.lang.Exception ex)
			{
				TSSystem.printException(ex, 3);
				TSRuntimeException re = new TSRuntimeException("Exception occured while reading layout description." + ex.getLocalizedMessage());
				re.setOriginalException(ex);
				throw re;
			}
		}
		
		/// <summary> This method returns the minimum arity from the corresponding string.</summary>
		private int parseMinArity(System.String arity)
		{
			// Arity has the form "min..max" or a single number; the first token is the minimum,
			// e.g. "1..n" gives 1.
			java.util.StringTokenizer arityTokens = new java.util.StringTokenizer(arity, ".");
			return java.lang.Integer.parseInt(arityTokens.nextToken());
		}
		
		/// <summary> This method find retains the default value for the option</summary>
		private System.Object parseDefaultOption(System.String name, System.String type, System.String defaultValue, TSOrderedHashtable namedValuesHash)
		{
			System.Object retVal = null;
			// The literal "none" means no default and gives null; any other text must convert, or
			// the method throws.
			if (!defaultValue.Equals("none"))
			{
				if (namedValuesHash != null)
				{
					// get enum type option default value
					retVal = namedValuesHash.get(defaultValue);
				}
				else if (type.Equals("Boolean"))
				{
					// retrieve boolean default value
					retVal = java.lang.Boolean.valueOf(defaultValue);
				}
				else if (type.Equals("Integer") || type.Equals("Short") || type.Equals("Long"))
				{
					// retrieve integer value for integer | short | long typed options
					if ("+Inf".Equals(defaultValue))
					{
						retVal = new java.lang.Integer(int.MaxValue);
					}
					else
					{
						retVal = new java.lang.Integer(defaultValue);
					}
				}
				else if (type.Equals("Double"))
				{
					// retrieve double value for double typed options
					retVal = new java.lang.Double(defaultValue);
				}
				else if (type.Equals("String"))
				{
					// retrieve string default value
					retVal = defaultValue;
				}
				if (retVal == null)
				{
					throw new TSServiceException("No default value for the option " + name);
				}
			}
			return retVal;
		}
		
		/// <summary> This method parses the information model which is the complete document
		/// of the xml file.
		/// </summary>
		private void  parseTSO(Document doc)
		{
			textDescription = parseText(doc.getDocumentElement());

			// Only the first input and output elements are read; if either is absent, item(0) is
			// null and parsing fails.
			NodeList nlist1 = doc.getDocumentElement().getElementsByTagName("input");
			NodeList nlist2 = doc.getDocumentElement().getElementsByTagName("output");
			//Only one input belongs to this xml file
			parseInput((Element)nlist1.item(0));
			//Only one output belongs to this xml file
			parseOutput((Element)nlist2.item(0));
		}

		/// <summary> This method returns the maximum arity from the corresponding string.</summary>
		private int parseMaxArity(System.String arity)
		{
			// The last token is the maximum; "n" means unbounded and gives int.MaxValue, e.g.
			// "0..n" gives int.MaxValue, "2..5" gives 5, and a single "3" gives 3.
			java.util.StringTokenizer arityTokens = new java.util.StringTokenizer(arity, ".");
			System.String ss = null;
			while (arityTokens.hasMoreTokens())
			{
				ss = arityTokens.nextToken();
			}
			int max = int.MaxValue;
			if (ss != null && !ss.Equals("n"))
			{
				max = java.lang.Integer.parseInt(ss);
			}
			return (int) max;
		}

		/// <summary> This method parses the input tag into the informatin object which is 
		/// a option desription manangaer.
		/// </summary>
		private void  parseInput(Element element)
		{
			inputDescriptionManager = new TSOptionItemDescriptionManager();
			NodeList nl = element.getElementsByTagName("option");
			for (int i = 0; i < nl.getLength(); i++)
			{
				Element tempElement = (Element) nl.item(i);

				//retrieve the attributes of the option

				System.String name = tempElement.getAttribute("name");
				System.String context = tempElement.getAttribute("context"); //node, edge, graph
				System.String type = tempElement.getAttribute("type");
				System.String isunexposed = tempElement.getAttribute("unexposed");
				System.String isdeprecated = tempElement.getAttribute("deprecated");
				// A missing attribute reads as "", which parseMinArity cannot parse, so arity is
				// effectively required.
				System.String arity = tempElement.getAttribute("arity");
                // A missing default reads as "", which is not "none", so it must still convert for
                // the option's type.
                System.String default_value = tempElement.getAttribute("default");
				System.String range = tempElement.getAttribute("range");
				//retrieve the enum value of the option
				//the enum value is a hashtable of (enum name, enum index) pair
				TSOrderedHashtable enums = parseNamedValues(tempElement.getAttribute("enums"));

				//create the option item discription

				inputDescriptionManager.addItem(new TSConstrainedOptionItemDescription(name, context, type, parseText(tempElement), enums, !isunexposed.Equals("true"), isdeprecated.Equals("true"), parseMinArity(arity), parseMaxArity(arity), parseDefaultOption(name, type, default_value, enums), range));
			}
		}

		/// <summary> This method parses the enum name, enum value pairs.
		/// 
		/// </summary>
		private TSOrderedHashtable parseNamedValues(System.String nameValuePairs)
		{
			TSOrderedHashtable hashtable = null;
			// An empty attribute means the option is not enumerated and gives null, which
			// parseDefaultOption relies on.
			if (!nameValuePairs.Equals(""))
			{
				// at least one name-value pair
				hashtable = new TSOrderedHashtable();

				// tokenize string to substrings: <name>, <value> pairs.
				java.util.StringTokenizer tokenizer = new java.util.StringTokenizer(nameValuePairs, "=, \t\r\n");
				while (tokenizer.hasMoreTokens())
				{
					System.String name = tokenizer.nextToken();
					System.String value_Renamed = tokenizer.nextToken();
					java.lang.Integer intValue = new java.lang.Integer(value_Renamed);
					hashtable.put(name, intValue);
				}
			}
			return hashtable;
		}

		/// <summary> This method parses the output tag into the informatin object which is 
		/// a option desription manangaer.
		/// </summary>
		private void  parseOutput(Element element)
		{
			outputDescriptionManager = new TSOptionItemDescriptionManager();
			NodeList nl = element.getElementsByTagName("option");
			for (int i = 0; i < nl.getLength(); i++)
			{
				Element tempElement = (Element) nl.item(i);
				System.String name = tempElement.getAttribute("name");
				System.String context = tempElement.getAttribute("context"); //node, edge, graph
				System.String type = tempElement.getAttribute("type");
				System.String isunexposed = tempElement.getAttribute("unexposed");

				TSOrderedHashtable enums = parseNamedValues(tempElement.getAttribute("enums"));
				outputDescriptionManager.addItem(new TSServiceResultDescription(name, context, type, parseText(tempElement), enums, !isunexposed.Equals("true")));
			}
		}
		/// <summary> This method retains the input stream of the options descriptions.</summary>
		protected internal virtual java.io.InputStream getOptionsInputStream()
		{
			return resourceInputStream;
		}
		
		/// <summary> This method retains the description of this class</summary>
		public virtual System.String getTextDescription()
		{
			return textDescription;
		}
		 
		/// <summary> This method retains input description manager</summary>
		public virtual TSOptionItemDescriptionManager getInputDescription()
		{
			return inputDescriptionManager;
		}
		
		/// <summary> This method retains output description manager</summary>
		public virtual TSOptionItemDescriptionManager getOutputDescription()
		{
			return outputDescriptionManager;
		}
	}
}
