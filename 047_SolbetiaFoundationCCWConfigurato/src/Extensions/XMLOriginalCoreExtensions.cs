using Solbetia.Foundation.CCWConfigurator;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Globalization;

namespace Solbetia.Foundation.CCWConfigurator.Extensions
{
	/// <summary>
	/// Low-level readers; numeric getters use -1 to mean missing or unparsable.
	/// </summary>
	public static class XMLOriginalCoreExtensions
	{
		#region XElement related
		/// <summary>
		/// Get the class under which this item resides in the configuration tree.
		/// </summary>
		public static XElement GetClass(this XElement elem)
		{
			XElement cur = elem;
			while (cur != null)
			{
				// Includes the element itself, so a class element returns itself.
				if (cur.Name == CCWXML.CoreTags.CLASS)
				{
					return cur;
				}
				cur = cur.Parent;
			}
			return null;
		}

		public static bool IsUnderSingleClass(this XElement elem)
		{
			XElement classElem = elem.GetClass();
			if (classElem != null)
			{
				XAttribute typeAtt = classElem.Attribute(CCWXML.CoreAttributes.TYPE);
				if (typeAtt == null)
					return false;
				return (typeAtt.Value == CCWXML.CoreValues.SINGLE);
			}
			return false;

		}

		public static bool GetIsSelected(this XElement elem)
		{
			string res = elem.GetNamedValue("selected");
			return res == CCWXML.CoreValues.TRUE;
		}


		/// <summary>
		/// Gets the named value from the element as int.
		/// </summary>
		public static int GetIntNamedValue(this XElement elem, string key)
		{
			if (elem == null)
				return -1;
			XElement child = elem.Element(key);
			if (child == null)
				return -1;
			try
			{
				// Parsing uses the current culture and accepts only whole numbers, so "2.0" gives
				// -1.
				return Convert.ToInt32(child.Value);
			}
			catch
			{
				return -1;
			}
		}
		public static int GetIntNamedValueEx(this XElement elem, string key)
		{
			if (elem == null)
				return -1;
			XElement child = elem.Element(key);
			if (child == null)
				return -1;
			try
			{
				return Convert.ToInt32(Convert.ToDouble(child.Value, new CultureInfo("en-US")));
			}
			catch
			{
				return -1;
			}
		}
		public static decimal GetDecimalNamedValue(this XElement elem, string key)
		{
			if (elem == null)
				return -1;
			XElement child = elem.Element(key);
			if (child == null)
				return -1;
			try
			{
				// Fixed en-US culture so '.' is always the decimal separator, whatever the server
				// locale.
				return Convert.ToDecimal(child.Value, new CultureInfo("en-US"));
			}
			catch
			{
				return -1;
			}
		}
		public static decimal GetPrice(this XElement elem)
		{
			decimal res = elem.GetDecimalNamedValue("price");
			// A missing price reads as -1 and is clamped to 0.
			if (res < 0)
				res = 0;
			return res;
		}
		public static decimal GetExtendedPrice(this XElement elem)
		{

            // 24-JUN-15 U-2453: "bill to" device/usage
            if (elem?.Parent?.Element("chargeType")?.Value == "Usage")
                return 0;

            decimal res = elem.GetDecimalNamedValue("extendedprice");
            if (res < 0)
            {
                res = 0;
                int qty = elem.GetUserQty();
                // When extendedprice is absent, it is computed, e.g. userQuantity 3 and price
                // 10.50 give 31.50; a missing quantity gives 0.
                if (qty > 0)
                    res = qty * elem.GetPrice();
            }
            return res;
        }
        /// <summary>
        /// Get the value of the "name" element array stored in the itself.
        /// </summary>
        public static string GetName(this XElement elem)
		{
			return elem.GetNamedValue("name");
		}
		/// <summary>
		/// Get the path of this element
		/// </summary>
		public static string GetPath(this XElement elem)
		{
			return elem.GetNamedValue(CCWXML.CoreTags.PATH);
		}

		/// <summary>
		/// Some setterValue are not direct child of the ITEM node. This function ignores any other child node and get the value from the direct child node.
		/// </summary>
		public static string GetSetAttrValue(this XElement elem, string namespaceAttributesName, string namespaceNodeName, string tagName)
		{
			if (elem == null)
				return null;
			// Elements without a name child are treated as having no set attributes.
			string name = elem.GetName();
			if (name == null)
				return null;
			XElement set = elem.Element("set");

			if (set == null)
				return null;
			XNamespace attrNS = namespaceAttributesName;
			XElement item = set.Element(attrNS + "attributes");

			if (item == null)
				return null;
			XNamespace ns = namespaceNodeName;
			XElement element = item.Element(ns + tagName);
			if (element == null)
				return null;
			return element.Value;
		}

		public static bool IsFalseMultyFlavor(this XElement elem)
		{
			if (elem == null)
				return false;
			string res = elem.GetNamedValue(CCWXML.CoreTags.MULTY_FLAVOR);
			// Only an explicit FALSE value counts; a missing tag returns false too.
			return res == CCWXML.CoreValues.FALSE;
		}


		/// <summary>
		/// Get the description value
		/// </summary>

		public static string GetDescription(this XElement elem)
		{
			return elem.GetNamedValue(CCWXML.CoreTags.DESCRIPTION);
		}
		/// <summary>
		/// Gets a string key from the element.
		/// </summary>
		public static string GetNamedValue(this XElement elem, string key)
		{
			if (elem == null)
				return null;
			XElement child = elem.Element(key);
			if (child == null)
				return null;
			try
			{
				return child.Value;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Some properties were originally part of Item (like UserQty and SystemQty, but during the time were moved to the extensible params. 
		/// This method serves as a replacement for the Item.UserQty and Item.SystemQty , to be used inside the XML code.
		/// </summary>

		public static int GetUserQty(this XElement elem)
		{
			return elem.GetIntNamedValue("userQuantity");
		}
		public static int GetSystemQty(this XElement elem)
		{
			return elem.GetIntNamedValue("systemQuantity");
		}

		#endregion
	}
}
