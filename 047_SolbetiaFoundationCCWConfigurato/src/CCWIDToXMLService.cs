using System.Collections.Generic;
using System.Xml.Linq;
using CCWXML = Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.CCWConfigurator.Helper;

using  Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.CCWConfigurator.Extensions;

namespace Solbetia.Foundation.CCWConfigurator
{
    static class CCWIDToXMLService
    {
        public static XElement ResolveXMLNode(ItemIdentifier id,CCWXMLParser parser)
        {
            return ResolveXMLNode(id, parser, false);
        }

        public static XElement ResolveXMLNode(ItemIdentifier id, CCWXMLParser parser,bool considerIntermidiate)
        {
            if (id == null)
            {
                return null; // no involved object
            }

            // Identifiers carrying a uiGroup or ExternalID value have no XML node here, so null is
            // returned before any path lookup.
            string uiGroupValue = id.GetValue("uiGroup");
            if (string.IsNullOrEmpty(uiGroupValue) == false)
            {
                return null; // not involved the object
            }

            string addOnName = id.GetValue("ExternalID");
            if (string.IsNullOrEmpty(addOnName) == false)
            {
                return null; // not involved the object
            }

            XElement node = considerIntermidiate ?
                parser.GetElementByPathFromIntermidite(id.GetValue("configPath"), id.GetValue("compoundPath")) :
                parser.GetElementByPath(id.GetValue("configPath"), id.GetValue("compoundPath"));

            string isServiceNode = id.GetValue("isServiceNode");
            string parentSKU;
            if (node != null)
            {
                // Branch order mirrors Fill: a service identifier is checked first, then a
                // subscription SKU, then a duration with a service level for a selected service
                // SKU.
                if (string.IsNullOrEmpty(isServiceNode) == false && isServiceNode == "1")
                {
                    string serviceLevelName = id.GetValue("servicelevelname");
                    if( string.IsNullOrEmpty(serviceLevelName) == false)
                    {
                        node = node.GetServiceNodeByServiceLevel(serviceLevelName);
                    }
                }
                else if (string.IsNullOrEmpty(parentSKU = id.GetValue("subscriptionsku")) == false)
                {
                    node = node.TakeSubscriptionBySKU(parentSKU);
                }
                else
                {
                    // With neither a duration nor a service level, the path node itself is
                    // returned unchanged.
                    string durationStr = id.GetValue("duration");
                    if (string.IsNullOrEmpty(durationStr) == false)
                    {
                        string serviceLevelName = id.GetValue("servicelevelname");
                        if (string.IsNullOrEmpty(serviceLevelName) == false)
                        {
                            XElement service = node.GetServiceNodeByServiceLevel(serviceLevelName);
                            // The node is cleared first, so an unmatched service, a missing
                            // selected service SKU or an unequal duration gives null, not the
                            // parent node.
                            node = null;
                            if (service != null)
                            {
                                service = service.Element(CCWXML.CoreTags.SELECTEDSERVICESKU);
                                if (service != null)
                                {
                                    if (durationStr == service.GetNamedValue(CCWXML.CoreTags.DURATION))
                                    {
                                        node = service;
                                    }
                                }
                            }
                        }
                    }
                }

            }

            string bXAASStr = id.GetValue("isXAAS");
            if (bXAASStr == "1")
            {
                /*
                 * the XAAS is quite tricky
                 *      1.if there is a xaasterms node in the productcatalogselections -> the XAAS product are selected and the node is the club node of the XAAS product
                 *      2.if there is not a xaasterms node in the productcatalogselections -> the XAAS product are optional nodes, and the node is the product node which define the parameters of the product
                 * therefore we here need to identify which cases is happening.
                 */
                XNamespace qxaas = "urn:q1fy16";
                // Without an xaasterms child the product node itself is kept; a null node stays
                // null.
                XElement terms = node?.Element(qxaas + "xaasterms");
                if(terms!=null)
                {
                    node = terms;
                }
            }

            return node;
        }

        public static ItemIdentifier GetItemIdentifyer(XElement modelObject)
        {
            ItemIdentifier id = new ItemIdentifier();
            Fill(modelObject, id);
            return id;
        }

