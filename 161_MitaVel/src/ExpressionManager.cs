using System;
using System.Collections.Generic;

namespace MitaVel
{
    public abstract class ExpressionManager
    {
        #region APIs
        public abstract string GenerateSQL(LibQueryObject libQuery, string systemOptions, DataBaseType DBType = DataBaseType.Access);
        #endregion

        public abstract string GetLibraryAttributeSQL();
        public abstract string GetProtocolsSQL();

        /// Depending on the unit (and the following rule), all the relative attributes that will be used are
        /// classified as:
        /// Strings: All the attributes that use string operator
        /// Dates: All the attributes that have a unit with type Date
        /// Booleans: All the attributes that have a unit with type YesNo
        /// Straight numeric:  All the other attributes 
        public void CollectAttrNamesByType(Dictionary<string, string> stringAttributes,
                                  Dictionary<string, string> numericAttributes,
                                  Dictionary<string, string> dates,
                                  Dictionary<string, string> booleans,
                                  List<QueryTreeItem> attributesQuery)
        {
            // A dictionary keyed by attribute name keeps one entry per name, and a later duplicate
            // overwrites the earlier value.
            foreach (QueryTreeItem item in attributesQuery)
            {
                // Custom attributes are not classified, but their children are still visited
                // below.
                if (!item.CustomAttr)
                {
                    // Attributes whose unit is "Ports" are skipped, and because of the continue
                    // their children are skipped too.
                    if (item.Unit != null && item.Unit.Equals("Ports"))
                    {
                        continue;
                    }
                    // This rewrites AttrName on the caller's item, so a name like "a.b" becomes
                    // "a_b" there as well.
                    item.AttrName = item.AttrName.Replace('.', '_');
                    // Order matters: a string operator wins over the unit, so a string attribute
                    // with a Date unit is still listed as a string.
                    if (item.StringOperator)
                        stringAttributes[item.AttrName] = item.AttrName;
                    else if (item.Unit != null && item.Unit == "Date")
                        dates[item.AttrName] = item.Unit;
                    else if (item.Unit != null && item.Unit == "Yes/No")
                        booleans[item.AttrName] = item.Unit;
                    else // may be empty or Numerical
                        numericAttributes[item.AttrName] = item.Unit;
                }
                // Recursion depth follows tree depth, and a null or empty child list ends the
                // branch.
                if (item.Items != null && item.Items.Count > 0)
                    CollectAttrNamesByType(stringAttributes, numericAttributes, dates, booleans, item.Items);
            }
        }
    }
}
