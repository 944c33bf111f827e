/*
 * Builds the GetCatalog request object graph in one nested initializer, ready for XML
 * serialization with the request types. A flag chooses between a services query and a price-list
 * query: it switches the sender logical ID and the header extension IDs. Each SKU becomes its own
 * catalog line under a single catalog, and every other value is a fixed string or the current
 * local date.
 */
using BeldeTia.CatalogAPI.Request;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BeldeTia
{

    public class OAGICatalogParserRequest
    {
        /// <summary>
        /// skus must not be null, since Select throws on null; an empty sequence gives an empty
        /// CatalogLine array, and lines keep the order and duplicates of skus. pLShortName is read
        /// only when bForServices is false.
        /// </summary>
        public static GetCatalogType GenerateRequest(bool bForServices, string pLShortName, IEnumerable<string> skus)
        {
            return new GetCatalogType()
            {
                ApplicationArea = new ApplicationAreaType()
                {
                    Sender = new SenderType()
                    {
                        LogicalID = new IDType()
                        {
                            Value = bForServices == true?"123456713":"123456711"
                        },
                        ComponentID = new IDType()
                        {
                            Value = "B2B"
                        }
                    },
                    Receiver = new ReceiverType[]
                    {
                        new ReceiverType()
                        {
                            // The receiver block is fixed: one Receiver with a constant logical ID
                            // and one constant ID, the same for both query kinds.
                            LogicalID = new IDType()
                            {
                                Value ="364132837"
                            },
                            ID = new OpenIDType[]{ new OpenIDType() {
                                Value = "Cisco"
                            } }
                        }
                    },
                    CreationDateTime = DateTime.Now.ToString("yyyy-MM-dd"),
                    BODID = new IDType()
                    {
                        Value = "10.0"
                    }
                },
                DataArea = new GetCatalogDataAreaType()
                {
                    Get = new GetType()
                    {
                        Expression = new ExpressionType[]
                        {
                            new ExpressionType()
                            {
                                // The Get expression is always the literal token and does not
                                // change with the arguments.
                                Value = "token"
                            }
                        }
                    },
                    Catalog = new CatalogType[] {
                        new CatalogType() {
                            // Only one header extension is sent, and its ID array is what tells
                            // the two query kinds apart.
                            CatalogHeader = new CatalogHeaderType()
                            {
                                Extension = new CatalogHeaderExtensionType[]
                                {
                                    new CatalogHeaderExtensionType()
                                    {
                                        // Services query: serviceProgram and serviceLevel are both
                                        // set to All, so pLShortName is ignored here.
                                        ID = bForServices == true?new OpenIDType[]{
                                            new OpenIDType()
                                            {
                                                typeCode = "serviceProgram",
                                                Value = "All"
                                            },
                                            new OpenIDType()
                                            {
                                                typeCode = "serviceLevel",
                                                Value = "All"
                                            }
                                        } : new OpenIDType[]{
                                            new OpenIDType()
                                            {
                                                // Product query: a null or empty pLShortName falls
                                                // back to lowercase all, so null gives all and ABC
                                                // gives ABC; the second ID carries typeCode All with
                                                // no Value.
                                                typeCode = "PriceListShortName",
                                                Value = !string.IsNullOrEmpty(pLShortName)? pLShortName : "all"
                                            },
                                            new OpenIDType()
                                            {
                                                typeCode = "All"
                                            }
                                        }
                                    }
                                }
                            },
                            CatalogLine = skus.Select(cur => new CatalogLineType() {
                                Item = new ItemType() {
                                    ID = new OpenIDType() {
                                        Value = cur
                                    }
                                }
                            }).ToArray()
                        }
                    }
                }
            };
        }
    }
}