        /// <summary>
        /// Anything that is not an XElement leaves the identifier unchanged.
        /// </summary>
        public static void Fill(object modelObject, ItemIdentifier id)
        {
            XElement node = modelObject as XElement;
            if (node == null) return;

            // A selected service SKU records its duration and its parent's service level name,
            // then climbs two levels so the path is taken from the same node a service identifier
            // resolves from.
            if (node.Name == CCWXML.CoreTags.SELECTEDSERVICESKU)
            {
                id.SetValue("duration", node.GetNamedValue(CCWXML.CoreTags.DURATION), true);


                node = node.Parent;
                if (node == null) return;

                id.SetValue("servicelevelname", node.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME), true);  //for issue: doublePathWithSimilarServiceName
                node = node.Parent; //skip product/components/component
                if (node == null) return;
            }
            else if (node.Name == CCWXML.CoreTags.SKU && node.Parent != null && node.Parent.Name == CCWXML.CoreTags.SUBSCRIPTIONBAND)
            {
                id.SetValue("subscriptionsku", node.GetName(), true);
                id.SetValue("duration", node.GetNamedValue(CCWXML.CoreTags.DURATION), true);

                node = node.Parent.Parent;   //skip product/components/component
                if (node == null) return;

                node = node.Parent;   //backup
                if (node == null) return;

            }
            else if (node.Name == CCWXML.CoreTags.SERVICE)
            {
                id.SetValue("isServiceNode", "1", true);
                id.SetValue("servicelevelname", node.GetNamedValue(CCWXML.CoreTags.SERVICELEVELNAME), true);  //for issue: doublePathWithSimilarServiceName
                node = node.Parent; //skip product/components/component
                if (node == null) return;
            }
            else if(IsXAASInnerTerm(node))
            {
                id.SetValue("xaasParamKey", node.Name.LocalName, true);
                node = node.Parent?.Parent?.Parent;
                if (node == null) return;
            }
            else if (node.Name.LocalName == "values" && node.Parent != null && IsXAASInnerTerm(node.Parent))
            {
                id.SetValue("xaasParamVal", node.Value, true);

                node = node.Parent;
                id.SetValue("xaasParamKey", node.Name.LocalName, true);
                node = node.Parent?.Parent?.Parent;
                if (node == null) return;
            }
            else
            {
                if(node.Name.LocalName == "startdate" && node.Parent?.Name.NamespaceName == "urn:q1fy16" && node.Parent?.Name.LocalName == "xaasterms")
                {
                    // The value stored is the element name, not its date text.
                    id.SetValue("xaasstartdate", node.Name.LocalName, true);

                    node = node.Parent?.Parent;
                    if (node == null) return;
                }
                else if (node.Name.LocalName == "enddate" && node.Parent?.Name.NamespaceName == "urn:q1fy16" && node.Parent?.Name.LocalName == "xaasterms")
                {
                    id.SetValue("xaassenddate", node.Name.LocalName, true);

                    node = node.Parent?.Parent;
                    if (node == null) return;
                }
                else if (node.Name.LocalName == "xaasterms")
                {
                    /*
                    * issue: XAAS provisioner
                    * XAAS has two type of them.
                    *      1.if there is a xaasterms node in the productcatalogselections -> the XAAS product are selected and the node is the club node of the XAAS product
                    *      2.if there is not a xaasterms node in the productcatalogselections -> the XAAS product are optional nodes, and the node is the product node which define the parameters of the product
                    * therefore we here need to identify which cases is happening.
                    */
                    id.SetValue("isXAAS", "1", true);
                    node = node.Parent;
                    if (node == null) return;
                }
            }

            // Every branch that reaches here has moved node to the element whose path identifies
            // the item; a climb that runs out of parents returns early and leaves these two keys
            // unset.
            id.SetValue("configPath", node.GetPath(), true);
            id.SetValue("compoundPath", node.GetCompoundPath(), true);
        }

