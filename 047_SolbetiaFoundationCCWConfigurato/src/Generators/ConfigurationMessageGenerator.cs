/*
 * Builds user-facing configuration messages from several sources and returns them as one ordered
 * list. GetMessageCollection gathers extra messages from an XML string, violation messages from
 * the parser, and error and pricing messages from the current response document. It then adds a
 * fixed unresolved-items warning and the envelope's pending operation messages. GetMessage and
 * GetPricingMessage turn single XML elements into messages whose identifier points at the nearest
 * configuration node.
 */
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    class ConfigurationMessageGenerator
    {
        /// <summary>
        /// Returns null when matchStr is non-empty and differs from the element's type attribute; a
        /// null or empty matchStr accepts every message. The identifier holds the message text plus
        /// the identifying values of the parent node, when the parser finds one.
        /// </summary>
        public static ConfigurationMessage GetMessage(XElement elem, MessageType mType, string matchStr)
        {
            var configItem = CCWXMLParser.GetMessageParent(elem);
            var msgType = elem.Attribute(CoreAttributes.TYPE) != null ? elem.Attribute(CoreAttributes.TYPE).Value : string.Empty;
            var message = elem.Element("text") != null ? elem.Element("text").Value : null;

            ItemIdentifier id = new ItemIdentifier();
            id.SetValue("messageText", message, true);

            if (configItem != null)
            {
                CCWIDToXMLService.Fill(configItem, id);
            }

            if(!string.IsNullOrEmpty(matchStr) && msgType != matchStr)
            {
                return null;
            }

            var result = new ConfigurationMessage { Message = message, OriginalItem = id, MessageType = mType };

            // Only links that carry both a path and a link attribute count. Hyperlinks and
            // MessageSources grow together, so entry i in each describes the same link. Each
            // source pairs the link's path with the compound path of the message element.
            foreach (var link in elem.Elements("link"))
            {
                string path = link.Attribute(CCWXML.CoreTags.PATH) != null ? link.Attribute(CCWXML.CoreTags.PATH).Value : string.Empty;
                string href = link.Attribute("link") != null ? link.Attribute("link").Value : string.Empty;
                if (!string.IsNullOrEmpty(href) && !string.IsNullOrEmpty(path))
                {
                    if (result.Hyperlinks == null)
                    {
                        result.Hyperlinks = new List<string>();
                    }

                    result.Hyperlinks.Add(href);
                    if (result.MessageSources == null)
                    {
                        result.MessageSources = new List<ItemIdentifier>();
                    }

                    ItemIdentifier msi = new ItemIdentifier();
                    msi.SetValue("configPath", path, true);
                    msi.SetValue("compoundPath", elem.GetCompoundPathEx(), true);
                    result.MessageSources.Add(msi);
                }
            }
            return result;
        }

        /// <summary>
        /// Needs both prodNo and errorMsg, and returns null otherwise. The text joins them, so
        /// prodNo X1 with errorMsg Bad gives X1: Bad. The identifier is filled from the nearest
        /// item or majorline, starting with the element itself; with no such ancestor it carries
        /// only the text.
        /// </summary>
        public static ConfigurationMessage GetPricingMessage(XElement elem, MessageType mType)
        {
            var prodNo = elem.GetNamedValue("prodNo");
            var errMsg = elem.GetNamedValue("errorMsg");
            if(string.IsNullOrEmpty(prodNo) || string.IsNullOrEmpty(errMsg))
            {
                return null;
            }
            var message = prodNo + ": " + errMsg;
            ItemIdentifier id = new ItemIdentifier();
            var tempNode = elem;

            while(tempNode != null)
            {
                if(tempNode.Name == CCWXML.CoreTags.ITEM || tempNode.Name == CCWXML.CoreTags.MAJORLINE)
                {
                    break;
                }
                tempNode = tempNode.Parent;
            }

            id.SetValue("messageText", message, true);
            if(tempNode != null)
            {
                CCWIDToXMLService.Fill(tempNode, id);
            }

            return new ConfigurationMessage { Message = message, OriginalItem = id, MessageType = mType };
        }

        /// <summary>
        /// The result is ordered as follows: extra messages, violation messages, response errors,
        /// pricing errors, the unresolved warning, then operation messages.
        /// </summary>
        public static List<ConfigurationMessage> GetMessageCollection(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, string extraMessagesXML, CCWXMLParser parser)
        {
            var result = new List<ConfigurationMessage>();

            // Extra messages that are warnings or info are held here so they come after all
            // extra-message errors. Each group keeps document order.
            List<ConfigurationMessage> inforList = new List<ConfigurationMessage>();

            //Include service messages first if applicable
            if (!string.IsNullOrEmpty(extraMessagesXML))
            {
                // Any exception while parsing or reading extra messages is swallowed. Errors
                // already added stay in the result, but collected warnings and info are lost
                // because the AddRange has not yet run.
                try
                {
                    var doc = XDocument.Parse(extraMessagesXML);
                    if(doc != null)
                    {
                        foreach(var msg in doc.Descendants("extraMessage"))
                        {
                            var msgId = msg.GetNamedValue("extMsgId");
                            if(string.IsNullOrEmpty(msgId))
                            {
                                continue;
                            }
                            var message = msg.GetNamedValue("message");
                            if(string.IsNullOrEmpty(message))
                            {
                                continue;
                            }
                            ItemIdentifier id = new ItemIdentifier();
                            id.SetValue("extMsgId", msgId, true);
                            var msgType = GetMessageType(msg);
                            var cmsg = new ConfigurationMessage { Message = message, OriginalItem = id, MessageType = msgType };

                            if(msgType == MessageType.RegularError)
                            {
                                result.Add(cmsg);
                            }
                            else
                            {
                                inforList.Add(cmsg);
                            }
                        }
                        result.AddRange(inforList);
                    }
                }
                catch
                {
                }
            }

            var violatedDoc = parser.ViolatedErrorsXML;
            if(violatedDoc != null)
            {
                foreach(var msg in violatedDoc.Descendants("message"))
                {
                    // Violation messages are not filtered by type, because matchStr is null.
                    var violatedMsg = GetMessage(msg, MessageType.ViolationError, null);

                    if(violatedMsg != null)
                    {
                        result.Add(violatedMsg);
                    }
                }
            }
            // Response errors and pricing errors are read only when the tree item has an original
            // item and the parser holds a current response document.
            if(((ConfigurationItem)treeItem).OriginalItem != null && parser.CurrentResponseDoc != null)
            {
                var msgs = CCWXMLParser.GetMessageCollection(parser.CurrentResponseDoc);
                if(msgs != null)
                {
                    foreach(var msg in msgs)
                    {
                        // Keeps only messages whose type attribute is exactly ERROR.
                        var defect = GetMessage(msg, MessageType.RegularError, "ERROR");
                        if(defect != null)
                        {
                            result.Add(defect);
                        }
                    }
                }

                var pricingMsgs = CCWXMLParser.GetPricingErrorCollection(parser.CurrentResponseDoc);
                if(pricingMsgs != null)
                {
                    foreach(var msg in pricingMsgs)
                    {
                        var defect = GetPricingMessage(msg, MessageType.RegularError);
                        if(defect != null)
                        {
                            result.Add(defect);
                        }
                    }
                }
            }


            // Adds a warning with a fixed identifier value when the envelope reports unresolved
            // items.
            if (envelop != null && envelop.HasUnresolvedFlag())
            {
                ItemIdentifier id = new ItemIdentifier();
                id.SetValue("unresolvedMsg", "1", true);
                var cmsg = new ConfigurationMessage { OriginalItem = id, Message = "Your configuration contains unresolved items. Go to the left configuration pane to fix these items manually.", MessageType = MessageType.Warning };
                result.Add(cmsg);
            }

            if(envelop != null && envelop.OperationMessages != null && envelop.OperationMessages.Any())
            {
                result.AddRange(envelop.OperationMessages);
                // Clearing the list after copying it means the envelope's operation messages
                // appear in only one collection.
                envelop.OperationMessages = null;
            }

            return result;
        }

        /// <summary>
        /// Warning takes precedence over info, and anything unflagged is treated as an error.
        /// Warnings map to the Warning message type.
        /// </summary>
        private static MessageType GetMessageType(XElement item)
        {
            // Each flag must be exactly the string 1; a missing attribute or any other value falls
            // through to the next check.
            if (item.Attribute("isWarning") != null && item.Attribute("isWarning").Value == "1")
            {
                return MessageType.Warning;
            }
            if (item.Attribute("isInfo") != null && item.Attribute("isInfo").Value == "1")
            {
                return MessageType.Info;
            }
            return MessageType.RegularError;
        }
    }
}
