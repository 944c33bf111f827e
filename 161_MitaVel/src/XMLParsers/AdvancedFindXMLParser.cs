/*
 * Converts an advanced query tree and a set of pseudo-attributes into XElement trees and reads
 * them back. The save path walks QueryObject.AdvancedOptions recursively. Items flagged CustomAttr
 * act as groups and become nested collection elements, while every other item becomes an attribute
 * element holding its operator, value, display and bracket settings. The load path finds the first
 * matching collection under a given parent element and rebuilds the list or dictionary, using
 * defaults for absent attributes. The public entry points are virtual and hand off to private
 * helpers, so a derived parser can reuse them while building a larger document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace MitaVel.XMLParsers
{
    public class AdvancedFindXMLParser
    {
        /// <summary>
        /// Writes only the AdvancedOptions list and returns null when that list is empty, so
        /// callers must check the result before adding it to a parent element.
        /// </summary>
        public virtual XElement SaveAdvQueryToXML(QueryObject obj)
        {
            return SaveAdvQueryToXMLRec(obj.AdvancedOptions);
        }

        private XElement SaveAdvQueryToXMLRec(List<QueryTreeItem> list)
        {
            // An empty list gives null rather than an empty collection element. Subgroups never
            // reach this case, because the loop below only recurses when a group's Items list is
            // non-empty.
            if (list.Count <= 0)
            {
                return null;
            }

            XElement groupAttrsElement = new XElement(Resource.IDS_ATTRS_COLLECTION);
            foreach (QueryTreeItem item in list)
            {
                // A group item's own fields are not written; only its children are written, as a
                // nested collection element. A group with no children is dropped entirely.
                if (item.CustomAttr)
                {
                    if (item.Items.Count > 0)
                    {
                        XElement subgroupAttrsElement = SaveAdvQueryToXMLRec(item.Items);
                        groupAttrsElement.Add(subgroupAttrsElement);
                    }

                    continue;
                }

                // An empty logic operator is written as "AND", which is the same default the
                // loader applies when the attribute is missing.
                XAttribute logicOp = new XAttribute(
                    Resource.IDS_LOGIC_OPERATOR,
                    item.LogicOperator.Equals(string.Empty) ? "AND" : item.LogicOperator);
                XAttribute attrName = new XAttribute(Resource.IDS_ATTR_NAME, item.AttrName);
                XAttribute op = new XAttribute(Resource.IDS_OPERATOR, item.Operator);
                XAttribute unitAttr = new XAttribute(Resource.IDS_UNIT, item.Unit);
                XAttribute attrVal = new XAttribute(Resource.IDS_VALUE, item.AttrVal);
                // A null display name becomes an empty string here; the other values are passed to
                // XAttribute as they are.
                XAttribute displayName = new XAttribute(Resource.IDS_ATTR_DISPLAY_NAME, item.AttrDisplayName == null ? string.Empty : item.AttrDisplayName);
                XAttribute showCol = new XAttribute(Resource.IDS_ATTR_SHOW, item.AttrShow);
                XAttribute autoreplace = new XAttribute(Resource.IDS_ATTR_AUTOREPLACE, item.AttrAutoReplace);
                XAttribute resultsIndex = new XAttribute(Resource.IDS_ATTR_RESULTS_IDX, item.ResultIndex);
                XElement attrElement = new XElement(
                    Resource.IDS_ATTRIBUTE,
                    new object[] { logicOp, attrName, op, unitAttr, attrVal, displayName, showCol, autoreplace, resultsIndex });

                // Bracket attributes are written only when non-empty. The loader defaults a
                // missing bracket to an empty string, so these values survive a save and reload.
                if (item.BracketsOpen != null && !item.BracketsOpen.Equals(string.Empty))
                {
                    XAttribute bracketsOpen = new XAttribute(Resource.IDS_BRACKET_OPEN, item.BracketsOpen);
                    attrElement.Add(bracketsOpen);
                }

                if (item.BracketsClose != null && !item.BracketsClose.Equals(string.Empty))
                {
                    XAttribute bracketsClose = new XAttribute(Resource.IDS_BRACKET_CLOSE, item.BracketsClose);
                    attrElement.Add(bracketsClose);
                }

                groupAttrsElement.Add(attrElement);
            }

            return groupAttrsElement;
        }

        /// <summary>
        /// Writes one pseudo-attribute element per dictionary entry, using each value's Name rather
        /// than its key. An empty dictionary still gives an empty collection element, not null.
        /// </summary>
        public virtual XElement SavePseudoAttributesXML(Dictionary<string, AttributeProperty> attributes)
        {
            return SavePseudoAttributesXMLRec(attributes);
        }

        private XElement SavePseudoAttributesXMLRec(Dictionary<string, AttributeProperty> attributes)
        {
            XElement pseudoAttrElement = new XElement(Resource.IDS_PSEUDO_ATTRS_COLLECTION);
            foreach (System.Collections.Generic.KeyValuePair<string, AttributeProperty> item in attributes)
            {
                XAttribute attrName = new XAttribute(Resource.IDS_ATTR_NAME, item.Value.Name);
                XAttribute displayName = new XAttribute(Resource.IDS_ATTR_DISPLAY_NAME, item.Value.DisplayName);
                XAttribute showCol = new XAttribute(Resource.IDS_ATTR_SHOW, item.Value.Show);
                XAttribute resultsIndex = new XAttribute(Resource.IDS_ATTR_RESULTS_IDX, item.Value.ResultIndex);
                XElement tmpElment = new XElement(
                                                Resource.IDS_PSEUDO_ATTRIBUTE,
                                                new object[] { attrName, displayName, showCol, resultsIndex });
                pseudoAttrElement.Add(tmpElment);
            }

            return pseudoAttrElement;
        }

        /// <summary>
        /// Reads only the first pseudo-attributes collection directly under advElem and returns
        /// without changing obj when there is none.
        /// </summary>
        public virtual void LoadPseudoAttributesXML(QueryObject obj, XElement advElem)
        {
            var querySequence = from el in advElem.Elements(Resource.IDS_PSEUDO_ATTRS_COLLECTION)
                                select el;

            if (querySequence == null)
            {
                return;
            }

            if (querySequence.Count() <= 0)
            {
                return;
            }

            XElement pseudoAtrtElem = querySequence.First();
            if (pseudoAtrtElem == null)
            {
                return;
            }

            LoadPseudoAttributesXMLRec(obj, pseudoAtrtElem);
        }

        private void LoadPseudoAttributesXMLRec(QueryObject obj, XElement pseudoAtrtElem)
        {
            // Child elements with any other name are ignored. A missing name or display name
            // becomes an empty string. Show is true unless its value is exactly "false". A missing
            // results index becomes -1, while a present but non-numeric index makes int.Parse
            // throw.
            foreach (var item in pseudoAtrtElem.Elements())
            {
                if (item.Name.LocalName.Equals(Resource.IDS_PSEUDO_ATTRIBUTE))
                {
                    XAttribute attrNameAttr = item.Attribute(Resource.IDS_ATTR_NAME);
                    string attrName = attrNameAttr != null ? attrNameAttr.Value : string.Empty;
                    XAttribute displayNameAttr = item.Attribute(Resource.IDS_ATTR_DISPLAY_NAME);
                    string displayName = displayNameAttr != null ? displayNameAttr.Value : string.Empty;
                    XAttribute showAttr = item.Attribute(Resource.IDS_ATTR_SHOW);
                    bool show = showAttr == null || "false" != showAttr.Value;
                    XAttribute resultsAttr = item.Attribute(Resource.IDS_ATTR_RESULTS_IDX);
                    int resultIndex = resultsAttr == null ? -1 : int.Parse(resultsAttr.Value);

                    // Entries are keyed by name and assigned through the indexer. A later element
                    // with the same name overwrites an earlier one, and existing entries that are
                    // absent from the XML stay in place.
                    obj.PseudoAttributes[attrName] = new AttributeProperty(
                                                           attrName,
                                                           displayName,
                                                           show,
                                                           false,
                                                           null,
                                                           resultIndex);
                }
            }
        }

        /// <summary>
        /// Appends the items from the first attributes collection under advElem to
        /// obj.AdvancedOptions. The list is not cleared first, so items already there remain ahead
        /// of the loaded ones.
        /// </summary>
        public virtual void LoadAdvQueryFromXML(QueryObject obj, XElement advElem)
        {
            var querySequence = from e in advElem.Elements(Resource.IDS_ATTRS_COLLECTION)
                                select e;

            if (querySequence == null)
            {
                return;
            }

            XElement el = querySequence.FirstOrDefault();
            if (el == null)
            {
                return;
            }

            LoadAdvQueryFromXMLRec(obj.AdvancedOptions, el);
        }

        /// <summary>
        /// Reverses SaveAdvQueryToXMLRec. Attribute elements become leaf items, nested collection
        /// elements become CustomAttr group items whose children are loaded by recursion, and any
        /// other element is skipped.
        /// </summary>
        private void LoadAdvQueryFromXMLRec(List<QueryTreeItem> list, XElement advElem)
        {
            foreach (var item in advElem.Elements())
            {
                QueryTreeItem treeItem = null;
                if (item.Name.LocalName.Equals(Resource.IDS_ATTRIBUTE))
                {
                    XAttribute logicOpAttr = item.Attribute(Resource.IDS_LOGIC_OPERATOR);
                    // The stored operator is kept when it contains "AND" or "OR" as a substring,
                    // so "OR" or "AND NOT" are kept as written. A missing attribute, or a value
                    // such as "NOT", becomes "AND".
                    string logicOp = logicOpAttr != null && (logicOpAttr.Value.Contains("AND") || logicOpAttr.Value.Contains("OR")) ? logicOpAttr.Value : "AND";
                    XAttribute groupAttr = item.Attribute(Resource.IDS_ATTR_GROUP);
                    string group = groupAttr != null ? groupAttr.Value : string.Empty;
                    XAttribute attrNameAttr = item.Attribute(Resource.IDS_ATTR_NAME);
                    string attrName = attrNameAttr != null ? attrNameAttr.Value : string.Empty;
                    XAttribute operatorAttr = item.Attribute(Resource.IDS_OPERATOR);
                    string op = operatorAttr != null ? operatorAttr.Value : string.Empty;
                    XAttribute valueAttr = item.Attribute(Resource.IDS_VALUE);
                    string value = valueAttr != null ? valueAttr.Value : string.Empty;
                    XAttribute unitAttr = item.Attribute(Resource.IDS_UNIT);
                    string unit = unitAttr != null ? unitAttr.Value : string.Empty;
                    XAttribute displayNameAttr = item.Attribute(Resource.IDS_ATTR_DISPLAY_NAME);
                    string displayName = displayNameAttr != null ? displayNameAttr.Value : string.Empty;
                    XAttribute showAttr = item.Attribute(Resource.IDS_ATTR_SHOW);
                    // Show defaults to true when absent, and autoreplace defaults to false when
                    // absent. When present, any value other than exactly "false" counts as true.
                    bool show = showAttr == null || "false" != showAttr.Value;
                    XAttribute autoreplaceAttr = item.Attribute(Resource.IDS_ATTR_AUTOREPLACE);
                    bool autoreplace = autoreplaceAttr != null && "false" != autoreplaceAttr.Value;
                    XAttribute bracketOpenAttr = item.Attribute(Resource.IDS_BRACKET_OPEN);
                    string bracketOpen = bracketOpenAttr != null ? bracketOpenAttr.Value : string.Empty;
                    XAttribute bracketClosaAttr = item.Attribute(Resource.IDS_BRACKET_CLOSE);
                    string bracketClose = bracketClosaAttr != null ? bracketClosaAttr.Value : string.Empty;
                    XAttribute resultsAttr = item.Attribute(Resource.IDS_ATTR_RESULTS_IDX);
                    int resultIndex = resultsAttr == null ? -1 : int.Parse(resultsAttr.Value);

                    // The XOR is true when exactly one bracket is empty, and such an item is
                    // dropped. For example, "(" with no closing bracket skips the item, while both
                    // empty or both present keep it.
                    if (bracketOpen.Equals(string.Empty) ^ bracketClose.Equals(string.Empty))
                    {
                        continue;
                    }

                    treeItem = new QueryTreeItem()
                    {
                        AttrGroup = group,
                        AttrName = attrName,
                        AttrVal = value,
                        BracketsClose = bracketClose,
                        BracketsOpen = bracketOpen,
                        CustomAttr = false,
                        LogicOperator = logicOp,
                        Operator = op,
                        Unit = unit,
                        AttrDisplayName = displayName,
                        AttrShow = show,
                        AttrAutoReplace = autoreplace,
                        ResultIndex = resultIndex,
                    };
                }
                else if (item.Name.LocalName.Equals(Resource.IDS_ATTRS_COLLECTION))
                {
                    treeItem = new QueryTreeItem()
                    {
                        CustomAttr = true,
                    };

                    LoadAdvQueryFromXMLRec(treeItem.Items, item);
                }
                else
                {
                    continue;
                }

                // Leaf and group items are appended in document order, so the saved sequence of
                // conditions is rebuilt as it was written.
                list.Add(treeItem);
            }
        }
    }
}
