/*
 * Builds OAGIS 9 request objects for configuration-set operations and reads the responses back
 * into the program's own item, service, location and profile types. Request builders share
 * CreateApplicationArea, and most share CreateAcknowledgeType. CreateDataArea fans out per item
 * into CreateConfigurationLine, which calls the description, specification, effectivity,
 * attached-service and address builders. Responses are read two ways: raw XML strings are scanned
 * with LINQ to XML in the OAGIS 9 namespace, and deserialized response objects are walked along
 * first-element paths by small getters that turn missing data into null, an empty string or zero.
 * Periods are written as ISO 8601 duration text and dates as year-month-day text, which
 * ParseDateRangeInfo and ParseDateTime read back; the class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia.OAGI1;
using BeldeTia.Contract;
using BeldeTia.Services;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Globalization;
using System.Diagnostics;

namespace BeldeTia
{
    /// <summary>
    /// all the ConfigSetService's API request/response parsing object directly or indirectly derived from OAGIRequest
    /// </summary>
    internal class OAGIRequestHelper
    {
        /// <summary>
        /// Builds the message envelope: one user message with a freshly generated "urn:uuid:"
        /// message id, so every call yields a distinct id. The method argument becomes the
        /// receiving party id. The sending party, both roles, the schema reference and the payload
        /// part properties are constant text, and message properties are an empty array rather than
        /// null.
        /// </summary>
        public static Messaging CreateMessaging(String method)
        {
            return new Messaging()
            {
                UserMessage = new UserMessage[]
            {
                new UserMessage()
                {
                    // The timestamp is UTC, formatted with the invariant culture and a trailing
                    // literal Z. That is the same shape ParseDateTime recognises by its final Z.
                    MessageInfo = new MessageInfo()
                    {
                        MessageId = string.Format("urn:uuid:{0}@NGCClient.partner.com",Guid.NewGuid().ToString()),
                        Timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture)
                    },
                    PartyInfo = new PartyInfo()
                    {
                        From = new From()
                        {
                            PartyId = new PartyId[]
                            {
                                new PartyId()
                                {
                                    Value = "NGCClient.partner.com"
                                }
                            },
                            Role = "http://example.org/roles/Buyer"
                        },
                        To = new To()
                        {
                            PartyId = new PartyId[]
                            {
                                new PartyId()
                                {
                                    // The only caller-supplied value in the envelope; everything
                                    // else is fixed or generated.
                                    Value = method
                                }
                            },
                            Role = "http://example.org/roles/Seller"
                        }
                    },
                    CollaborationInfo = new CollaborationInfo(),
                    MessageProperties = new Property[0],
                    PayloadInfo = new PartInfo[]
                    {
                        new PartInfo()
                        {
                            // The payload is referenced by content id and announced as XML through
                            // the two part properties below.
                            href = "cid:part@example.com",
                            Schema = new Schema()
                            {
                                location = "http://www.cisco.com/assets/wsx_xsd/B2BNGC/ngcBOD.xsd",
                                version = "B2B-2.0"
                            },
                            PartProperties = new Property[]
                            {
                                new Property()
                                {
                                    name = "Description",
                                    Value = "Partner service test"
                                },
                                new Property()
                                {
                                    name = "MimeType",
                                    Value = "application/xml"
                                }
                            }
                        }
                    }
                }
            }
            };
        }
        /// <summary>
        /// Returns the text of the ID child of the first ConfigurationSet element anywhere in the
        /// response, both names in the OAGIS 9 namespace. A null buffer returns null without
        /// parsing. Malformed XML, a response with no ConfigurationSet, or a set without an ID
        /// child each raise an exception. The catch logs it through Trace and returns null, so
        /// callers get null for every failure.
        /// </summary>
        public static string XMLParseConfigSetID(string retBuf)
        {
            if (retBuf == null)
            {
                return null;
            }
            XDocument programmers = null;
            try
            {
                programmers = XDocument.Parse(retBuf);
                if (programmers != null)
                {
                    XName ConfigSetName = XName.Get("ConfigurationSet", "http://www.openapplications.org/oagis/9");
                    // First, not FirstOrDefault: with no ConfigurationSet in the document this
                    // throws, and the catch turns that into null. Only the first matching set is
                    // read; later ones are ignored.
                    var configSet = programmers.Descendants(ConfigSetName).First();
                    if (configSet != null)
                    {
                        XName ConfigSetAttributeName = XName.Get("ID", "http://www.openapplications.org/oagis/9");

                        // The ID is read as a child element, not an attribute. Reading Value on a
                        // missing child throws, which again ends in the catch.
                        return configSet.Element(ConfigSetAttributeName).Value;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }


        /// <summary>
        /// Walks the first ConfigurationReference, then its Status child, then that child's Reason,
        /// and returns the Reason text. A missing Status returns null through the explicit check. A
        /// missing reference, a missing Reason or malformed XML throws, and the catch logs it and
        /// returns null.
        /// </summary>
        public static string XMLParseStatus(string retBuf)
        {
            if (retBuf == null)
            {
                return null;
            }
            XDocument programmers = null;
            try
            {
                programmers = XDocument.Parse(retBuf);
                if (programmers != null)
                {
                    XName ConfigSetName = XName.Get("ConfigurationReference", "http://www.openapplications.org/oagis/9");
                    var configSet = programmers.Descendants(ConfigSetName).First();
                    if (configSet != null)
                    {
                        XName ConfigSetAttributeName = XName.Get("Status", "http://www.openapplications.org/oagis/9");
                        var statusElement = configSet.Element(ConfigSetAttributeName);
                        if (statusElement != null)
                        {
                            XName ConfigSetAttributeName_1 = XName.Get("Reason", "http://www.openapplications.org/oagis/9");

                            // Reason is read without its own null check, so its absence is handled
                            // only by the catch below.
                            return statusElement.Element(ConfigSetAttributeName_1).Value;
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Collects the Description text of every ConfigurationMessages element in document order
        /// and joins the texts with CR LF; for example, messages "A" and "B" give "A\r\nB". Returns
        /// null for null input, for a document with no messages, and for any parse or lookup
        /// failure, which is logged through Trace.
        /// </summary>
        public static string XMLParseErrorMsg(string retBuf)
        {
            if (retBuf == null)
            {
                return null;
            }
            String retResult = null;
            XDocument programmers = null;
            try
            {
                programmers = XDocument.Parse(retBuf);
                if (programmers != null)
                {
                    XName MsgListName = XName.Get("ConfigurationMessages", "http://www.openapplications.org/oagis/9");

                    // Descendants searches the whole tree, so message lists nested at any depth
                    // are all collected.
                    foreach (var msgElement in programmers.Descendants(MsgListName))
                    {
                        if (msgElement != null)
                        {
                            XName msgName = XName.Get("Description", "http://www.openapplications.org/oagis/9");

                            // A message element without a Description child throws here. The catch
                            // then discards every message gathered so far, not only this one.
                            String retMsg = msgElement.Element(msgName).Value;
                            // An empty result counts as unset, so an empty first description is
                            // replaced by the next one instead of leaving a leading line break.
                            if (String.IsNullOrEmpty(retResult))
                            {
                                retResult = retMsg;
                            }
                            else
                            {
                                retResult = string.Format("{0}\r\n{1}", retResult, retMsg);
                            }
                        }
                    }
                }
                return retResult;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Pairs the common application area with the item data area from CreateDataArea.
        /// preference and updateServiceInfo are optional and only change the output for
        /// FIND_SERVICE_SKU requests, through the header selection mode, the period and the
        /// attached services.
        /// </summary>
        public static ProcessConfigurationType GenerateRequest(ConfigSetRequestParam param, ConfigItem[] itemList, RequestType requestType, ServicePreferences preference = null, UpdateServiceInfo updateServiceInfo = null)
        {
            return new ProcessConfigurationType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = CreateDataArea(param, itemList, requestType, preference, updateServiceInfo)
            };
        }

        /// <summary>
        /// generate OAGIS request body for "share" API
        /// </summary>
        /// <param name="shareConfigSetObjectRequest"></param>
        /// <returns></returns>
        public static ProcessConfigurationType GenerateShareRequest(ShareConfigSetObjectRequest shareConfigSetObjectRequest)
        {
            // The share request reuses the common application area; all share-specific content
            // lives in the data area.
            return new ProcessConfigurationType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = CreateShareDataArea(shareConfigSetObjectRequest)
            };
        }

        /// <summary>
        /// Builds one Configuration entry for the shared config set, then one per mail address,
        /// then one per id, in that order. The array has SharedCount + 1 slots and the header entry
        /// takes slot 0. SharedCount must therefore be at least the number of addresses plus ids:
        /// more entries raise IndexOutOfRangeException, and fewer leave null slots at the end.
        /// Either list may be null and is then skipped.
        /// </summary>
        private static DataAreaType CreateShareDataArea(ShareConfigSetObjectRequest shareConfigSetObjectRequest)
        {
            ConfigurationType[] configArr = new ConfigurationType[shareConfigSetObjectRequest.SharedCount + 1];//the length of array 
            int i_arr = 0;
            // The post-increment keeps i_arr pointing at the next free slot after each write.
            configArr[i_arr++] = CreateShareConfigurationHeaderID(shareConfigSetObjectRequest.CCO_ID);
            if (shareConfigSetObjectRequest.MailAddress != null)
            {
                foreach (String mailAddress in shareConfigSetObjectRequest.MailAddress)
                {
                    configArr[i_arr++] = CreateShareConfigurationHeaderSharedMailAddressTarget(mailAddress);
                }
            }
            if (shareConfigSetObjectRequest.CiscoId != null)
            {
                foreach (String ciscoID in shareConfigSetObjectRequest.CiscoId)
                {


                    configArr[i_arr++] = CreateShareConfigurationHeaderSharedCiscoIDTarget(ciscoID);
                }
            }
            // The share data area sets acknowledge code "Never" on Process and adds the shared
            // acknowledge block. It has no Get element, unlike the item and list data areas.
            return new DataAreaType()
            {
                Process = new ProcessType() { acknowledgeCode = "Never" },
                Acknowledge = CreateAcknowledgeType(),
                Configuration = configArr
            };


        }

        /// <summary>
        /// Carries only the configuration set id, placed in the UserArea extension header.
        /// Description, note and lines stay unset.
        /// </summary>
        private static ConfigurationType CreateShareConfigurationHeaderID(string configSetId)
        {
            return new ConfigurationType()
            {
                ConfigurationHeader = new ConfigurationHeaderType()
                {
                    // quote xml file: CreateShareRequest_SingleConfigSet.xml L62
                    UserArea = new UserAreaType()
                    {
                        CiscoExtensions = new CiscoExtensionsType()
                        {
                            CiscoHeader = new CiscoHeaderType()
                            {
                                ConfigurationSet = new ConfigurationSetType()
                                {
                                    ID = new IdentifierType1()
                                    {
                                        Value = configSetId
                                    }
                                }
                            }
                        }
                    }
                }
            };
        }
        /// <summary>
        /// One share target by mail address: the address goes in a description typed ShareEmail,
        /// and a fixed "Sharing" note is attached.
        /// </summary>
        private static ConfigurationType CreateShareConfigurationHeaderSharedMailAddressTarget(string mailAddress)
        {
            // a pattern from CreateShareRequest_SingleConfigSet.xml L256
            return new ConfigurationType()
            {
                ConfigurationHeader = new ConfigurationHeaderType()
                {
                    // quote xml file: CreateShareRequest_SingleConfigSet.xml L15612
                    Description = new DescriptionType[]
                    {
                        new DescriptionType()
                        {
                            Value = mailAddress,
                            type = "ShareEmail"
                        }
                    },
                    Note = new NoteType[]
                    {
                        new NoteType()
                        {
                            Value = "Sharing"
                        }
                    }
                }
            };
        }

        /// <summary>
        /// One share target by account id: the id goes in a description of the id-share type,
        /// without the note that the mail target carries.
        /// </summary>
        private static ConfigurationType CreateShareConfigurationHeaderSharedCiscoIDTarget(string ciscoID)
        {
            //a pattern from CreateShareRequest_SingleConfigSetCciscoIDsOnly.xml L63
            return new ConfigurationType()
            {
                ConfigurationHeader = new ConfigurationHeaderType()
                {

                    Description = new DescriptionType[]
                    {
                        new DescriptionType()
                        {
                            Value = ciscoID,
                            type = "ShareCCOId"
                        }
                    }
                }
            };
        }
        /// <summary>
        /// generate the OAgis request body for get configuration set list
        /// </summary>
        /// <param name="getConfigsetListRequest"></param>
        /// <returns></returns>
        public static GetConfigurationSetType GenerateConfigSetListRequest(Services.GetConfigsetListRequest getConfigsetListRequest)
        {
            // The list request pairs the common application area with a data area holding the
            // date-range query.
            return new GetConfigurationSetType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = CreateConfigSetListDataArea(getConfigsetListRequest)
            };
        }
        /// <summary>
        /// create the sub dataarea for configuration set list request
        /// </summary>
        /// <param name="getConfigsetListRequest"></param>
        /// <returns></returns>
        private static DataAreaType CreateConfigSetListDataArea(Services.GetConfigsetListRequest getConfigsetListRequest)
        {
            // The Get element carries two expressions. Each expression's language attribute names
            // the bound ("FromDate" or "ToDate"), and its value is the request's text form of that
            // bound. The configuration part carries only the price list.
            return new DataAreaType()
            {
                Acknowledge = CreateAcknowledgeType(),
                Get = new GetType()
                {
                    Expression = new ExpressionType[]
                    {
                        new ExpressionType()
                        {
                            expressionLanguage="FromDate",
                            Value=getConfigsetListRequest.FromToString
                        },
                        new ExpressionType()
                        {
                            expressionLanguage="ToDate",
                            Value=getConfigsetListRequest.ToToString
                        }
                    }
                },
                Configuration = CreateConfigSetListConfigurationType(getConfigsetListRequest)
            };
        }

        /// <summary>
        /// Returns a one-element configuration array whose header holds the price list id as text.
        /// The id value is null when the request has no PriceListInfo. When bForServices is set, a
        /// bill-to party with a constant id is added; otherwise it stays null. The list request
        /// above relies on the default, so it sends no bill-to.
        /// </summary>
        private static ConfigurationType[] CreateConfigSetListConfigurationType(ConfigSetRequestParam getConfigsetListRequest, bool bForServices = false)
        {
            return new ConfigurationType[]
            {
                new ConfigurationType()
                {
                    ConfigurationHeader = new ConfigurationHeaderType()
                    {
                        PricingInformation = new PricingInformation[]
                        {
                            new PricingInformation()
                            {
                                PriceList = new PriceListType()
                                {
                                    type = "text",
                                    ID = new IdentifierType1[]
                                    {
                                       new IdentifierType1()
                                       {
                                           // PLID is converted with ToString, so the price list id
                                           // goes out as its plain numeric text.
                                           Value = getConfigsetListRequest.PriceListInfo != null? getConfigsetListRequest.PriceListInfo.PLID.ToString():null
                                       }
                                    }
                                }
                            }
                        },

                        BillToParty = !bForServices ? null :
                            new CustomerPartyType()
                            {
                                //quotation here shows the content of bill to must be partner's CCO ID:xml/ForServices.xml
                                PartyIDs = new IdentifierType1[]
                                {
                                    new IdentifierType1()
                                    {
                                        Value = "738878"//fixed for now since bill to in this casse make no sense
                                    }
                                }
                            }
                    }
                }
            };
        }

        /// <summary>
        /// fill the DataArea for adding/updating/removing the items for the config set
        /// </summary>
        /// <param name="param"></param>
        /// <param name="itemList"></param>
        /// <returns></returns>
        public static DataAreaType CreateDataArea(ConfigSetRequestParam param, ConfigItem[] itemList, RequestType requestType, ServicePreferences preference, UpdateServiceInfo updateServiceInfo)
        {
            // Derives three lookups from the flat item list: bundle ids, top-level lines (no
            // parent, or a bundle as parent) and the parents of subscriptions that hang off a
            // top-level line. For example, bundle 1 (parent 0), item 2 under 1 and subscription 3
            // under 2 give bundles {1}, top-level {1, 2} and subscription parents {2}.
            // ToDictionary throws ArgumentException on a repeated curID among bundles or among
            // top-level lines, so those ids must be unique.
            var bundles = itemList == null ? null : itemList.Where(cur => cur.ProductType == ProductType.BUNDLE).ToDictionary(cur => cur.curID, cur => cur); //all the the bundle's ID
            // Only direct children of a bundle count as top level; an item two levels below a
            // bundle does not.
            var majorLines = itemList == null ? null : itemList.Where(cur => cur.ParentID == 0 || (bundles != null && bundles.Keys.Contains(cur.ParentID))).ToDictionary(cur => cur.curID, cur => cur);  //all the top level items
            // Distinct runs before ToDictionary, so several subscriptions under one parent are
            // allowed. Only the keys are used, and the values just repeat them.
            var subscriptionMapp = itemList == null ? null : itemList.Where(cur => cur.ProductType == ProductType.SUBSCRIPTION && majorLines != null && majorLines.Keys.Contains(cur.ParentID)).Select(cur => cur.ParentID).Distinct().ToDictionary(cur1 => cur1, cur1 => cur1);
            // Null when itemList is null. The downstream subscription checks treat null as having
            // no subscription parents.
            Dictionary<decimal, decimal>.KeyCollection subscriptionParents = subscriptionMapp?.Keys;
            // The Get element holds one empty expression. All item content goes into a single
            // Configuration entry: the header from the request parameters and one line per item.
            return new DataAreaType()
            {
                Process = new ProcessType() { acknowledgeCode = "Never" },
                Acknowledge = CreateAcknowledgeType(),
                Get = new GetType()
                {
                    Expression = new ExpressionType[]
                    {
                        new ExpressionType()
                    }
                },
                Configuration = new ConfigurationType[]
                {
                    new ConfigurationType()
                    {
                        ConfigurationHeader = CreateConfigurationHeader(param, requestType, preference, updateServiceInfo),
                        ConfigurationLine =CreateConfigurationLines(param, itemList, requestType, preference, updateServiceInfo, subscriptionParents)
                    }
                }
            };
        }
        /// <summary>
        /// Maps items to lines in input order and drops any null line. Returns null, not an empty
        /// array, when itemList is null; an empty list gives an empty array.
        /// </summary>
        public static ConfigurationLineType[] CreateConfigurationLines(ConfigSetRequestParam param, ConfigItem[] itemList, RequestType requestType, ServicePreferences preference, UpdateServiceInfo updateServiceInfo, IEnumerable<decimal> subscriptionParents)
        {
            if (itemList == null)
            {
                return null;
            }
            LinkedList<ConfigurationLineType> ret = new LinkedList<ConfigurationLineType>();
            for (int i = 0; i < itemList.Length; i++)
            {
                ConfigurationLineType configurationLine = CreateConfigurationLine(param, itemList[i], requestType, preference, updateServiceInfo, subscriptionParents);
                if (configurationLine != null)
                {
                    ret.AddLast(configurationLine);
                }
            }
            return ret.ToArray();
        }

        /// <summary>
        /// filling the acknolwedge type
        /// </summary>
        /// <returns></returns>
        private static AcknowledgeType CreateAcknowledgeType()
        {
            // Fixed acknowledge block shared by the share, list and item data areas. It holds one
            // response criterion with one change-status reason whose text is the literal "String".
            // ForServiceDetails builds the same structure inline.
            return new AcknowledgeType()
            {
                ResponseCriteria = new ResponseActionCriteriaType[]
                {
                    new ResponseActionCriteriaType()
                    {
                        ChangeStatus = new ChangeStatusType()
                        {
                            Reason = new SequencedTextType[]
                            {
                                new SequencedTextType()
                                {
                                    Value="String"
                                }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Returns the hardware service level entry, then the software one. Each takes the
        /// parameter's value, or "None" when that value is null or empty. Both entries are always
        /// added, so the Count check never yields null. param itself must not be null.
        /// </summary>
        private static DescriptionType[] CreateDescriptionTypeForService(ConfigSetRequestParam param)
        {

            List<DescriptionType> arrList = new List<DescriptionType>();
            //if service is included or if the param object's HW value is not empty, the service (if added by the user as ordered service) should always have the HW service
            // otherwise the ohter service of any software/service/subscriptions also should have a HW value as "None"
            if (!String.IsNullOrEmpty(param.HW_ServiceLevel))
            {
                arrList.Add(new DescriptionType()
                {
                    type = "HardwareServiceLevel",
                    Value = param.HW_ServiceLevel
                });
            }
            else
            {
                arrList.Add(new DescriptionType()
                {
                    type = "HardwareServiceLevel",
                    Value = "None"
                });
            }

            if (!String.IsNullOrEmpty(param.SW_ServiceLevel))
            {
                arrList.Add(new DescriptionType()
                {
                    type = "SoftwareServiceLevel",
                    Value = param.SW_ServiceLevel
                }); ;
            }
            else
            {
                arrList.Add(new DescriptionType()
                {
                    type = "SoftwareServiceLevel",
                    Value = "None"
                }); ;
            }
            return arrList.Count > 0 ? arrList.ToArray() : null;
        }

        /// <summary>
        /// create configuration line type
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static ConfigurationLineType CreateConfigurationLine(ConfigSetRequestParam param, ConfigItem item, RequestType requestType, ServicePreferences preference, UpdateServiceInfo updateServiceInfo, IEnumerable<decimal> subscriptionParents)
        {

            // Builds one line per item. The line number is the item's curID as text;
            // MergeVCSResponse later matches response lines to items by comparing their
            // SourceLineID with that same text. An install location is attached only to top-level
            // items (ParentID 0) or items with ForceLocation set. Its address comes first from the
            // item's own location, then the request's location, and otherwise is a country-only
            // address from param.CountryCode.
            return new ConfigurationLineType()
            {
                LineNumber = new IdentifierType1()
                {
                    Value = item.curID.ToString()
                },
                ConfiguredItem = new ConfiguredItemType[]
                {
                    new ConfiguredItemType()
                    {
                        // Quantity is sent per "each" unit, and the part number is identified
                        // under the PartNumber scheme.
                        ConfiguredQuantity=new QuantityType1()
                        {
                            Value=item.Qty,
                            unitCode="each",
                        },
                        Item = new ItemType()
                        {
                            ItemID=new ItemIDType[]
                            {
                                new ItemIDType()
                                {
                                    ID=new IdentifierType1()
                                    {
                                        Value=item.PartNumber,
                                        schemeName="PartNumber",
                                        schemeAgencyName="Cisco"
                                    }
                                }
                            },
                            Description = GenerateDescriptionType(param, item, requestType, updateServiceInfo),
                            Classification=new ClassificationType[]
                            {
                                new ClassificationType()
                                {
                                    // The product type goes out as the enum member's name, so
                                    // renaming an enum member changes the request text.
                                    CiscoType4OAGI=new CodeType1()
                                    {
                                        listName="ProductType",
                                        listAgencyName="Cisco",
                                        Value=item.ProductType.ToString()
                                    }
                                }
                            },
                            Specification = new SpecificationType[]
                            {
                                CreateSpecificationType(item, param, requestType, preference, updateServiceInfo)
                            }
                        },
                        AttachedServices=GenerateAttachServicesType(param, item, requestType, preference, updateServiceInfo, subscriptionParents),
                        PricingInformation = requestType == RequestType.VALIDATE ? null : new PricingInformation[]
                        {
                            new PricingInformation()
                            {
                                // Pricing is omitted entirely for VALIDATE requests. For every
                                // other type, the item's price is sent as the amount for a single
                                // unit.
                                Price = new PricingInformationTypePrice()
                                {
                                    Amount = new AmountType1()
                                    {
                                        Value = item.Price
                                    },
                                    PerQuantity = new QuantityType1()
                                    {
                                        Value = (decimal)1,
                                        type = "Each"
                                    }
                                }
                            }
                        },

                    },
                },
                InstallUseLocation = (((!item.ForceLocation) && (item.ParentID != 0)) ? null : new LocationABIEType()
                {

                    Address = new AddressType[]
                    {
                        item.InstallLocation != null ? CreateAddressType(item.InstallLocation) : ( param.InstallLocation != null? CreateAddressType(param.InstallLocation):
                        new AddressType()
                        {
                            type="normalizedString",
                            CountryCode=new CountryCodeType()
                            {
                                Value = param.CountryCode
                            },
                        })

                    }
                })
            };
        }
        /// <summary>
        /// Converts an internal location into an OAGIS address. State, city, postal code and first
        /// street line are each left null when empty, while the country code is always copied, even
        /// if empty. ParseAddress performs the reverse mapping.
        /// </summary>
        private static BeldeTia.OAGI1.AddressType CreateAddressType(BeldeTia.Contract.CCWLocation location)
        {
            // reference: GenerationSample_VX0_CreateConfigSetRequest_SFDC.xml L156
            return new BeldeTia.OAGI1.AddressType()
            {
                type = "normalizedString",
                CountryCode = new CountryCodeType()
                {
                    Value = location.CountryCode
                },
                CountrySubDivisionCode = !string.IsNullOrEmpty(location.StateOrProvince) ? new CountrySubDivisionCodeType[]{
                    new CountrySubDivisionCodeType()
                    {
                        Value=location.StateOrProvince
                    }
                } : null,
                CityName = string.IsNullOrEmpty(location.City) ? null :
                new NameType1()
                {
                    Value = location.City
                },
                PostalCode = string.IsNullOrEmpty(location.ZipCode) ? null :
                new CodeType1()
                {
                    Value = location.ZipCode
                },
                Items = !string.IsNullOrEmpty(location.Street1) ? new SequencedTextType[]{
                    new SequencedTextType()
                    {
                        // Only Street1 is sent, as the single sequenced text item; ParseAddress
                        // also reads back only the first item.
                        Value=location.Street1
                    }
                } : null
            };
        }
        /// <summary>
        /// For FIND_SERVICE_SKU, builds up to four attached-service entries in this order: the
        /// caller's service preferences under a fixed preference tag; a new primary service level;
        /// a new secondary service level; and an electronic delivery option when the item is a
        /// subscription parent. The two new service levels are added only for the one item whose
        /// curID equals ItemToUpdateID. For VALIDATE, only the delivery option is produced. Other
        /// request types, and lookups that add nothing, return null rather than an empty array.
        /// </summary>
        private static AttachedServicesType[] GenerateAttachServicesType(ConfigSetRequestParam param, ConfigItem item, RequestType requestType, ServicePreferences preference, UpdateServiceInfo updateServiceInfo, IEnumerable<decimal> subscriptionParents)
        {
            if (requestType == RequestType.FIND_SERVICE_SKU)
            {
                List<AttachedServicesType> ret = new List<AttachedServicesType>();
                // Without preferences no preference entry is added. The header's SelectionMode
                // (SELECT versus ATTACH) reflects the same choice.
                if (preference != null)
                {
                    AttachedServicesType primary_service = new AttachedServicesType()
                    {
                        AttachedService = new AttachedServicesTypeAttachedService()
                        {
                            preference = "NGC",
                            Description = GetServiceLevelDescriptions(preference),
                        }
                    };
                    ret.Add(primary_service);
                }
                // Only the item being updated gets the new service levels; other lines in the same
                // request keep just their preference and subscription entries.
                if (updateServiceInfo != null && item != null && item.curID == updateServiceInfo.ItemToUpdateID)
                {
                    // Each new level is sent only when it has a name, and its duration comes from
                    // GeneratSpecificTypeForDuration; for example, 24 months becomes
                    // "P0Y24M0DT0H0M".
                    if (!String.IsNullOrEmpty(updateServiceInfo.PrimaryServiceLevel))
                    {
                        var newPrimaryService = new AttachedServicesType()
                        {
                            AttachedService = new AttachedServicesTypeAttachedService()
                            {
                                preference = "NewPrimaryService",
                                Description = new DescriptionType[]
                                 {
                                    new DescriptionType()
                                    {
                                        type = "ServiceLevelName",
                                        Value = updateServiceInfo.PrimaryServiceLevel,
                                    }
                                 },
                                Specification = GeneratSpecificTypeForDuration(updateServiceInfo.PrimaryDurationInMonth)
                            }
                        };
                        ret.Add(newPrimaryService);
                    }
                    if (!String.IsNullOrEmpty(updateServiceInfo.SecondaryServiceLevel))
                    {
                        var newSecondaryService = new AttachedServicesType()
                        {
                            AttachedService = new AttachedServicesTypeAttachedService()
                            {
                                preference = "NewSecondaryService",
                                Description = new DescriptionType[]
                                 {
                                    new DescriptionType()
                                    {
                                        type = "ServiceLevelName",
                                        Value = updateServiceInfo.SecondaryServiceLevel,
                                    }
                                 },
                                Specification = GeneratSpecificTypeForDuration(updateServiceInfo.SecondaryDurationInMonth)//service duration
                            }
                        };
                        ret.Add(newSecondaryService);

                    }
                }

                // subscriptionParents comes from CreateDataArea and holds the ids of top-level
                // lines that own a subscription. item must be non-null at this point, because its
                // curID is read here.
                if (subscriptionParents != null && subscriptionParents.Contains(item.curID))
                {
                    //append subscription information if found params contains subscrpition for the parent
                    var subscriptionItem = new AttachedServicesType()
                    {
                        ServiceElements = new ServiceElementsType[] {
                               new ServiceElementsType()
                               {
                                    ServiceItem = new ItemType[]{
                                       new ItemType()
                                       {
                                           Description=new DescriptionType[]{
                                           new DescriptionType()
                                           {
                                               type = "USER_DELIVERY_OPTION",
                                               Value = "ELECTRONIC"
                                           }
                                         }
                                       }
                                   }
                                }
                            }
                    };
                    ret.Add(subscriptionItem);
                }
                return ret.Count > 0 ? ret.ToArray() : null;
            }
            else if (requestType == RequestType.VALIDATE) //if user selected subscriptions, the detail info for the subscription parent should be added
            {
                // Validation sends only the delivery-option entry, and only for subscription
                // parents; every other item gets null.
                if (subscriptionParents != null && subscriptionParents.Contains(item.curID))
                {
                    List<AttachedServicesType> ret = new List<AttachedServicesType>();

                    //append subscription information if found params contains subscrpition for the parent
                    var subscriptionItem = new AttachedServicesType()
                    {
                        ServiceElements = new ServiceElementsType[] {
                               new ServiceElementsType()
                               {
                                    ServiceItem = new ItemType[]{
                                       new ItemType()
                                       {
                                           Description=new DescriptionType[]{
                                           new DescriptionType()
                                           {
                                               type = "USER_DELIVERY_OPTION",
                                               Value = "ELECTRONIC"
                                           }
                                         }
                                       }
                                   }
                               }
                           }
                    };
                    ret.Add(subscriptionItem);
                    return ret.Count > 0 ? ret.ToArray() : null;
                }
            }
            // Reached for any other request type, and for VALIDATE items that are not subscription
            // parents.
            return null;

        }
        /// <summary>
        /// genreate amendment duration
        /// </summary>
        /// <param name="duration"></param>
        /// <returns></returns>
        private static SpecificationType[] GeneratSpecificTypeForDuration(int duration)
        {
            // Wraps a month count as a zero-year period; for example, 18 becomes "P0Y18M0DT0H0M".
            // The value is inserted as given, so zero or negative counts are not rejected.
            return new SpecificationType[]
            {
                new SpecificationType(){
                        Property=new PropertyType[]{
                            new PropertyType()
                            {
                                EffectiveTimePeriod=new TimePeriodType()
                                {
                                   Item=string.Format( "P0Y{0}M0DT0H0M",duration)
                                }
                            }
                        }
                }
            };

        }


        /// <summary>
        /// An explicit ServiceLevelCode wins and is then the only description sent. Otherwise, when
        /// SpecialFlags exist, the list gets "Default=true" if the item is defaulted, then a
        /// redundancy entry, then the two flex-duration flags for VALIDATE and FIND_SERVICE_SKU.
        /// With no code and no flags the result is null; flags that add nothing give an empty
        /// array.
        /// </summary>
        private static DescriptionType[] GenerateDescriptionType(ConfigSetRequestParam param, ConfigItem item, RequestType requestType, UpdateServiceInfo updateServiceInfo)
        {
            if (!string.IsNullOrEmpty(item.ServiceLevelCode))
            {
                return new DescriptionType[]
                {
                    new DescriptionType()
                    {
                        type="ServiceLevelName",
                        Value=item.ServiceLevelCode
                    }
                };
            }
            else
            {
                if (item.SpecialFlags != null)
                {
                    List<DescriptionType> ret = new List<DescriptionType>();
                    if (item.SpecialFlags.Defaulted)
                    {
                        //if defaulted, then the service can be affected by the config rule to adjust the service period
                        ret.Add(new DescriptionType() { type = "Default", Value = "true" });
                    }
                    string redundancyCodeValue = string.Empty;
                    if (item.SpecialFlags.HasRedundancy)
                    {
                        redundancyCodeValue = "SELECTED";
                    }
                    // Checked after HasRedundancy, so an item flagged both ways is sent as
                    // REDUNDANT.
                    if (item.SpecialFlags.Redundant)
                    {
                        redundancyCodeValue = "REDUNDANT";
                    }
                    if (!string.IsNullOrEmpty(redundancyCodeValue))
                    {
                        // Ensures a redundancy value always comes with an explicit Default entry
                        // ahead of it. For example, HasRedundancy alone yields Default=false, then
                        // Redundancy=SELECTED.
                        if (ret.Count == 0)
                        {
                            ret.Add(new DescriptionType() { type = "Default", Value = "false" });
                        }

                        ret.Add(new DescriptionType() { type = "Redundancy", Value = redundancyCodeValue });
                    }
                    // With a null param the flex flags are skipped, but the default and redundancy
                    // entries are still returned.
                    if (param != null)
                    {
                        if (requestType == RequestType.VALIDATE || requestType == RequestType.FIND_SERVICE_SKU)
                        {
                            // Service-duration flexibility follows the request parameter ("Y" or
                            // "N"), while subscription-duration flexibility is always sent as "Y".
                            ret.Add(new DescriptionType() { type = "FlexServiceDurationFlag", Value = param.IsServiceDurationFlexable ? "Y" : "N" });
                            ret.Add(new DescriptionType() { type = "FlexSubscriptionDurationFlag", Value = "Y" });
                        }
                    }
                    return ret.ToArray();
                }
            }
            return null;

        }
        /// <summary>
        /// create efectivity for FindService SKUs
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private static EffectivityType[] CreateEfectivityForFindServiceSKUs(ConfigSetRequestParam param, ServicePreferences preference, UpdateServiceInfo updateServiceInfo)
        {
            // Without update info, sends one inclusive period: the preferred month count when it
            // is positive, otherwise whole years from the parameter. For example, DurationInMonth
            // 36 gives "P0Y36M0DT0H0M", and 3 years with no preference gives "P3Y0M0DT0H0M". This
            // period applies at request level, so every line in the lookup gets the same one.
            if (updateServiceInfo == null)
            {
                return new EffectivityType[]
                {
                    new EffectivityType()
                    {
                        Items=new object[] {
                            new TimePeriodType()
                            {
                                Item=preference!=null && preference.DurationInMonth>0? string.Format("P0Y{0}M0DT0H0M", preference.DurationInMonth):string.Format("P{0}Y0M0DT0H0M",param.ServiceDurationYears),
                                InclusiveIndicator = true,
                                InclusiveIndicatorSpecified = true
                            }
                        }
                    }
                };
            }
            else
            {

                // With update info, the same length is expressed in months (3 years becomes 36).
                // It is passed with the update's date range to CreateEffectivityArray, with the
                // inclusive flag on.
                return CreateEffectivityArray(updateServiceInfo.DateRange, 0, preference != null && preference.DurationInMonth > 0 ? preference.DurationInMonth : param.ServiceDurationYears * 12, true);

            }
        }
        /// <summary>
        /// create start date, end date , duration for service or subscription
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private static EffectivityType[] CreateEfectivity(ConfigItem item)
        {
            // Only services and subscriptions carry a period. Other product types, and items whose
            // years and months are both zero, get null. Otherwise the item's own date range and
            // duration go to CreateEffectivityArray with the inclusive flag off.
            if (item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION)
            {
                return null;
            }
            if (item.SericeDurationYears == 0 && item.ServiceDurationMonth == 0)
            {
                return null;
            }

            var dateRange = item.DateRange;
            int userYear = item.SericeDurationYears;
            int userMonth = item.ServiceDurationMonth;
            return CreateEffectivityArray(dateRange, userYear, userMonth, false);

        }

        private static EffectivityType[] CreateEffectivityArray(DateRangeInfo dateRange, int year, int month, bool incluive)
        {
            // Without a range, or with a range whose end date is not supported, builds a single
            // period: the duration text, plus the start date when a range exists. That branch sets
            // no element name and no inclusive flag. With a supported end date, two entries are
            // built: the duration with the start date, then the end date. Each is tagged with its
            // element name so ParseDateRangeInfo can tell them apart.
            if (dateRange == null || dateRange.EndDateSupported == false)
            {
                return new EffectivityType[]
                {
                    new EffectivityType()
                    {
                        Items=new object[] {
                            new TimePeriodType()
                            {
                                // Year and month are written as given, so 0 and 0 would produce
                                // "P0Y0M0DT0H0M" here. CreateEfectivity filters that case out
                                // before calling.
                                Item= string.Format("P{0}Y{1}M0DT0H0M", year, month),
                                StartDateTime =dateRange != null? dateRange.StartDate.ToString("yyyy-MM-dd"):null
                            }
                        }
                    }
                };
            }
            else
            {
                EffectivityType[] ret = new EffectivityType[]
                {
                    new EffectivityType()
                    {
                        Items=new object[] {
                            new TimePeriodType()
                            {
                                // A zero duration is replaced by one year, "P1Y0M0DT0H0M". Nonzero
                                // values pass through; for example, year 2 and month 6 give
                                // "P2Y6M0DT0H0M".
                                Item=(year>0 || month>0)? string.Format("P{0}Y{1}M0DT0H0M", year, month):string.Format("P{0}Y{1}M0DT0H0M", 1, 0),
                                StartDateTime = dateRange.StartDate.ToString("yyyy-MM-dd"),
                                ItemElementName=ItemChoiceType.Duration,
                                InclusiveIndicator = incluive,
                                InclusiveIndicatorSpecified = incluive
                            }
                        }
                    },
                    new EffectivityType()
                    {
                        Items=new object[]{
                            new TimePeriodType()
                            {
                                // The end date is written as year-month-day text, which
                                // ParseDateTime reads back through its two-dash branch.
                                Item=dateRange.EndDate.ToString("yyyy-MM-dd"),
                                ItemElementName=ItemChoiceType.EndDateTime,
                                InclusiveIndicator = incluive,
                                InclusiveIndicatorSpecified = incluive
                            }
                        }
                    }
                };
                return ret;
            }

        }

        /// <summary>
        /// Picks a format from the text's shape. A trailing Z selects the timestamp format used by
        /// CreateMessaging. A colon anywhere after the first character selects
        /// year-month-day-hour:minute. Exactly two dashes selects a bare date. Anything else is
        /// retried as year-month-day-hour:minute. Parsing is exact, so a mismatch throws
        /// FormatException; null input reaches the last branch and throws ArgumentNullException,
        /// and empty input throws FormatException.
        /// </summary>
        public static DateTime ParseDateTime(string startDate)
        {
            if (!String.IsNullOrEmpty(startDate) && startDate[startDate.Length - 1] == 'Z')
            {
                return DateTime.ParseExact(startDate, "yyyy-MM-ddTHH:mm:ssZ", new CultureInfo("en-US"));
            }
            else if (!String.IsNullOrEmpty(startDate) && startDate.IndexOf(':') > 0)
            {
                return DateTime.ParseExact(startDate, "yyyy-MM-dd-HH:mm", new CultureInfo("en-US"));
            }
            else if (!String.IsNullOrEmpty(startDate) && startDate.Count(cur => cur == '-') == 2)
            {
                return DateTime.ParseExact(startDate, "yyyy-MM-dd", new CultureInfo("en-US"));
            }
            else
            {
                return DateTime.ParseExact(startDate, "yyyy-MM-dd-HH:mm", new CultureInfo("en-US"));
            }
        }


        /// <summary>
        /// parse the date range of the configuration line
        /// </summary>
        /// <param name="cf"></param>
        /// <returns></returns>
        public static DateRangeInfo ParseDateRangeInfo(ConfigurationLineType cf)
        {
            // Follows the first configured item, its first specification and that specification's
            // first property. Returns null as soon as any step is missing, then hands the property
            // to the overload below. Any exception also becomes null.
            try
            {
                if (cf.ConfiguredItem == null)
                {
                    return null;
                }
                // FirstOrDefault guards against an empty configured-item array, which index access
                // would not.
                var configuredItem = cf.ConfiguredItem.FirstOrDefault();
                if(configuredItem==null)
                {
                    return null;
                }
                if (configuredItem.Item == null || configuredItem.Item.Specification == null)
                {
                    return null;
                }
                var spec = configuredItem.Item.Specification.FirstOrDefault();
                if(spec==null)
                {
                    return null;
                }
                PropertyType pt = spec.Property != null? spec.Property.FirstOrDefault():null;
                if (pt == null)
                {
                    return null;
                }
                return ParseDateRangeInfo(pt);
            }
            catch
            {
                return null;
            }

        }
        /// <summary>
        /// Reads back what CreateEffectivityArray writes: the start date comes from a period tagged
        /// Duration, and the end date from one tagged EndDateTime. A missing start, or any failure
        /// while finding or parsing it, returns null. The end date is optional: if it is absent or
        /// fails to parse, EndDate keeps its default and EndDateSupported is not set to true here.
        /// </summary>
        public static DateRangeInfo ParseDateRangeInfo(PropertyType pt)
        {
            try
            {

                // Only the first item of each effectivity is examined. If that item is not a
                // period, "as" yields null and reading its element name throws, so the outer catch
                // makes the whole result null.
                string startDate = pt.Effectivity.Where(cur => cur.Items != null && cur.Items.Count() > 0)
                    .Select(cur => cur.Items.FirstOrDefault() as TimePeriodType).Where(cur => cur.ItemElementName == ItemChoiceType.Duration)
                    .Select(cur => cur.StartDateTime).FirstOrDefault();
                string endDate = null;
                // The end-date lookup has its own catch, so a failure there leaves only the end
                // date empty while the start date is still returned.
                try
                {
                    endDate = pt.Effectivity.Where(cur => cur.Items != null && cur.Items.Count() > 0)
                        .Select(cur => cur.Items.FirstOrDefault() as TimePeriodType).Where(cur => cur.ItemElementName == ItemChoiceType.EndDateTime)
                        .Select(cur => cur.Item).FirstOrDefault();
                }
                catch
                {

                }
                if (string.IsNullOrEmpty(startDate))
                {
                    return null;
                }
                DateRangeInfo ret = new DateRangeInfo()
                {
                    StartDate = ParseDateTime(startDate)

                };
                if (!string.IsNullOrEmpty(endDate))
                {
                    try
                    {
                        // EndDateSupported is set only after the end date parses, so the flag is
                        // never set alongside an unparsed date.
                        ret.EndDate = ParseDateTime(endDate);
                        ret.EndDateSupported = true;
                    }
                    catch
                    {

                    }
                }
                return ret;
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// create Specifcation type for creating CCW Config Set
        /// </summary>
        /// <param name="item"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        private static SpecificationType CreateSpecificationType(ConfigItem item, ConfigSetRequestParam param, RequestType requestType, ServicePreferences preference, UpdateServiceInfo updateServiceInfo)
        {
            // One property carries the parent id as text (0 for top-level items) and the period.
            // Every request type except FIND_SERVICE_SKU uses the per-item CreateEfectivity;
            // FIND_SERVICE_SKU uses the request-level period instead. In the extension line,
            // Included items are marked SYSTEM and all others USER, the configuration path is
            // always sent, and RefCode is omitted when empty.
            return new SpecificationType()
            {
                Property = new PropertyType[]
                {
                    new PropertyType()
                    {
                        ParentID=new IdentifierType1()  //to descide which parent does this child belongs
                        {
                            Value=item.ParentID.ToString()
                        },
                        Effectivity=requestType!=RequestType.FIND_SERVICE_SKU? CreateEfectivity(item):CreateEfectivityForFindServiceSKUs(param, preference, updateServiceInfo)
                    }
                },
                UserArea = new UserAreaType()
                {
                    CiscoExtensions = new CiscoExtensionsType()
                    {
                        CiscoLine = new CiscoLineType()
                        {
                            ConfiguratorInformation = new ConfiguratorInformationType()
                            {
                                //the Configpath value is the self Item's configPath , which is the value from oversubscription xml
                                ConfigurationPath = new TextType1() { Value = item.ConfigPath },
                                ProductConfigurationReference = string.IsNullOrEmpty(item.RefCode) ? null :
                                new TextType1()
                                {
                                    Value = item.RefCode
                                },
                                ConfigurationSelectCode = item.ProductType != ProductType.Included ? new CodeType1()
                                {
                                    Value = "USER"
                                } : new CodeType1()
                                {
                                    Value = "SYSTEM"
                                },
                            },
                            ConfigurationReference = (item.IsValid && requestType == default(RequestType)) ? new ConfigurationReferenceType[]{
                                    new ConfigurationReferenceType()
                                    {
                                        // The VALID marker is sent only when the item is already
                                        // marked valid and the request type is the enum's default
                                        // value; every other case omits the reference list.
                                        VerifiedConfigurationIndicator = new TextType1(){ Value="VALID"}
                                    }
                                } : null
                        }
                    }
                }
            };
        }
        /// <summary>
        /// Header descriptions for service lookups. The alternate-level indicator ("Yes") and the
        /// secondary-attach flag ("Y") are always present. The usage country is inserted between
        /// them only when the parameter has a country code.
        /// </summary>
        private static DescriptionType[] DescriptionTypeFoFindService(ConfigSetRequestParam param)
        {
            List<DescriptionType> ret = new List<DescriptionType>();

            ret.Add(new DescriptionType()
            {
                type = "AlternateServiceLevelIndicator",
                Value = "Yes"
            });

            if (!string.IsNullOrEmpty(param.CountryCode))
            {
                ret.Add(new DescriptionType()
                {
                    type = "CountrySpecificUsageCountry",
                    Value = param.CountryCode
                });
            }
            ret.Add(new DescriptionType()
            {
                type = "AttachSecondary",
                Value = "Y"//configset has no preference to the secondary service level
            });
            return ret.ToArray();
        }
        /// <summary>
        /// create the ConfigurationHeaderType for new config set
        /// </summary>
        /// <param name="param"></param>
        /// <param name="reqParam"></param>
        /// <param name="preference"></param>
        /// <param name="updateServiceInfo"></param>
        /// <returns></returns>
        private static ConfigurationHeaderType CreateConfigurationHeader(ConfigSetRequestParam param, RequestType reqParam, ServicePreferences preference, UpdateServiceInfo updateServiceInfo)
        {
            // The configuration set block (name, plus id when one is set) is sent only for the
            // default request type; other types leave it null. Header descriptions and the
            // selection mode are added only for FIND_SERVICE_SKU. The end-user country and the
            // price list id are sent for every type, the latter with a null value when no price
            // list is set.
            return new ConfigurationHeaderType()
            {
                UserArea = new UserAreaType()
                {
                    CiscoExtensions = new CiscoExtensionsType()
                    {
                        CiscoHeader = new CiscoHeaderType()
                        {
                            ConfigurationSet = reqParam != default(RequestType) ? null : new ConfigurationSetType()
                            {
                                ConfigurationSetName = new NameType1()//accessable from CCW UI
                                {
                                    Value = param.ConnfigSetName
                                },
                                ID = string.IsNullOrEmpty(param.ConfigSetID) ? null : new IdentifierType1()
                                {
                                    Value = param.ConfigSetID
                                }
                            },
                            IntendedUseCode = string.IsNullOrEmpty(param.PurchaseOrderType) ? null
                            : new CodeType1()
                            {
                                Value = param.PurchaseOrderType
                            }
                        }
                    }
                },
                Description = reqParam == RequestType.FIND_SERVICE_SKU ? DescriptionTypeFoFindService(param) : null,
                AttachedServices = reqParam == RequestType.FIND_SERVICE_SKU ? new AttachedServicesType[] {
                    new AttachedServicesType()
                    {
                        // Selection-mode precedence: update info gives UPDATE; otherwise no
                        // preference gives SELECT and a preference gives ATTACH.
                        // GenerateAttachServicesType adds the matching per-line entries.
                        SelectionMode = new NamedIDType()
                        {
                            Value = updateServiceInfo!=null?"UPDATE": (preference == null ? "SELECT" : "ATTACH")
                        }
                    }
                } : null,
                EndUserParty = new PayerPartyBaseType()
                {
                    Location = new LocationType[]
                    {
                        new LocationType()
                        {
                            // The end user's address carries only the country code from the
                            // parameter, with no street or city.
                            Address = new AddressType[]
                            {
                                new AddressType()
                                {
                                    type="normalizedString",
                                    CountryCode = new CountryCodeType()
                                    {
                                        Value = param.CountryCode
                                    }
                                },
                            }
                        }

                    },

                },
                PricingInformation = new PricingInformation[]
                {
                    new PricingInformation()
                    {
                        PriceList = new PriceListType()
                        {
                            type = "text",
                            ID = new IdentifierType1[]
                            {
                               new IdentifierType1()
                               {
                                   Value = param.PriceListInfo!=null? param.PriceListInfo.PLID.ToString():null
                               }
                            }
                        }
                    }
                }


            };

        }

        /// <summary>
        /// CreateApplicationArea
        /// </summary>
        /// <returns></returns>
        public static ApplicationAreaType CreateApplicationArea()
        {
            // Common application area for every OAGIS request built here. Sender, receiver and BOD
            // ids are constant text. The creation date is the local date without a time part, so
            // calls on the same day produce identical content.
            return new ApplicationAreaType()
            {
                Sender = new SenderType()
                {
                    LogicalID = new IdentifierType1()
                    {
                        Value = "12"  //fixed id, it's from account engine
                    },
                    ComponentID = new IdentifierType1()
                    {
                        Value = "B2B-2.0"
                    },
                    ReferenceID = new IdentifierType1()
                    {
                        Value = "Cisco Systems"
                    }
                },
                Receiver = new ReceiverType[]
                {
                    new ReceiverType()
                    {
                        ID = new IdentifierType1[]
                        {
                            new IdentifierType1()
                            {
                                Value = "normalizedString"
                            }
                        },
                        LogicalID = new IdentifierType1()
                        {
                            Value = "normalizedString"
                        }
                    }
                },
                CreationDateTime = DateTime.Now.ToString("yyyy-MM-dd"),
                BODID = new IdentifierType1()
                {
                    schemeVersionID = "1.0",
                    schemeAgencyName = "Cisco",
                    Value = "normalizedString"
                }
            };
        }
        /// <summary>
        /// prepare search item request
        /// </summary>
        /// <param name="configSetRequestParam"></param>
        /// <param name="partNumbers"></param>
        /// <returns></returns>
        public static GetConfigurationType PrepareSearchItemRequest(ConfigSetRequestParam configSetRequestParam, IEnumerable<string> partNumbers)
        {
            // Search request: the Get expression is the literal "Pattern". The header asks for any
            // product type, with lead time, under the caller's price list, and each distinct part
            // number becomes one line. partNumbers must not be null.
            return new GetConfigurationType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = new DataAreaType()
                {
                    Get = new GetType()
                    {
                        Expression = new ExpressionType[]
                        {
                           new ExpressionType()
                           {
                               Value ="Pattern"
                           }
                        }
                    },
                    Configuration = new ConfigurationType[]
                    {
                        new ConfigurationType()
                        {
                            ConfigurationHeader = GetConfigurationHeaderType(configSetRequestParam),
                            ConfigurationLine= GetConfigurationLineTypes(partNumbers)
                        }
                    }
                }
            };
        }
        /// <summary>
        /// parse for search item
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static LinkedList<SearchItem> ParseForSearchItem(ShowConfigurationType type)
        {
            // Reads only the first configuration's first line, turning each of its configured
            // items into a search item and skipping items without a part number or price. A
            // response with no data area returns an empty list. Any exception while walking, such
            // as an empty configuration array, returns null instead of a partial list. type itself
            // must not be null.
            LinkedList<SearchItem> ret = new LinkedList<SearchItem>();
            if (type.DataArea != null)
            {
                try
                {
                    foreach (ConfiguredItemType ct in type.DataArea.Configuration[0].ConfigurationLine[0].ConfiguredItem)
                    {
                        var item = GetSearchItem(ct);
                        if (item != null)
                        {
                            ret.AddLast(item);
                        }
                    }
                }
                catch (Exception)
                {
                    ret = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// get search item
        /// </summary>
        /// <param name="configItemType"></param>
        /// <returns></returns>
        public static SearchItem GetSearchItem(ConfiguredItemType configItemType)
        {
            // Takes the first item id value as the part number and the first pricing amount as the
            // price. If either path is missing, the exception is swallowed and null is returned,
            // so a half-filled item is never handed back.
            SearchItem item = new SearchItem();
            try
            {
                item.PartNumber = configItemType.Item.ItemID[0].ID.Value;
                item.Price = configItemType.PricingInformation[0].Price.Amount.Value;
            }
            catch (Exception)
            {
                item = null;
            }
            return item;
        }
        /// <summary>
        /// Search header with one configured item whose product type is "ANY" and one lead-time
        /// entry named "Yes", plus the price list id (a null value when the parameter has no price
        /// list).
        /// </summary>
        public static ConfigurationHeaderType GetConfigurationHeaderType(ConfigSetRequestParam configSetRequestParam)
        {
            return new ConfigurationHeaderType()
            {
                ConfiguredItem = new ConfiguredItemType[]{
                    new ConfiguredItemType()
                    {
                        Item = new ItemType()
                        {
                            Classification = new ClassificationType[]
                            {
                                new ClassificationType()
                                {
                                    CiscoType4OAGI = new CodeType1()
                                    {
                                        Value = "ANY",
                                        listName = "ProductType",
                                        listAgencyName = "Cisco"
                                    }
                                }
                            },
                        },
                        ProductLeadTime=new EffectivityType[]
                        {
                            new EffectivityType()
                            {
                                Name=new NameType1[]{
                                    new NameType1()
                                    {
                                        Value="Yes"
                                    }
                                }
                            }
                        }
                    }
                },
                PricingInformation = new PricingInformation[]
                {
                    new PricingInformation()
                    {
                        PriceList = new PriceListType()
                        {
                            type = "text",
                            ID = new IdentifierType1[]
                            {
                               new IdentifierType1()
                               {
                                   Value = configSetRequestParam.PriceListInfo!=null? configSetRequestParam.PriceListInfo.PLID.ToString():null
                               }
                            }
                        }
                    }
                }
            };
        }
        /// <summary>
        /// get item lines
        /// </summary>
        /// <param name="partNumbers"></param>
        /// <returns></returns>
        public static ConfigurationLineType[] GetConfigurationLineTypes(IEnumerable<string> partNumbers)
        {
            // Builds one line per part number, identified under the ProductIdentifier scheme; a
            // repeated part number keeps only its first line. A null part number throws
            // ArgumentNullException at the dictionary lookup.
            Dictionary<string, ConfigurationLineType> retDic = new Dictionary<string, ConfigurationLineType>();
            foreach (string partNumber in partNumbers)
            {
                ConfigurationLineType configurationLine = new ConfigurationLineType()
                {
                    ConfiguredItem = new ConfiguredItemType[]{
                        new ConfiguredItemType()
                        {
                            Item = new ItemType()
                            {
                                ItemID = new ItemIDType[]{
                                    new ItemIDType()
                                    {
                                        ID = new IdentifierType1()
                                        {
                                            schemeName = "ProductIdentifier",
                                            Value = partNumber
                                        }
                                    }
                                }
                            }
                        }
                    }
                };
                if (!retDic.ContainsKey(partNumber))
                {
                    retDic.Add(partNumber, configurationLine);
                }
            }
            return retDic.Values.ToArray();
        }


        /// <summary>
        /// Reads the unit amount from the first pricing entry, reporting false with price 0 when
        /// any link is missing. FillInfo uses the boolean to decide whether to overwrite the item's
        /// price.
        /// </summary>
        private static bool GetPriceFromConfiguredItemType(ConfiguredItemType cItem, out decimal price)
        {
            price = 0;
            PricingInformation pi = cItem.PricingInformation?.FirstOrDefault();
            if (pi == null)
                return false;
            PricingInformationTypePrice pitp = pi.Price;
            if (pitp == null)
                return false;
            AmountType1 a = pitp.Amount;
            if (a == null)
                return false;
            price = a.Value;
            return true;
        }

        /// <summary>
        /// Same walk as the unit price, but reads ExtendedAmount directly from the first pricing
        /// entry.
        /// </summary>
        private static bool GetExtendedPriceFromConfiguredItemType(ConfiguredItemType cItem, out decimal price)
        {
            price = 0;
            PricingInformation pi = cItem.PricingInformation?.FirstOrDefault();
            if (pi == null)
                return false;
            AmountType1 a = pi.ExtendedAmount;
            if (a == null)
                return false;
            price = a.Value;
            return true;
        }


        /// <summary>
        /// Returns the configurator reference code from the configured item's UserArea extension
        /// line. The item and its ItemID must also be present even though neither is read, so a
        /// response without an item id reports false. On false, refCode is an empty string rather
        /// than null.
        /// </summary>
        internal static bool GetRefCodeFromConfiguredItemType(ConfiguredItemType cItem, out string refCode)
        {
            refCode = "";
            ItemType i = cItem.Item;
            if (i == null)
                return false;
            if (i.ItemID == null)
                return false;
            UserAreaType uar = cItem.UserArea;
            if (uar == null)
                return false;
            CiscoExtensionsType cior = uar.CiscoExtensions;
            if (cior == null)
                return false;
            CiscoLineType clr = cior.CiscoLine;
            if (clr == null)
                return false;
            ConfiguratorInformationType ci = clr.ConfiguratorInformation;
            if (ci == null)
                return false;
            if (ci.ProductConfigurationReference == null)
                return false;
            refCode = ci.ProductConfigurationReference.Value;
            return true;
        }

        /// <summary>
        /// Follows the first configured item, first specification and first property, returning
        /// null at any missing link. The source id is returned only when the property has a
        /// ParentID and its name-value pair is named SourceLineID with a non-empty value.
        /// MergeVCSResponse uses it to find the request item.
        /// </summary>
        public static string GetSourceID(ConfigurationLineType configurationLineType)
        {
            if (configurationLineType == null || configurationLineType.ConfiguredItem == null || !configurationLineType.ConfiguredItem.Any())
            {
                return null;
            }
            ConfiguredItemType configuredItem = configurationLineType.ConfiguredItem[0];
            if (configuredItem == null)
            {
                return null;
            }
            if (configuredItem.Item == null || configuredItem.Item.Specification == null || !configuredItem.Item.Specification.Any())
            {
                return null;
            }
            SpecificationType s = configuredItem.Item.Specification[0];
            if (s == null || s.Property == null || !s.Property.Any())
            {
                return null;
            }
            PropertyType p = s.Property[0];
            if (p == null)
            {
                return null;
            }

            if (p.ParentID == null)
            {
                return null;
            }
            else if (p.NameValue != null && p.NameValue.name == "SourceLineID" && !string.IsNullOrEmpty(p.NameValue.Value))
            {
                return p.NameValue.Value;
            }
            return null;
        }

        /// <summary>
        /// Collects every configuration message description from the line's extension block, in
        /// order. Like the reference-code reader, it requires the item and its ItemID to be
        /// present. An empty message list yields true with an empty array.
        /// </summary>
        private static bool GetMessagesFromConfiguredItemType(ConfiguredItemType cItem, out string[] ConfigurationMessages)
        {
            ConfigurationMessages = null;
            ItemType i = cItem.Item;
            if (i == null)
                return false;
            if (i.ItemID == null)
                return false;
            UserAreaType uar = cItem.UserArea;
            if (uar == null)
                return false;
            CiscoExtensionsType cior = uar.CiscoExtensions;
            if (cior == null)
                return false;
            CiscoLineType clr = cior.CiscoLine;
            if (clr == null)
                return false;
            if (clr.ConfigurationMessages == null)
                return false;
            List<string> cml = new List<string>();
            foreach (ConfigurationMessagesType configM in clr.ConfigurationMessages)
            {
                cml.Add(configM.Description.Value);
            }
            ConfigurationMessages = cml.ToArray();
            return true;
        }

        /// <summary>
        /// merge the response for vcs into items
        /// </summary>
        /// <param name="response"></param>
        /// <param name="payLoad"></param>
        /// <returns></returns>
        public static bool MergeVCSResponse(AcknowledgeConfigurationType response, ConfigItem[] payLoad)
        {

            // Copies prices, reference codes, messages and descriptions from an acknowledge
            // response back into the request items, matching each response line's SourceLineID to
            // an item's curID text. Returns true only when at least one field was filled. payLoad
            // must not be null, and the data area must hold at least one configuration, since only
            // the first is read.
            if (response == null)
            {
                return false;
            }
            // Items are cached by curID text. When ids repeat, the first item wins and later
            // duplicates are not updated by this method.
            Dictionary<string, ConfigItem> itemCache = new Dictionary<string, ConfigItem>();
            foreach (var item in payLoad)
            {
                if (!itemCache.ContainsKey(item.curID.ToString()))
                {
                    itemCache.Add(item.curID.ToString(), item);
                }
            }

            DataAreaType daType = response.DataArea;
            if (daType == null)
            {
                return false;
            }
            ConfigurationType configurationType = daType.Configuration[0];
            if (configurationType == null)
            {
                return false;
            }
            if (configurationType.ConfigurationLine == null)
            {
                return false;
            }
            bool bRetVal = false;
            // Lines without a resolvable source id, or whose id matches no item, are skipped
            // silently. Only the first configured item of a matching line is read.
            foreach (ConfigurationLineType ct in configurationType.ConfigurationLine)
            {
                if (ct != null)
                {
                    ConfigItem ci = null;
                    string sourceLineId = GetSourceID(ct);
                    if (!string.IsNullOrEmpty(sourceLineId) && itemCache.ContainsKey(sourceLineId))
                    {
                        ci = itemCache[sourceLineId];
                        ConfiguredItemType cItem = ct.ConfiguredItem[0];
                        if (cItem != null)
                        {
                            FillInfo(ref bRetVal, ci, cItem);
                        }
                    }
                }
            }
            // Overall validity is stored on the first item only, taken from the configuration
            // header status. It is set even when no line matched.
            if (payLoad.Length > 0)
            {
                payLoad[0].IsValid = GetValidStatus(configurationType);
            }
            return bRetVal;
        }

        /// <summary>
        /// fill info into config itme
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cItem"></param>
        /// <returns></returns>
        public static bool FillInfo(ref bool bRetVal, ConfigItem item, ConfiguredItemType cItem)
        {
            // Each piece found in the response overwrites the matching item field and sets
            // bRetVal; pieces not found leave the field as it was. The exception is Description,
            // which is always replaced, with null when the response has no untyped description.
            decimal price = 0;
            if (GetPriceFromConfiguredItemType(cItem, out price))
            {
                item.Price = price;
                bRetVal = true;
            }

            string refCode = string.Empty;
            if (GetRefCodeFromConfiguredItemType(cItem, out refCode))
            {
                item.RefCode = refCode;
                bRetVal = true;
            }
            string[] ConfigurationMessages = null;
            if (GetMessagesFromConfiguredItemType(cItem, out ConfigurationMessages))
            {
                item.ConfigErrorMessages = ConfigurationMessages;
                bRetVal = true;
            }

            // For services and subscriptions, the extended amount is also divided by the quantity;
            // for example, an extended price of 1200 for quantity 4 gives a DurationPrice of 300.
            // A quantity of zero or less skips the division and keeps the old DurationPrice.
            if (GetExtendedPriceFromConfiguredItemType(cItem, out price))
            {
                item.ExtendedPrice = price;

                bRetVal = true;
                if (item.ProductType == ProductType.SERVICE || item.ProductType == ProductType.SUBSCRIPTION)
                {
                    if (item.Qty > 0)
                    {
                        item.DurationPrice = price / item.Qty;
                    }
                }
            }
            // Passing null as the key selects the first description that has no type attribute.
            item.Description = GetDescriptionValueByKeyFromConfigItem(cItem, null);
            return bRetVal;
        }

        /// <summary>
        /// True only when the header's first status code equals "Valid", ignoring case. A missing
        /// header or an empty status list gives false; a null code also gives false, through the
        /// catch.
        /// </summary>
        public static bool GetValidStatus(ConfigurationType configuration)
        {
            try
            {
                if (configuration == null)
                {
                    return false;
                }
                if (configuration.ConfigurationHeader == null)
                {
                    return false;
                }
                if (configuration.ConfigurationHeader.Status == null || configuration.ConfigurationHeader.Status.Length == 0)
                {
                    return false;
                }
                return configuration.ConfigurationHeader.Status[0].Code.Value.ToUpper() == "Valid".ToUpper();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Service-details query: one header-level attached service under the fixed preference tag,
        /// with selection mode "ALL". Its four preference descriptions are built from a null
        /// preference, so each is the literal "...". The acknowledge block is built inline with the
        /// same shape as CreateAcknowledgeType.
        /// </summary>
        public static GetConfigurationType ForServiceDetails(ConfigSetRequestParam configSetRequestParam)
        {
            return new GetConfigurationType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = new DataAreaType()
                {
                    Process = new ProcessType() { acknowledgeCode = "Never" },
                    Acknowledge = new AcknowledgeType()
                    {
                        ResponseCriteria = new ResponseActionCriteriaType[]{
                            new ResponseActionCriteriaType()
                            {
                                ChangeStatus= new ChangeStatusType()
                                {
                                     Reason= new SequencedTextType[]
                                     {
                                        new SequencedTextType(){Value="String"}
                                     }
                                }
                            }
                        }
                    },
                    Configuration = new ConfigurationType[]
                    {
                        new ConfigurationType()
                        {
                            ConfigurationHeader=new ConfigurationHeaderType()
                            {
                                AttachedServices = new AttachedServicesType[]{
                                    new AttachedServicesType()
                                    {
                                        AttachedService=new AttachedServicesTypeAttachedService()
                                        {
                                            preference ="NGC",
                                            Description=GetServiceLevelDescriptions(null)
                                        },
                                        SelectionMode = new NamedIDType()
                                        {
                                            Value = "ALL"
                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            };
        }
        /// <summary>
        /// Returns the ServiceLevelName description of the line's first configured item. When the
        /// item, its descriptions or that entry is missing, the resulting exception gives an empty
        /// string.
        /// </summary>
        private static string GetServiceLevel(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "ServiceLevelName").FirstOrDefault().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads the UserSpecifiedStartDate flag text. Callers treat only "Y" as true, and a
        /// missing entry returns an empty string.
        /// </summary>
        private static string GetUserSpecifiedStartDate(ConfigurationLineType cf)
        {
            try
            {
                var ret = cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "UserSpecifiedStartDate").FirstOrDefault();
                if (ret != null)
                {
                    return ret.Value;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup for ServiceLevelDescription; empty when absent.
        /// </summary>
        private static string GetServiceLevelDescription(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "ServiceLevelDescription").FirstOrDefault().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads FlexMinDuration as an integer; a missing or non-numeric value gives 0.
        /// </summary>
        private static int GetFlexMinDuration(ConfigurationLineType cf)
        {
            try
            {
                return Convert.ToInt32(cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "FlexMinDuration").FirstOrDefault().Value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same conversion for FlexMaxDuration; 0 when missing or non-numeric.
        /// </summary>
        private static int GetFlexMaxDuration(ConfigurationLineType cf)
        {
            try
            {
                return Convert.ToInt32(cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "FlexMaxDuration").FirstOrDefault().Value);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the ServiceProductFamily text, which ParseServiceLevelDetails stores as the
        /// program description.
        /// </summary>
        private static string GetServiceProductFamily(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "ServiceProductFamily").FirstOrDefault().Value;
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Looks up a description by type on the first attached service of the first configured
        /// item, for example the type "SoftwareUpdate". Absence at any level gives an empty string.
        /// </summary>
        private static string GetServiceDetailPreference(ConfigurationLineType cf, string param)
        {
            try
            {
                var ret = cf.ConfiguredItem[0].AttachedServices[0].AttachedService.Description.Where(cur => cur.type == param).FirstOrDefault();
                if (ret != null)
                {
                    return ret.Value;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Always returns the four preference descriptions in fixed order. Each takes the
        /// preference's value when set and the literal "..." otherwise, so a null preference yields
        /// four "..." entries.
        /// </summary>
        private static DescriptionType[] GetServiceLevelDescriptions(ServicePreferences preference)
        {
            return new DescriptionType[]{
                new DescriptionType()
                {
                    type="ServiceProgramName",
                    Value= (preference!=null && !string.IsNullOrEmpty(preference.ServiceProgramName))?preference.ServiceProgramName:"..."
                },
                new DescriptionType()
                {
                    type="AdvHardwareReplacement",
                    Value=(preference!=null && !string.IsNullOrEmpty(preference.AdvHardwareReplacement))?preference.AdvHardwareReplacement:"..."
                },
                new DescriptionType()
                {
                    type="OnsiteFieldEngineer",
                    Value=(preference!=null && !string.IsNullOrEmpty(preference.OnsiteFieldEngineer))?preference.OnsiteFieldEngineer:"..."
                },
                new DescriptionType()
                {
                    type="SoftwareUpdate",
                    Value= (preference!=null && !string.IsNullOrEmpty(preference.SoftwareUpdate))?preference.SoftwareUpdate:"..."
                }
            };
        }
        /// <summary>
        /// Returns the first service item of the first service-element group, or null at any
        /// missing level.
        /// </summary>
        private static ItemType GetServiceItem(AttachedServicesType ast)
        {
            if (ast == null || ast.ServiceElements == null)
            {
                return null;
            }
            var serviceElements = ast.ServiceElements.FirstOrDefault();
            if (serviceElements == null)
            {
                return null;
            }
            if (serviceElements.ServiceItem == null)
            {
                return null;
            }
            return serviceElements.ServiceItem.FirstOrDefault();
        }
        /// <summary>
        /// Scans the first configured item's attached services and returns, as an integer, the
        /// first ProductOffset description found on their first service items. Any missing level
        /// gives 0. A non-numeric value also gives 0, through the catch, without trying later
        /// services.
        /// </summary>
        private static int GetProductOffSet(ConfigurationLineType cl)
        {
            try
            {
                if (cl == null)
                {
                    return 0;
                }
                var ci = cl.ConfiguredItem == null ? null : cl.ConfiguredItem.FirstOrDefault();
                if (ci == null)
                {
                    return 0;
                }
                if (ci.AttachedServices == null)
                {
                    return 0;
                }
                foreach (var ast in ci.AttachedServices)
                {
                    var serviceItem = GetServiceItem(ast);
                    var description = serviceItem == null || serviceItem.Description == null ? null : serviceItem.Description.FirstOrDefault(cur => cur.type == "ProductOffset");
                    if (description != null)
                    {
                        return Convert.ToInt32(description.Value);
                    }
                }
            }
            catch
            {

            }
            return 0;
        }
        /// <summary>
        /// Builds one details item per line of the first configuration, combining the service
        /// level, flex bounds, the date-alignment flag ("Y" means true), the product offset and
        /// four preferences from the first attached service. Each getter absorbs its own missing
        /// data, so the catch here covers structural failures such as a null response or a missing
        /// data area. In that case the whole result is null and the error is logged through Trace.
        /// </summary>
        public static GetServiceDetailsItem[] ParseServiceLevelDetails(ShowConfigurationType resp)
        {
            //sample based on version 3.4 xml file: VCS_VS_2.49_Service____Serivces_query_response.xml
            try
            {
                List<GetServiceDetailsItem> retlist = new List<GetServiceDetailsItem>();
                foreach (ConfigurationLineType cl in resp.DataArea.Configuration[0].ConfigurationLine)
                {
                    GetServiceDetailsItem item = new GetServiceDetailsItem()
                    {
                        ServiceLevel = GetServiceLevel(cl),
                        FlexMaxDuration = GetFlexMaxDuration(cl),
                        FlexMinDuration = GetFlexMinDuration(cl),
                        IsDateAligment = GetUserSpecifiedStartDate(cl) == "Y",
                        DateRangeOffset = GetProductOffSet(cl),
                        BaseParams = new ServicePreferences()
                        {
                            OnsiteFieldEngineer = GetServiceDetailPreference(cl, "OnsiteFieldEngineer"),
                            AdvHardwareReplacement = GetServiceDetailPreference(cl, "AdvHardwareReplacement"),
                            ServiceProgramName = GetServiceDetailPreference(cl, "ServiceProgramName"),
                            SoftwareUpdate = GetServiceDetailPreference(cl, "SoftwareUpdate"),
                            ServiceProgramDescription = GetServiceProductFamily(cl)
                        }
                    };

                    retlist.Add(item);
                }
                return retlist.ToArray();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// Price-list request carrying only the application area; no data area is set.
        /// </summary>
        public static GetConfigurationType ForListPriceLists(ConfigSetRequestParam configSetRequestParam)
        {
            return new GetConfigurationType()
            {
                ApplicationArea = CreateApplicationArea()
            };
        }

        /// <summary>
        /// User-profile request carrying only the application area; no data area is set.
        /// </summary>
        public static GetCustomerPartyMasterType ForUserProfile(ConfigSetRequestParam configSetRequestParam)
        {
            return new GetCustomerPartyMasterType()
            {
                ApplicationArea = CreateApplicationArea()
            };
        }
        /// <summary>
        /// Maps a location to a node holding its first id value and its first address, parsed by
        /// ParseAddress. A null location gives null, and a missing id or address leaves that field
        /// null.
        /// </summary>
        public static CCWLocationNode ParseLocation(LocationType locType)
        {
            if (locType == null)
            {
                return null;
            }
            return new CCWLocationNode()
            {
                ID = locType.ID?.FirstOrDefault()?.Value,
                Location = ParseAddress(locType?.Address?.FirstOrDefault())
            };

        }
        /// <summary>
        /// Reverse of CreateAddressType. An address without a non-empty country code returns null.
        /// Otherwise country, first subdivision, city, first street item and postal code are
        /// copied, and the result is always tagged as an install location. Empty city text becomes
        /// null, while empty postal code or street text is kept as empty.
        /// </summary>
        public static CCWLocation ParseAddress(BeldeTia.OAGI1.AddressType address)
        {
            if (address == null || address.CountryCode == null || string.IsNullOrEmpty(address.CountryCode.Value))
            {
                return null;
            }
            return new CCWLocation()
            {
                LocationType = CCWLocationType.InstallType,
                CountryCode = address.CountryCode.Value,
                StateOrProvince = address.CountrySubDivisionCode?.FirstOrDefault()?.Value,
                City = address.CityName != null && !string.IsNullOrEmpty(address.CityName.Value) ? address.CityName.Value : null,/*city*/
                Street1 = address.Items != null && address.Items.FirstOrDefault() != null && address.Items.FirstOrDefault().Value != null ? address.Items.FirstOrDefault().Value : null,
                ZipCode = address.PostalCode != null && address.PostalCode.Value != null ? address.PostalCode.Value : null
            };
        }

        /// <summary>
        /// Fills the caller's response object in place. ResponseObject is set first, so it holds
        /// the raw response even when parsing stops early. A missing data area, customer list or
        /// first customer leaves the other fields untouched. From the first customer it reads price
        /// lists, four profile descriptions, the default bill-to site and the default service
        /// preferences.
        /// </summary>
        public static void ParseUserProfileResponse(ShowCustomerPartyMasterType resp, UserProfileResponse ret)
        {

            ret.ResponseObject = resp;
            if (resp == null)
            {
                return;
            }
            if (resp.DataArea == null)
            {
                return;
            }
            if (resp.DataArea.CustomerPartyMaster == null)
            {
                return;
            }

            CustomerPartyMasterType cp = resp.DataArea.CustomerPartyMaster.FirstOrDefault();
            if (cp == null)
            {
                return;
            }
            ret.PriceLists = ParsePriceLists(cp);
            ret.AccessLevel = GetValueFromDescription(cp.Description, "AccessLevel");
            ret.CCOID = GetValueFromDescription(cp.Description, "CCOID");
            ret.FirstName = GetValueFromDescription(cp.Description, "FirstName");
            ret.LastName = GetValueFromDescription(cp.Description, "LastName");
            // Only a location typed DefaultBillToSite is used; when none exists, ParseLocation
            // receives null and the bill-to address is null.
            ret.BillToSiteAddress = ParseLocation(cp.Location == null ? null : cp.Location.FirstOrDefault(cur => cur.type == "DefaultBillToSite"));
            // The profile uses the description key "ServiceProgram" for the value stored as
            // ServiceProgramName.
            ret.DefaultServicePreferences = new ServicePreferences()
            {
                ServiceProgramName = GetValueFromDescription(cp.Description, "ServiceProgram"),
                AdvHardwareReplacement = GetValueFromDescription(cp.Description, "AdvHardwareReplacement"),
                OnsiteFieldEngineer = GetValueFromDescription(cp.Description, "OnsiteFieldEngineer"),
                SoftwareUpdate = GetValueFromDescription(cp.Description, "SoftwareUpdate")
            };
            String serviceProgramName = null;
            {
                // The program description comes from the mapping returned by ServiceProgramHelper,
                // keyed by program name. When the mapping is null or lacks the name,
                // ServiceProgramDescription is left unset.
                var serviceMapp = ServiceProgramHelper.GetServiceMapping(null);
                if (serviceMapp != null)
                {
                    if (ret.DefaultServicePreferences.ServiceProgramName != null && serviceMapp.TryGetValue(ret.DefaultServicePreferences.ServiceProgramName, out serviceProgramName))
                    {
                        ret.DefaultServicePreferences.ServiceProgramDescription = serviceProgramName;
                    }
                }

            }
            return;
        }

        /// <summary>
        /// Returns the value of the first description whose type equals key. A null array or no
        /// match gives null, and a null key matches entries without a type.
        /// </summary>
        private static string GetValueFromDescription(DescriptionType[] darr, string key)
        {
            if (darr == null)
            {
                return null;
            }
            try
            {
                return darr.Where(cur => cur.type == key).FirstOrDefault()?.Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The entry typed DefaultPriceList only names which list is the default and is not added
        /// itself; every other entry becomes a PriceListInfo. For example, entries 5 and 7 plus a
        /// default naming 7 give two lists, with 7 flagged IsDefault. Entries whose id is missing
        /// or non-numeric are skipped by the inner catch, but a bad default id throws out of the
        /// method. A null PricingInformation gives null rather than an empty array.
        /// </summary>
        private static PriceListInfo[] ParsePriceLists(CustomerPartyMasterType cpm)
        {
            if (cpm == null)
            {
                return null;
            }
            if (cpm.PricingInformation == null)
            {
                return null;
            }
            List<PriceListInfo> ret = new List<PriceListInfo>();
            int? defaultPLID = null;
            foreach (PricingInformation p in cpm.PricingInformation)
            {
                if (p.PriceList != null)
                {
                    if (p.PriceList.type == "DefaultPriceList")
                    {
                        defaultPLID = Convert.ToInt32(p.PriceList.ID[0].Value);
                    }
                    else
                    {
                        try
                        {
                            // Description comes from the untyped description entry; Name and
                            // Currency come from typed ones.
                            PriceListInfo item = new PriceListInfo()
                            {
                                PLID = Convert.ToInt32(p.PriceList.ID[0].Value),
                                ShortDescription = p.PriceList.ShortName != null ? p.PriceList.ShortName.Value : null,
                                Currency = GetValueFromDescription(p.PriceList.Description, "CurrencyCode"),
                                Name = GetValueFromDescription(p.PriceList.Description, "Name"),
                                Description = GetValueFromDescription(p.PriceList.Description, null),
                            };
                            ret.Add(item);
                        }
                        catch
                        {

                        }
                    }

                }
            }
            if (defaultPLID != null)
            {
                // If the default id matches no parsed list, nothing is flagged. With repeated ids,
                // only the first match is flagged.
                var priceList = ret.FirstOrDefault(cur => cur.PLID == defaultPLID.Value);
                if (priceList != null)
                {
                    priceList.IsDefault = true;
                }
            }
            return ret.ToArray();
        }


        /// <summary>
        /// Reads the item's service-level description entry from the first configured item; empty
        /// when absent.
        /// </summary>
        private static string GetCiscoServiceLevel(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "CiscoServiceLevel").FirstOrDefault().Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the item id registered under the service product number scheme; empty when the
        /// line has none.
        /// </summary>
        private static string GetCiscoServiceProductNumber(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.ItemID.Where(cur => cur.ID.schemeName == "CiscoServiceProductNumber").FirstOrDefault().ID.Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the first ServiceLevelDescription found across the first configured item's
        /// attached services, or null when none has one. This differs from
        /// GetServiceLevelDescription, which reads the item's own descriptions.
        /// </summary>
        private static string GetCiscoServiceDescriptionFromAttachServices(ConfigurationLineType cf)
        {
            try
            {
                var attachedServices = cf.ConfiguredItem[0].AttachedServices;
                if (attachedServices != null)
                {
                    foreach (var attachedService in attachedServices)
                    {
                        if (attachedService.AttachedService != null && attachedService.AttachedService.Description != null)
                        {
                            var serviceDescription = attachedService.AttachedService.Description.Where(v => v.type == "ServiceLevelDescription").FirstOrDefault();
                            if (serviceDescription != null)
                            {
                                return serviceDescription.Value;
                            }
                        }
                    }
                }
            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// A line counts as a service result only when one of its item ids uses the service product
        /// number scheme; ParseFindServices skips every other line.
        /// </summary>
        private static bool IsCiscoServiceProductNumber(ConfigurationLineType cf)
        {
            try
            {
                return cf.ConfiguredItem[0].Item.ItemID.Where(cur => cur.ID.schemeName == "CiscoServiceProductNumber").FirstOrDefault() != null;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Searches every property of every specification of each attached service and returns the
        /// first id whose scheme is RefLineID, converted to decimal. Nothing found, or an
        /// unconvertible value, gives 0.
        /// </summary>
        private static decimal GetRefId(ConfigurationLineType cf)
        {
            try
            {
                var attachedServices = cf.ConfiguredItem[0].AttachedServices;
                if (attachedServices == null)
                {
                    return 0;
                }
                foreach (AttachedServicesType attachedService in attachedServices)
                {
                    if (attachedService.AttachedService != null && attachedService.AttachedService.Specification != null)
                    {
                        foreach (var a in attachedService.AttachedService.Specification)
                        {
                            if (a.Property != null)
                            {
                                foreach (PropertyType p in a.Property)
                                {

                                    if (p.ID != null && p.ID.schemeName == "RefLineID")
                                    {
                                        return Convert.ToDecimal(p.ID.Value);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// True when the first associated item's SubscriptionIndicator is "Y" in any case. A
        /// missing indicator throws inside the try and yields false.
        /// </summary>
        private static bool GetIsSubscription(ConfigurationLineType cf)
        {
            try
            {
                if (cf.ConfiguredItem[0].AssociatedItems != null && cf.ConfiguredItem[0].AssociatedItems.Count() > 0)
                {
                    if (cf.ConfiguredItem[0].AssociatedItems[0].Description.Where(cur => cur.type == "SubscriptionIndicator").FirstOrDefault().Value.ToUpper() == "Y")
                    {
                        return true;
                    }
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// True when the item's ServiceType description equals SECONDARYSERVICE, ignoring case. A
        /// missing description array falls through the catch to false.
        /// </summary>
        private static bool GetIsSecondaryService(ConfigurationLineType cf)
        {
            try
            {
                if (cf.ConfiguredItem[0].Item != null)
                {
                    var typeDescriptor = cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == "ServiceType").FirstOrDefault();
                    if (typeDescriptor != null && typeDescriptor.Value != null && typeDescriptor.Value.ToUpper() == "SECONDARYSERVICE")
                    {
                        return true;
                    }
                }
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Looks up a description by type directly on a configured item. A null item, a null
        /// description array or no match all give null.
        /// </summary>
        private static string GetDescriptionValueByKeyFromConfigItem(ConfiguredItemType ci, string keyName)
        {
            if (ci == null)
            {
                return null;
            }
            string sRetVal = null;
            try
            {
                if (ci.Item != null)
                {
                    var d = ci.Item.Description.Where(cur => cur.type == keyName).FirstOrDefault();
                    if (d != null)
                    {
                        sRetVal = d.Value;
                    }
                }
            }
            catch
            {
            }
            return sRetVal;
        }
        /// <summary>
        /// Same lookup starting from a line's first configured item; an empty configured-item array
        /// or any other failure gives null.
        /// </summary>
        private static string GetDescriptionValueByKey(ConfigurationLineType cf, string keyName)
        {
            string sRetVal = null;
            try
            {
                if (cf.ConfiguredItem[0].Item != null)
                {
                    var d = cf.ConfiguredItem[0].Item.Description.Where(cur => cur.type == keyName).FirstOrDefault();
                    if (d != null)
                    {
                        sRetVal = d.Value;
                    }
                }
            }
            catch
            {

            }
            return sRetVal;
        }
        /// <summary>
        /// Returns the amount of the first pricing entry that has a price description whose value,
        /// not its type, equals decrValue (for example "DurationListPrice"). When no entry matches,
        /// FirstOrDefault yields null, the exception is caught and 0 is returned. A missing
        /// configured item also gives 0.
        /// </summary>
        public static decimal GetPrice(ConfigurationLineType cf, string decrValue)
        {
            decimal dRetVal = 0;
            try
            {
                var configuredItem = cf.ConfiguredItem == null ? null : cf.ConfiguredItem.FirstOrDefault();
                if (configuredItem != null)
                {
                    // Where is lazy, so the filter runs only at FirstOrDefault below.
                    // pricingInformations is non-null whenever the pricing array is, so the null
                    // check does not mean a match exists.
                    var pricingInformations = configuredItem.PricingInformation == null ? null : configuredItem.PricingInformation.Where(cur =>
                    {
                        if (cur.Price != null)
                        {
                            if (cur.Price.Description != null)
                            {
                                var description = cur.Price.Description.Where(c1 => c1.Value == decrValue).FirstOrDefault();
                                if (description != null)
                                {
                                    return true;
                                }
                            }
                        }
                        return false;
                    });
                    if (pricingInformations != null)
                    {
                        dRetVal = pricingInformations.FirstOrDefault().Price.Amount.Value;
                    }
                }
            }
            catch
            {

            }
            return dRetVal;
        }

        /// <summary>
        /// Converts a description value to int, giving 0 for missing, empty or non-numeric text.
        /// </summary>
        private static int GetIntDescriptionValueByKey(ConfigurationLineType cf, string keyName)
        {
            string s = GetDescriptionValueByKey(cf, keyName);
            if (string.IsNullOrEmpty(s))
            {
                return 0;
            }
            try
            {
                return Convert.ToInt32(s);
            }
            catch
            {

            }
            return 0;
        }

        /// <summary>
        /// Takes the first attached service whose effectivity starts with a period, and parses the
        /// month count between "Y" and "M" in its text. Years are ignored, so "P2Y0M0DT0H0M" gives
        /// 0. Unparsable text or missing pieces also give 0.
        /// </summary>
        private static int GetDurationInMonth(ConfigurationLineType cf)
        {
            try
            {

                var time = cf.ConfiguredItem[0].AttachedServices.Where(cur => cur.Effectivity != null).Where(cur => cur.Effectivity.FirstOrDefault().Items != null).Select(cur => cur.Effectivity.FirstOrDefault().Items.FirstOrDefault()).Where(cur => cur is TimePeriodType).FirstOrDefault() as TimePeriodType;
                if (time != null && !string.IsNullOrEmpty(time.Item))
                {
                    int retValue = 0;
                    var sPeriod = time.Item;
                    // The substring starts after the first Y and runs to the first M. For
                    // "P0Y36M0DT0H0M" that is index 3 with length 5 - 2 - 1 = 2, giving "36".
                    if (int.TryParse(sPeriod.Substring(sPeriod.IndexOf('Y') + 1, sPeriod.IndexOf('M') - sPeriod.IndexOf('Y') - 1), out retValue))
                    {
                        return retValue;
                    }

                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Returns the ERROR message text of each line of the first configuration, skipping lines
        /// without one. The sequence is lazy and is evaluated when enumerated, outside this try,
        /// but GetMessageForFindService catches its own failures. A missing data area or
        /// configuration gives null through the null-conditional chain.
        /// </summary>
        public static IEnumerable<string> GetErrorsOfFindServices(AcknowledgeConfigurationType acknowledgeConfigurationType)
        {
            try
            {
                return acknowledgeConfigurationType?.DataArea?.Configuration?.FirstOrDefault()?.ConfigurationLine?.Select(cur => GetMessageForFindService(cur, "ERROR"))?.Where(cur => !string.IsNullOrEmpty(cur));
            }
            catch
            {
                return null;
            }
        }

        //parse find services
        public static FindServiceResponseItem[] ParseFindServices(AcknowledgeConfigurationType acknowledgeConfigurationType)
        {
            // Turns each line of the first configuration into a service result, in order. It skips
            // lines that are not service product lines, lines marked as a mandatory subscription
            // with no service type, and lines carrying an ERROR message with id PD_2004 (compared
            // ignoring case). Null input gives null; any exception while walking returns null and
            // is logged through Trace.
            if (acknowledgeConfigurationType == null)
            {
                return null;
            }
            try
            {
                List<FindServiceResponseItem> retList = new List<FindServiceResponseItem>();
                foreach (ConfigurationLineType cl in acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationLine)
                {
                    if (IsCiscoServiceProductNumber(cl))
                    {
                        if (GetDescriptionValueByKey(cl, "MandatoryServiceIndicator") == "SUBSCRIPTION" && string.IsNullOrEmpty(GetDescriptionValueByKey(cl, "ServiceType")))
                        {
                            continue;
                        }
                        var messageItem = cl.ConfiguredItem?.FirstOrDefault()?.UserArea?.CiscoExtensions?.CiscoLine?.ConfigurationMessages?.FirstOrDefault(cur => !string.IsNullOrEmpty(cur.CiscoType4OAGI?.Value) && cur.CiscoType4OAGI.Value.Equals("ERROR", StringComparison.InvariantCultureIgnoreCase) && !string.IsNullOrEmpty(cur.ID?.Value) && cur.ID.Value.Equals("PD_2004", StringComparison.InvariantCultureIgnoreCase));
                        if (messageItem != null)
                        {
                            continue;
                        }
                        // Each field is read by its own getter that absorbs missing data, so one
                        // incomplete line does not abort the list. Price comes from the
                        // "DurationListPrice" description, and DateRangeSupported is true only for
                        // "Y".
                        FindServiceResponseItem item = new FindServiceResponseItem()
                        {
                            ServiceLevel = GetCiscoServiceLevel(cl),
                            ServicePartNumber = GetCiscoServiceProductNumber(cl),
                            RefID = GetRefId(cl),
                            DurationInMonths = GetDurationInMonth(cl),
                            Brand = GetDescriptionValueByKey(cl, "Brand"),
                            IsSubscription = GetIsSubscription(cl),
                            IsSecondaryService = GetIsSecondaryService(cl),
                            MinDurationInMonths = GetIntDescriptionValueByKey(cl, "MinDuration"),
                            MaxDurationInMonths = GetIntDescriptionValueByKey(cl, "MaxDuration"),
                            ServiceDescription = GetCiscoServiceDescriptionFromAttachServices(cl),
                            ServiceProgramDescription = GetDescriptionValueByKey(cl, "ServiceProgramDescription"),
                            Price = GetPrice(cl, "DurationListPrice"),
                            DateRangeOffset = GetProductOffSet(cl),
                            DateRangeSupported = GetUserSpecifiedStartDate(cl) == "Y",
                            DateRange = ParseDateRangeInfo(cl),
                            Warning = GetMessageForFindService(cl, "WARNING")
                        };
                        retList.Add(item);

                    }
                }
                return retList.ToArray();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
            return null;

        }

        /// <summary>
        /// Returns the description of the first configuration message whose type equals key,
        /// ignoring case (for example "WARNING"). Gives null when none matches or the text is
        /// missing.
        /// </summary>
        private static string GetMessageForFindService(ConfigurationLineType cf, string key)
        {
            try
            {
                return cf.ConfiguredItem?.FirstOrDefault()?.UserArea?.CiscoExtensions?.CiscoLine?.ConfigurationMessages?.FirstOrDefault(cur => cur.CiscoType4OAGI != null && cur.CiscoType4OAGI.Value != null && cur.CiscoType4OAGI.Value.Equals(key, StringComparison.InvariantCultureIgnoreCase))?.Description?.Value;
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// Converts the configured item's extension messages. Type INFO maps to INFOR, ERROR to
        /// MISSED, and any other non-null type to WARNING. Reason SERVICECONFIGERROR maps to
        /// SERVICE_CONFIG_ERROR, and anything else, including no reason, maps to
        /// FIELD_VALIDATION_ERROR; both comparisons are case-sensitive. Messages without a type or
        /// description are dropped, and an empty result is returned as null.
        /// </summary>
        public static ConfigMessage[] ParseMessages(ConfiguredItemType type)
        {
            if (type == null)
            {
                return null;
            }
            if (type.UserArea == null)
            {
                return null;
            }
            if (type.UserArea.CiscoExtensions == null)
            {
                return null;
            }
            if (type.UserArea.CiscoExtensions.CiscoLine == null)
            {
                return null;
            }
            if (type.UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages == null)
            {
                return null;
            }
            List<ConfigMessage> retArray = new List<ConfigMessage>();
            foreach (ConfigurationMessagesType msg in type.UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages)
            {
                if (msg.CiscoType4OAGI != null)
                {
                    string msgType = msg.CiscoType4OAGI.Value;
                    if (msgType != null)
                    {
                        string reason = msg.Reason?.Value;
                        string description = msg.Description?.Value;
                        if (description != null)
                        {
                            ConfigMessage m = new ConfigMessage()
                            {
                                MsgType = msgType == "INFO" ? MessageType.INFOR : msgType == "ERROR" ? MessageType.MISSED : MessageType.WARNING,
                                Message = description,
                                Cause = reason == "SERVICECONFIGERROR" ? MessageCause.SERVICE_CONFIG_ERROR : MessageCause.FIELD_VALIDATION_ERROR
                            };
                            retArray.Add(m);
                        }
                    }
                }
            }
            return retArray.Count > 0 ? retArray.ToArray() : null;
        }
    }
}