        static bool IsXAASInnerTerm(XElement elem)
        {
            if(elem.Parent?.Name == "terms" && elem.Parent?.Parent?.Name.NamespaceName == "urn:q1fy16" && elem.Parent?.Parent?.Name.LocalName == "xaasterms")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only a non-empty service level name counts; a null identifier is not service related.
        /// </summary>
        public static bool IsServiceRelated(ItemIdentifier id)
        {
            if (id == null)
            {
                return false;
            }

            string subServiceLevel = id.GetValue("servicelevelname");
            if (string.IsNullOrEmpty(subServiceLevel) == false)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null for a null identifier and an empty list for an empty map list; a null map
        /// list throws in the foreach.
        /// </summary>
        public static List<ReplaceInfo> ToToReplaceInfoList(ItemIdentifier id, List<Dictionary<string, Dictionary<string, string>>> oldToNewMapList)
        {
            if(id == null)
            {
                return null;
            }

            string configPath = id.GetValue("configPath");
            List<ReplaceInfo> replaceInfoList = new List<ReplaceInfo>();
            foreach (Dictionary<string, Dictionary<string, string>> oldToNewMap in oldToNewMapList)
            {
                // ToReplaceInfo never returns null, so every map in the list adds one entry,
                // matched or not.
                ReplaceInfo info= ToReplaceInfo(configPath, oldToNewMap);
                if (info != null)
                {
                    replaceInfoList.Add(info);
                }
            }
            return replaceInfoList;
        }

        public static ReplaceInfo ToReplaceInfo(string oldPath, Dictionary<string, Dictionary<string, string>> map)
        {
            // The result is never null, even when no group matches; in that case its paths stay
            // unset and both maps stay empty.
            ReplaceInfo result = new ReplaceInfo()
            {
                newToOldIDMap = new Dictionary<ItemIdentifier, ItemIdentifier>(new BaseTokenEqualityComparer()),
                oldToNewIDMap = new Dictionary<ItemIdentifier, ItemIdentifier>(new BaseTokenEqualityComparer()),
            };

            foreach (KeyValuePair<string, Dictionary<string, string>> entry in map)
            {
                string oldCompoudPath = entry.Key;
                Dictionary<string,string> pathMap = entry.Value;
                string newCompoundPath = null;    //this DICTIONARY is aggregated as following way:   key:oldCompoundPath, value:{key->oldPath, value->newPath}    
                string newPath = null;
                
                // A null path map stops the loop rather than skipping the entry; entries after it
                // are never turned into identifier pairs.
                if (pathMap == null)
                {
                    //to detach the subscription is not the original one
                    /* we get n:([new<->old],[nn1,old]), 
                     * only the 1st one containts the original ID 
                     * the following ones are generrated by COPY, they may have miss-matching configpath
                     * following items are not tracable so need to shortcut
                     * 
                     * to give a too rough resolution, may damage original function                    
                     */
                    break;
                }

                // The first group whose map lacks the old path ends the whole loop, so later
                // groups are never read even if they would match.
                if( pathMap.TryGetValue(oldPath, out newPath) == false)
                {
                    break;
                }

                // Each matching group overwrites the paths, so the result keeps the paths of the
                // last group read before the loop ends.
                result.oldPath = oldPath;
                result.newPath = newPath;

                // If the path map has no entry for the old compound path, the new compound path
                // stays equal to the old one.
                newCompoundPath = oldCompoudPath;   //use old one as the SAME value of NEW, incsse the first entry does NOT contain matched

                string mappedCompoundPath;
                if (pathMap.TryGetValue(oldCompoudPath, out mappedCompoundPath))
                {
                    newCompoundPath = mappedCompoundPath;
                }

                result.oldCompoundPath = oldCompoudPath;
                result.newCompoundPath = newCompoundPath;

                foreach (KeyValuePair<string, string> rowEntry in pathMap)
                {
                    ItemIdentifier oldId = new ItemIdentifier();
                    ItemIdentifier newId = new ItemIdentifier();
                    oldId.SetValue("configPath", rowEntry.Key, true);
                    newId.SetValue("configPath", rowEntry.Value, true);

                    oldId.SetValue("compoundPath", oldCompoudPath, true);
                    newId.SetValue("compoundPath", newCompoundPath, true);

                    // Dictionary.Add throws on a duplicate key under BaseTokenEqualityComparer, so
                    // two rows that compare equal, or the same row met in a second group, fail
                    // here.
                    result.oldToNewIDMap.Add(oldId, newId);
                    result.newToOldIDMap.Add(newId, oldId);
                }
            }

            return result;
        }



    }
}
