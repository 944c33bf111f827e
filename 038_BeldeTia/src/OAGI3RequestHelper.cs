/*
 * Builds request objects for a quote service: a messaging envelope, a quote-list query and a
 * single-quote query. It also turns ShowQuoteType responses into the application's list items and
 * configuration items. For one quote, FillGetEstimateResponse numbers the quote lines in array
 * order and passes that map to Create for each line. Create then calls ParseCCWLocation,
 * FillQuotingInfo and ParseXAASInfoType to fill in the item. The date helpers return
 * DateTime.MinValue or null for missing or unparseable timestamps instead of throwing. Every
 * method is static and the class has no fields, so calls share no state.
 */
using BeldeTia.OAGI3;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;

namespace BeldeTia
{
    /// <summary>
    /// Has only static methods and no fields, so it is used without an instance and one call never
    /// sees data from another.
    /// </summary>
    internal class OAGI3RequestHelper
    {
        /// <summary>
        /// Builds an envelope holding exactly one UserMessage; partyId goes into both the message
        /// id and the sender party, and method becomes the receiving party's id.
        /// </summary>
        public static BeldeTia.OAGI3.Messaging CreateMessaging(string partyId, string method, ConfigSetRequestParam configSetRequestParam)
        {
            // Every call makes a new object graph, so callers may change the result without
            // affecting later calls.
            return new BeldeTia.OAGI3.Messaging()
            {
                UserMessage = new UserMessage[]
                {
                    new UserMessage()
                    {
                        // The message id joins a fresh GUID and partyId with '@', so two calls
                        // never share an id. The timestamp is UTC to the second, with 24-hour HH
                        // and a literal trailing Z, e.g. a time part of T14:05:09Z.
                        MessageInfo = new MessageInfo()
                        {
                            MessageId = string.Format("urn:uuid:{0}@{1}", Guid.NewGuid().ToString(), partyId),
                            Timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
                        },
                        PartyInfo = new PartyInfo()
                        {
                            From = new From()
                            {
                                PartyId = new PartyId[] {
                                    new PartyId(){ Value = partyId }
                                },
                                Role = "http://example.org/roles/Buyer"
                            },
                            To = new To()
                            {
                                PartyId = new PartyId[] {
                                    new PartyId(){ Value = method }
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
                                // The payload list has one part, with a fixed reference, a fixed
                                // schema location and version, and two fixed name/value
                                // properties.
                                href = "id:part@example.com",
                                Schema = new Schema()
                                {
                                    location="http://www.cisco.com/assets/wsx_xsd/QWS/root.xsd",
                                    version = "2.0"
                                },
                                PartProperties = new Property[]
                                {
                                    new Property()
                                    {
                                        name = "Description",
                                        Value = "Fabrikam's CiscoService test by jdoe",
                                    },
                                    new Property()
                                    {
                                        name = "MimeType",
                                        Value = "application/xml",
                                    }
                                }
                            }
                        }
                    }
                }
            };
        }


        /// <summary>
        /// Builds a list query for the caller's user and date range: UserName is the sender
        /// authorization, and the three expressions carry FromDate, ToDate and a fixed
        /// LAST_MODIFIED sort.
        /// </summary>
        public static GetQuoteType GenerateEstimateListRequest(Services.GetConfigsetListRequest configSetRequestParam)
        {
            // maxItems is text: a null MaxNumberOfItems gives "500", otherwise its value is
            // converted, e.g. 50 becomes "50".
            return new GetQuoteType()
            {
                ApplicationArea = new ApplicationAreaType()
                {
                    Sender = new SenderType()
                    {
                        ComponentID = new IdentifierType1() { Value = "test" },
                        AuthorizationID = new IdentifierType1() { Value = configSetRequestParam.UserName }
                    },
                    CreationDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
                },
                DataArea = new GetQuoteDataAreaType()
                {
                    Get = new GetType()
                    {
                        maxItems = (configSetRequestParam.MaxNumberOfItems == null ? "500" : configSetRequestParam.MaxNumberOfItems.Value.ToString()),
                        Expression = new ExpressionType[]
                        {
                            new ExpressionType()
                            {
                                // expressionLanguage holds the key name and Value its argument;
                                // the From and To strings are used as FromToString and ToToString
                                // return them, with no reformatting here.
                                expressionLanguage = "FromDate",
                                Value = configSetRequestParam.FromToString
                            },
                            new ExpressionType()
                            {
                                expressionLanguage = "ToDate",
                                Value = configSetRequestParam.ToToString
                            },
                            new ExpressionType()
                            {
                                expressionLanguage = "SortBy",
                                Value = "LAST_MODIFIED"
                            }
                        }            
                    },
                    Quote = new QuoteType[]
                    {
                        new QuoteType()
                        {
                            // The query carries one quote template, and its only header field is a
                            // status code with the value All.
                            QuoteHeader = new QuoteHeaderType()
                            {
                                Status = new StatusType[]
                                {
                                    new StatusType()
                                    {
                                        Code = new CodeType1() { Value = "All" }
                                    }
                                }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds a query for one quote, identified by param.ConfigSetID; the other sender,
        /// receiver and filter values are fixed, and only UserName varies.
        /// </summary>
        public static GetQuoteType GetQuoteRequest(ConfigSetRequestParam param)
        {
            // The BODID value is a new GUID on each call, so two requests for the same quote still
            // carry different document ids.
            return new GetQuoteType()
            {
                ApplicationArea = new ApplicationAreaType()
                {
                    Sender = new SenderType()
                    {
                        LogicalID = new IdentifierType1() { Value = "12345" },
                        ComponentID = new IdentifierType1() { Value = "B2B" },
                        AuthorizationID = new IdentifierType1() { Value = param.UserName },
                        ReferenceID = new IdentifierType1() { schemeAgencyID = "Cisco", Value = "string" }
                    },
                    Receiver = new ReceiverType[]
                    {
                        new ReceiverType()
                        {
                            // The receiver has the same fixed logical id as the sender and a
                            // single fixed id entry.
                            LogicalID = new IdentifierType1() { Value = "12345" },
                            ID = new IdentifierType1[] {new IdentifierType1() {Value= "Cisco" } }
                        }

                    },
                    CreationDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                    BODID = new IdentifierType1()
                    {
                        schemeID = "http://tempuri.org",
                        schemeDataURI = "http://tempuri.org",
                        schemeVersionID = "1.0",
                        Value = Guid.NewGuid().ToString(),
                        schemeAgencyName="Cisco"
                    }
                },
                DataArea = new GetQuoteDataAreaType()
                {
                    Get = new GetType()
                    {
                        maxItems = "500",
                        Expression = new ExpressionType[]
                        {
                            new ExpressionType()
                            {
                                // Unlike GenerateEstimateListRequest, the FromDate filter here is
                                // a fixed literal and does not come from the caller.
                                expressionLanguage = "FromDate",
                                Value = "2012-10-14"
                            },
                        }
                    },
                    Quote = new QuoteType[]
                    {
                        new QuoteType()
                        {
                            // The quote's DocumentID carries the requested ConfigSetID; the status
                            // code All is the same as in the list query.
                            QuoteHeader = new QuoteHeaderType()
                            {
                                DocumentID = new DocumentIDType() { ID = new IdentifierType1() { Value = param.ConfigSetID } },
                                Status = new StatusType[]
                                {
                                    new StatusType()
                                    {
                                        Code = new CodeType1() { Value = "All" }
                                    }
                                }
                            }
                        }

                    },
                }
            };
        }

        /// <summary>
        /// Catches every exception, so a null QuoteHeader, a null string or an unparseable text all
        /// give DateTime.MinValue.
        /// </summary>
        private static DateTime GetLastModify(QuoteType quote)
        {
            try
            {
                // DateTime.Parse uses the current culture; a value ending in Z is converted to
                // local time.
                return DateTime.Parse(quote.QuoteHeader.LastModificationDateTime);
            }
            catch { return DateTime.MinValue; }
        }
        /// <summary>
        /// Same pattern as GetLastModify, reading DocumentDateTime instead; any failure gives
        /// DateTime.MinValue.
        /// </summary>
        private static DateTime GetCreateDateTime(QuoteType quote)
        {
            try
            {
                return DateTime.Parse(quote.QuoteHeader.DocumentDateTime);
            }
            catch { return DateTime.MinValue; }
        }

        /// <summary>
        /// Returns a nullable date, unlike its sibling helpers: a missing link anywhere in the
        /// chain or a parse failure gives null rather than MinValue.
        /// </summary>
        private static DateTime? GetNetPriceProtectionDate(QuoteType quote)
        {
            // Each ?. stops at the first null, so a missing UserArea, extension block or header
            // gives a null string.
            string szDate = quote.QuoteHeader?.UserArea?.CiscoExtensions?.CiscoHeader?.NetPriceProtectionDate;
            if (szDate == null)
                return null;
            try
            {
                return DateTime.Parse(szDate);
            }
            catch { return null; }
        }

        /// <summary>
        /// Reads the end of the quote's effective period; DateTime.MinValue stands for no
        /// expiration date found.
        /// </summary>
        private static DateTime GetExpirationDate(QuoteType quote)
        {
            try
            {
                string szLastDate = null;
                // EffectiveTimePeriod is a choice element: Item holds the end date only when
                // ItemElementName says EndDateTime, so any other choice leaves szLastDate null.
                if (quote.QuoteHeader.EffectiveTimePeriod != null && quote.QuoteHeader.EffectiveTimePeriod.ItemElementName == ItemChoiceType.EndDateTime)
                    szLastDate = quote.QuoteHeader.EffectiveTimePeriod.Item;
                // Empty or null text gives MinValue without parsing; bad text throws and the catch
                // also gives MinValue.
                return (String.IsNullOrEmpty(szLastDate) ? DateTime.MinValue : DateTime.Parse(szLastDate));
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Appends one item per quote that has a header and a non-empty document id; the list is
        /// never cleared, so entries the caller already holds stay in front.
        /// </summary>
        public static void Parse(List<Services.ConfigsetListResponseItem> list,
                                 ShowQuoteType showQuouteType)
        {
            // A null list or response leaves the list unchanged, with no error.
            if (showQuouteType == null || list == null)
                return;
            if (showQuouteType.DataArea == null || showQuouteType.DataArea.Quote == null)
                return;
            foreach (var quote in showQuouteType.DataArea.Quote)
            {
                if (quote.QuoteHeader != null)
                {
                    //QUOTE Id
                    string szQuoteId = (quote.QuoteHeader.DocumentID != null && quote.QuoteHeader.DocumentID.ID != null ? quote.QuoteHeader.DocumentID.ID.Value : null);
                    // Quotes without an id are skipped entirely; quotes with an id are added even
                    // if their remaining fields are missing.
                    if (!String.IsNullOrEmpty(szQuoteId))
                    {
                        var qi = new Services.ConfigsetListResponseItem() { ConfigurationSetID = szQuoteId };
                        // The item is added before it is filled, so a quote without a QuoteStatus
                        // entry still appears, holding only its id.
                        list.Add(qi);
                        // Only the first Status entry whose code listName is QuoteStatus counts;
                        // other status lists are ignored.
                        var qs = (quote.QuoteHeader.Status != null ? quote.QuoteHeader.Status.Where(cur => cur.Code != null && cur.Code.listName == "QuoteStatus").FirstOrDefault() : null);
                        if (qs != null)
                        {
                            // The status code value is stored as ConfigurationSetName; both dates
                            // are filled only inside this branch, so items without a status keep
                            // their default dates.
                            qi.ConfigurationSetName = qs.Code.Value;
                            qi.LastModificationDateTime = GetLastModify(quote);
                            qi.CreateDateTime = GetCreateDateTime(quote);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same walk as the other Parse overload, but each item gets many more fields. Each
        /// optional field is set only when its source element exists, while the three dates are
        /// always set, falling back to DateTime.MinValue.
        /// </summary>
        public static void Parse(List<Contract.QuoteListResponseItem> list,
                                 ShowQuoteType showQuouteType)
        {
            if (showQuouteType == null || list == null)
                return;
            if (showQuouteType.DataArea == null || showQuouteType.DataArea.Quote == null)
                return;
            foreach (var quote in showQuouteType.DataArea.Quote)
            {
                if (quote.QuoteHeader != null)
                {
                    //QUOTE Id
                    string szQuoteId = (quote.QuoteHeader.DocumentID != null && quote.QuoteHeader.DocumentID.ID != null ? quote.QuoteHeader.DocumentID.ID.Value : null);
                    if (!String.IsNullOrEmpty(szQuoteId))
                    {
                        // QuoteID is the only field guaranteed on every added item.
                        var qi = new Contract.QuoteListResponseItem() { QuoteID = szQuoteId };
                        list.Add(qi);
                        var qs = (quote.QuoteHeader.Status != null ? quote.QuoteHeader.Status.Where(cur => cur.Code != null && cur.Code.listName == "QuoteStatus").FirstOrDefault() : null);
                        if (qs != null)
                        {
                            qi.Status = qs.Code.Value;
                        }
                        // Takes the first Description entry whose type is ShareAccessKey; when
                        // none exists, ShareAccessKey stays unset.
                        var shareAccessKey = (quote.QuoteHeader.Description != null ? quote.QuoteHeader.Description.Where(cur => cur.type== "ShareAccessKey").FirstOrDefault() : null);
                        if (shareAccessKey != null)
                        {
                            qi.ShareAccessKey = shareAccessKey.Value;
                        }

                        if (quote.QuoteHeader.QualificationTerm != null)
                        {
                            // Only the first qualification term is read; its ID becomes DealID.
                            var term = quote.QuoteHeader.QualificationTerm.FirstOrDefault();
                            if (term != null && term.ID != null)
                                qi.DealID = term.ID.Value;
                        }

                        if (quote.QuoteHeader.Party != null)
                        {
                            // The end customer is the party with the "End Customer" role, the same
                            // role the location lookup searches by.
                            var endCustomerParty = quote.QuoteHeader.Party.Where(cur => cur.role == "End Customer").FirstOrDefault();
                            if (endCustomerParty != null)
                            {
                                if (endCustomerParty.Name != null)
                                {
                                    // The first Name entry of that party becomes EndCustomerName.
                                    var name = endCustomerParty.Name.FirstOrDefault();
                                    if (name != null)
                                    {
                                        qi.EndCustomerName = name.Value;
                                    }
                                }
                                // The location lookup runs only when the party's first Location
                                // entry is non-null; ParseCCWLocation may still return null when
                                // the address lacks a country code.
                                if (endCustomerParty.Location != null && ((endCustomerParty.Location).FirstOrDefault() != null))
                                {
                                    // ParseCCWLocation searches the party list again by the same
                                    // role, so it reaches the same first End Customer party found
                                    // above.
                                    qi.EndCustomerLocation = ParseCCWLocation(quote.QuoteHeader.Party, false, "End Customer");
                                }
                            }
                        }
                        if (quote.QuoteHeader.UserArea != null)
                        {
                            var Extensions = quote.QuoteHeader.UserArea.CiscoExtensions;
                            if (Extensions != null && Extensions.CiscoHeader != null)
                            {
                                // Only the first price list entry is used, and only the Value of
                                // its first Description becomes PriceList.
                                var pl = (Extensions.CiscoHeader.PriceList != null ? Extensions.CiscoHeader.PriceList.FirstOrDefault() : null);
                                if (pl != null)
                                {
                                    qi.PriceList = (pl.Description != null && pl.Description.FirstOrDefault() != null ? pl.Description.FirstOrDefault().Value : null);
                                }
                            }

                        }

                        if (quote.QuoteHeader.Extension !=null)
                        {
                            if (quote.QuoteHeader.Extension.Amount!=null)
                            {
                                // Every Amount entry is checked; when a typeCode repeats, the last
                                // matching entry wins.
                                foreach(var c in quote.QuoteHeader.Extension.Amount)
                                {
                                    if (c.typeCode == "DealConsumption")
                                    {
                                        qi.DealConsumption = c.Value;
                                    }
                                    if (c.typeCode == "DealTotal")
                                    {
                                        qi.DealTotal = c.Value;
                                    }
                                }
                            }
                            if (quote.QuoteHeader.Extension.Text != null)
                            {
                                // Same last-wins rule for the text entries DealType and
                                // IntendedUse.
                                foreach (var c in quote.QuoteHeader.Extension.Text)
                                {
                                    if (c.typeCode == "DealType")
                                    {
                                        qi.DealType = c.Value;
                                    }
                                    if (c.typeCode == "IntendedUse")
                                    {
                                        qi.IntendedUse = c.Value;
                                    }
                                }
                            }
                        }

                        // These run for every quote with an id, whatever the outcome of the
                        // optional branches above.
                        qi.CreateDateTime = GetCreateDateTime(quote);
                        qi.LastModificationDateTime = GetLastModify(quote);
                        qi.ExpirationDateTime = GetExpirationDate(quote);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when any link from UserArea down to PriceList is missing; otherwise it
        /// returns an object even if no entry supplies a value.
        /// </summary>
        private static PriceListInfo GetPL(QuoteHeaderType quoteHeader)
        {
            if (quoteHeader.UserArea == null || quoteHeader.UserArea.CiscoExtensions == null ||
                quoteHeader.UserArea.CiscoExtensions.CiscoHeader == null ||
                quoteHeader.UserArea.CiscoExtensions.CiscoHeader.PriceList == null)
                return null;
            var plInfo = new PriceListInfo();
            // Each entry overwrites the fields it has, so the last entry wins. For example,
            // entries with ids "10" and "20" give PLID 20.
            foreach (var pl in quoteHeader.UserArea.CiscoExtensions.CiscoHeader.PriceList)
            {
                if (pl.ID != null)
                {
                    // Convert.ToInt32 throws on a non-numeric id; in FillGetEstimateResponse that
                    // exception reaches its catch and becomes ret.ErrorMessage.
                    var id = pl.ID.FirstOrDefault();
                    if (id != null)
                        plInfo.PLID = Convert.ToInt32(id.Value);
                }
                if (pl.Description != null)
                {
                    var teq = pl.Description.FirstOrDefault();
                    if (teq != null)
                        plInfo.Description = teq.Value;
                }
                if (pl.ShortName != null)
                    plInfo.ShortDescription = pl.ShortName.Value;
            }
            return plInfo;
        }

        public static DateRangeInfo ParseDateRangeInfo(PropertyType pt)
        {
            return null;
        }

        /// <summary>
        /// Returns the text of the first configuration message that has a Description, or null.
        /// status is changed only for the two known message ids and otherwise keeps the value the
        /// caller passed in.
        /// </summary>
        private static string GetErrMessage(QuoteHeaderType qh, ref Services.EnityFailureStatusType status)
        {
            if (qh == null)
                return null;
            string szRet = null;
            if (qh.UserArea != null && qh.UserArea.CiscoExtensions != null)
            {
                var cH = qh.UserArea.CiscoExtensions.CiscoHeader;
                if (cH != null && cH.ConfigurationMessages != null)
                {
                    var msg = cH.ConfigurationMessages.Where(cur => cur.Description != null).FirstOrDefault();
                    if (msg != null && msg.Description != null)
                    {
                        szRet = msg.Description.Value;
                        // GEN001 maps to EntityMissingError and DAQS014 to
                        // EntityNonAccessibleError; other ids, or a null ID, set no status.
                        if (msg.ID?.Value == "GEN001")
                        {
                            status = Services.EnityFailureStatusType.EntityMissingError;
                        }
                        else if (msg.ID?.Value == "DAQS014")
                        {
                            status = Services.EnityFailureStatusType.EntityNonAccessibleError;
                        }
                    }
                }
            }
            return szRet;
        }

        /// <summary>
        /// Returns the currency of the first line whose unit price carries a non-empty currencyID,
        /// or null when the list is null or no line has one.
        /// </summary>
        private static string GetFirstCurrency(IEnumerable<QuoteLineType> list)
        {
            if (list == null)
                return null;
            return list.Where(cur => !String.IsNullOrEmpty(cur.UnitPrice?.Amount?.currencyID)).FirstOrDefault()?.UnitPrice?.Amount?.currencyID;

        }

        /// <summary>
        /// Fills ret from the first quote only: header fields first, then one ConfigItem per usable
        /// quote line, appended in line order.
        /// </summary>
        public static void FillGetEstimateResponse(ShowQuoteType showQuoteType,
                                                   Services.GetConfigSetServiceResponse ret)
        {
            try
            {
                // Quote[0] throws when the quote array is present but empty. The catch-all below
                // then sets the exception's message as ret's error, whatever was filled before.
                var quote = showQuoteType?.DataArea?.Quote[0];
                // quote is null when the response, its DataArea or its first element is null, and
                // then ret is left untouched.
                if (quote == null)
                    return;
                if (quote.QuoteHeader != null)
                {
                    // ret.ID is the quote's document id, or null when either link is missing.
                    ret.ID = quote.QuoteHeader.DocumentID != null && quote.QuoteHeader.DocumentID.ID != null ? quote.QuoteHeader.DocumentID.ID.Value : null;

                    //Keep only Install LOCATION
                    ret.InstallLocation = ParseCCWLocation(quote.QuoteHeader.Party, false, "InstallAddress");

                    //price list info
                    ret.PriceListInfo = GetPL(quote.QuoteHeader);
                    // Currency is added only when price list info exists; it comes from the first
                    // line that names one.
                    if (ret.PriceListInfo != null)
                        ret.PriceListInfo.Currency = GetFirstCurrency(quote.QuoteLine);

                    Services.EnityFailureStatusType eStatus = Services.EnityFailureStatusType.Unknown;
                    // An error text is looked up only for a quote with no lines. A quote with
                    // lines leaves ret.ErrorMessage as it was, and so does a lineless quote
                    // without a message.
                    string szErrMsg = quote.QuoteLine == null || quote.QuoteLine.Count() == 0 ? GetErrMessage(quote.QuoteHeader, ref eStatus) : null;
                    if (szErrMsg != null)
                        ret.ErrorMessage = szErrMsg;

                    //timestamps
                    ret.LastModificationDateTime = GetLastModify(quote);
                    ret.DocumentDateTime = GetCreateDateTime(quote);
                    ret.NetPriceProtectionDate = GetNetPriceProtectionDate(quote);

                    // owner
                    ret.QuoteOwner = quote.QuoteHeader.Party?.Where(cur=>cur.role=="QuoteOwner")?.FirstOrDefault()?.Contact?.FirstOrDefault()?.ID?.FirstOrDefault()?.Value;

                    // quote status
                    ret.QuoteStatus = quote.QuoteHeader.Status?.Where(cur => cur.Code != null && cur.Code.listName == "QuoteStatus")?.FirstOrDefault()?.Code?.Value;

                    //data for unattached Quote processing
                    if (quote.QuoteHeader.QualificationTerm != null)
                    {
                        // As in the list Parse, only the first qualification term's ID becomes
                        // DealID.
                        var term = quote.QuoteHeader.QualificationTerm.FirstOrDefault();
                        if (term != null && term.ID != null)
                            ret.DealID = term.ID.Value;
                    }
                    // Null anywhere in the chain gives a null EndCustomerName, with no exception.
                    ret.EndCustomerName = quote.QuoteHeader.Party?.Where(cur => cur.role == "End Customer")?.FirstOrDefault()?.Name?.FirstOrDefault()?.Value;
                }

                // The map gives each line's LineNumber text a sequential id from 1 in array order,
                // skipping null lines and null numbers. For example, "10", "20" and "20.1" map to
                // 1, 2 and 3.
                var dic = new Dictionary<string, decimal>();
                if (quote.QuoteLine == null)
                    return;

                decimal Num = 1;
                foreach (var it in quote.QuoteLine)
                {
                    if (it != null && it.LineNumber != null)
                    {
                        // A repeated LineNumber is overwritten by its later position and leaves a
                        // gap: "10", "10" yields {"10": 2}, and the next id is 3.
                        dic[it.LineNumber.Value] = Num;
                        Num += 1;
                    }
                }
                // When no line has a number, no items are added, though the header fields stay
                // filled.
                if (dic.Count == 0)
                    return;

                // The second pass runs after the map is complete, so a child line can find its
                // parent's id even when the parent comes later in the array.
                foreach (var line in quote.QuoteLine)
                {
                    // Create returns null for lines it cannot use, and those lines are skipped
                    // silently.
                    var item = Create(line, dic, ret.PriceListInfo);
                    if (item != null)
                        ret.AddLast(item);
                }

            }
            catch (Exception ex)
            {
                // The exception message replaces any earlier ErrorMessage; items appended before
                // the failure stay in ret.
                ret.ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Builds one ConfigItem from a quote line. Returns null when the line, its line number,
        /// its Item, its first Specification and Property, or its first item ID is missing, or
        /// when its line number is not in map. ParentID is 0 when there is no parent or the
        /// parent is not in map.
        /// </summary>
        public static ConfigItem Create(BeldeTia.OAGI3.QuoteLineType line, Dictionary<string, decimal> map, PriceListInfo pl)
        {
            if (line == null)
                return null;
            if (line.LineNumber == null)
                return null;
            // curID receives the line's sequential id from the map and becomes the item's curID.
            decimal curID = 0;
            decimal ParentID = 0;
            if (!map.TryGetValue(line.LineNumber.Value, out curID))
                return null;
            var item = line.Item;
            if (item == null)
                return null;
            var specType = item.Specification?.FirstOrDefault();
            if (specType == null)
                return null;
            // Only this first Property is read for the parent id, bundle flag, redundancy, default
            // flag and service duration; the CCWLineNumber search further down looks at all
            // properties.
            var pt = specType.Property?.FirstOrDefault(); //Cisco Extensions
            if (pt == null)
                return null;
            // ParentID holds the parent's LineNumber text. With a map {"10": 1, "10.1": 2}, a line
            // whose ParentID is "10" gets ParentID 1.
            var ParentLine = pt.ParentID;
            if (ParentLine != null)
            {
                if (!map.TryGetValue(ParentLine.Value, out ParentID))
                    ParentID = 0;
            }

            var ret = new ConfigItem() { curID = curID, ParentID = ParentID };
            // ProductType starts as ATO and is overwritten in order: SERVICE or SUBSCRIPTION
            // classification, then the bundle indicator, then a SYSTEM select code, which sets
            // Included last. So a SERVICE line flagged as a bundle ends as BUNDLE.
            ret.ProductType = ProductType.ATO;
            //Item ID
            var itemId = item.ItemID != null ? item.ItemID.FirstOrDefault() : null;
            // A line whose item has no id is dropped, even though ret is already built.
            if (itemId == null || itemId.ID == null)
                return null;
            ret.PartNumber = itemId.ID.Value;

            //More details
            if (item.Description != null)
            {
                foreach (var desc in item.Description)
                {
                    // A description without a type is the main description; if several exist, the
                    // last one wins.
                    if (string.IsNullOrEmpty(desc.type))
                        ret.Description = desc.Value;
                    // ServiceLevelCode set here later decides whether the service duration is
                    // parsed.
                    if (desc.type == "ServiceLevelName")
                        ret.ServiceLevelCode = desc.Value;
                    if (desc.type == "ServiceType" && desc.Value == "SECONDARYSERVICE")
                        ret.IsSecondaryService = true;
                }
            }
            if (item.Classification != null)
            {
                // Only the first classification entry is checked.
                var cl = item.Classification.FirstOrDefault();
                if (cl != null && cl.Type != null)
                {
                    if (cl.Type.Value == "SERVICE")
                        ret.ProductType = ProductType.SERVICE;
                    if (cl.Type.Value == "SUBSCRIPTION")
                        ret.ProductType = ProductType.SUBSCRIPTION;
                }
            }

            //qty
            if (line.Quantity != null)
                ret.Qty = line.Quantity.Value;

            //Bundle information
            if ((pt.NameValue != null && pt.NameValue.name == "BundleIndicator" && pt.NameValue.Value == "Y"))
                ret.ProductType = ProductType.BUNDLE;

            //Redundancy

            if (pt.Description != null)
            {
                // SpecialFlags is created only when a Redundancy entry or a Default true entry
                // appears, so it stays null otherwise.
                foreach (var de in pt.Description)
                {
                    // A Redundancy entry whose value is neither REDUNDANT nor SELECTED still
                    // creates SpecialFlags, with no flag set.
                    if (de.type == "Redundancy")
                    {
                        if (ret.SpecialFlags == null)
                            ret.SpecialFlags = new SpecialFlags();
                        if (de.Value == "REDUNDANT")
                            ret.SpecialFlags.Redundant = true;
                        if (de.Value == "SELECTED")
                            ret.SpecialFlags.HasRedundancy = true;
                    }
                    if (de.type == "Default" && de.Value == "true")
                    {
                        if (ret.SpecialFlags == null)
                            ret.SpecialFlags = new SpecialFlags();
                        ret.SpecialFlags.Defaulted = true;
                    }
                }
            }
            //DateRange
            try
            {
                ret.DateRange = ParseDateRangeInfo(pt);

                // Takes the first Effectivity entry typed ServiceDuration, and then the text of
                // its first item.
                var effectivity = pt.Effectivity != null ? pt.Effectivity.Where(cur => cur.Type != null && cur.Type.Value == "ServiceDuration").FirstOrDefault() : null;
                if (effectivity != null)
                {
                    var ef = effectivity.Items != null ? effectivity.Items.FirstOrDefault() : null;
                    if (ef != null)
                    {
                        string dur = ef.Item;
                        // Duration is parsed only for lines with a service level name; other lines
                        // keep the default duration fields.
                        if (!String.IsNullOrEmpty(ret.ServiceLevelCode))
                        {
                            // Starts at one year, so a value that cannot be parsed as a number
                            // leaves the duration at one year.
                            ret.SericeDurationYears = 1;
                            // Takes the text between the first 'Y' and the first 'M'. For example,
                            // "P0Y36M" gives "36", which is 3 years and 0 months, and "P0Y18M"
                            // gives 1 year and 6 months. When 'M' is missing or comes before 'Y',
                            // Substring throws, and the outer catch keeps the one year.
                            string im = dur.Substring(dur.IndexOf('Y') + 1, dur.IndexOf('M') - dur.IndexOf('Y') - 1);
                            int DurationTotal = 0;
                            if (Int32.TryParse(im, out DurationTotal))
                            {
                                ret.SericeDurationYears = DurationTotal / 12;
                                ret.ServiceDurationMonth = DurationTotal % 12;
                            }
                            else
                            {
                                double dDuration = 0;
                                // A decimal text such as "18.5" fails the integer parse.
                                // Convert.ToInt32 then rounds half to even, so 18.5 becomes 18 and
                                // 19.5 becomes 20. If the conversion overflows, the total stays 0,
                                // giving 0 years and 0 months.
                                if (Double.TryParse(im, out dDuration))
                                {
                                    try
                                    {
                                        DurationTotal = Convert.ToInt32(dDuration);
                                    }
                                    catch
                                    {
                                    }
                                    ret.SericeDurationYears = DurationTotal / 12;
                                    ret.ServiceDurationMonth = DurationTotal % 12;
                                }
                            }
                        }
                    }
                }
            }
            catch
            { }
            // The select code and install location come from the line's own extension block, not
            // from the quote header.
            if (line.UserArea != null && line.UserArea.CiscoExtensions != null && line.UserArea.CiscoExtensions.CiscoLine != null)
            {
                var cfInfo = line.UserArea.CiscoExtensions.CiscoLine.ConfiguratorInformation;
                if (cfInfo != null)
                {
                    ret.ConfigPath = (cfInfo.ConfigurationPath != null ? cfInfo.ConfigurationPath.Value : null);
                    // A SYSTEM select code marks the item as system-selected and overrides every
                    // ProductType chosen earlier.
                    if (cfInfo.ConfigurationSelectCode != null && cfInfo.ConfigurationSelectCode.Value == "SYSTEM")
                    {
                        ret.IsSystemSelected = true;
                        ret.ProductType = ProductType.Included;
                    }
                }
                // The line's install location is found by party category, while the header's
                // install location in FillGetEstimateResponse is found by party role.
                if (ret != null)
                    ret.InstallLocation = ParseCCWLocation(line.UserArea.CiscoExtensions.CiscoLine.Party, true, "InstallAddress");
            }

            //CCW Line Number
            var szCCWLineNumber = specType.Property?.Where(cur => cur.NameValue != null && cur.NameValue.name == "CCWLineNumber").FirstOrDefault()?.NameValue.Value;
            // Searches every property of the first specification, not just the first one, and uses
            // the first CCWLineNumber found.
            if (!String.IsNullOrEmpty(szCCWLineNumber))
            {
                ret.CCWLineNumber = new CCWLineNumberType() { Value = szCCWLineNumber, Source = CCWLineNumberType.SourceType.QUOTE_TYPE };
            }


            //Quoting related
            FillQuotingInfo(line, ret, specType, pl);

            //XAAS Info
            ret.XAASInfo = ParseXAASInfoType(line, ret.InstallLocation?.CountryCode);

            //unitprice and extendedprice in lineitem top-level applies only in servie line items; else they indicate total prices for non-service lines.
            if (ret.ProductType == ProductType.SERVICE || ret.ProductType == ProductType.SUBSCRIPTION || (ret.XAASInfo != null && !String.IsNullOrEmpty(ret.XAASInfo.ChargeType)))
            {
                // The line's extended amount covers the whole quantity, so dividing by Qty gives
                // the per-unit duration price, e.g. 1200 / 4 = 300. The Qty > 0 check avoids
                // dividing by zero. XAASInfo is assigned just above, so the XAAS charge-type
                // test sees the line's charge type.
                if (ret.Qty > 0)
                    ret.DurationPrice = ret.ExtendedPrice / ret.Qty; //Per 2022.02, extendedprice applies ALL INCLUDED qty.
            }

            //Config info
            if (String.IsNullOrEmpty(ret.ConfigPath) && ret.ProductType != ProductType.SERVICE && ret.ProductType != ProductType.SUBSCRIPTION)
            {
                // Items other than SERVICE or SUBSCRIPTION that have no configurator path use
                // their part number as the path.
                ret.ConfigPath = ret.PartNumber;
            }

            //Extra information set by CCW specially for CF parsing
            ret.ServerID = new CCWLineNumberType() { Source = CCWLineNumberType.SourceType.QUOTE_TYPE, Value = line.LineNumber.Value };
            // ServerParentID carries the raw parent line text, or null when the line has no
            // parent.
            ret.ServerParentID = new CCWLineNumberType() { Source = CCWLineNumberType.SourceType.QUOTE_TYPE, Value = ParentLine?.Value };
            ret.BuyMethod = line.UserArea?.CiscoExtensions?.CiscoLine?.BuyMethod;
            return ret;
        }

        /// <summary>
        /// Returns null for null, empty or non-integer text: "12" gives 12, "12.5" gives null.
        /// </summary>
        private static int? GetIntValue(string val)
        {
            int? ret = null;
            int val_int = 0;
            if (!String.IsNullOrEmpty(val))
            {
                if (Int32.TryParse(val, out val_int))
                    ret = val_int;
            }
            return ret;
        }
        /// <summary>
        /// Parse XAAS info 
        /// </summary>
        private static XAASInfoType ParseXAASInfoType(BeldeTia.OAGI3.QuoteLineType line, string countryCode)
        {
            // Returns null unless the line's extension block exists and AdditionalItemInfo is
            // exactly XAAS.
            var cLine = line.UserArea?.CiscoExtensions?.CiscoLine;
            if (cLine == null)
                return null;
            if (String.IsNullOrEmpty(cLine.AdditionalItemInfo) || cLine.AdditionalItemInfo != "XAAS")
                return null;
            // Terms is created only when some term value is present, so a line with none keeps
            // Terms null.
            XAASInfoType ret = new XAASInfoType();
            //start date
            string szStartDate = cLine.RequestedStartDate;
            if (!String.IsNullOrEmpty(szStartDate))
            {
                // The dates are cut to day precision; the time of day from the parsed value is
                // dropped.
                var dt = OAGIRequestHelper.ParseDateTime(szStartDate);
                if (ret.Terms == null)
                    ret.Terms = new XAASTerms();
                ret.Terms.RequestedStartDate = new DateTime(dt.Year, dt.Month, dt.Day);
            }
            //end date
            string szEndDate = cLine.XaaSEndDate;
            if (!String.IsNullOrEmpty(szEndDate))
            {
                var dt = OAGIRequestHelper.ParseDateTime(szEndDate);
                if (ret.Terms == null)
                    ret.Terms = new XAASTerms();
                ret.Terms.RequestedEndDate = new DateTime(dt.Year, dt.Month, dt.Day);
            }
            //Initial term
            var iterm = GetIntValue(cLine.InitialTerm);
            if (iterm != null)
            {
                if (ret.Terms == null)
                    ret.Terms = new XAASTerms();
                // InitialTerm is stored as a decimal and AutoRenewalTerm as an int; text that is
                // not an integer leaves either one unset.
                ret.Terms.InitialTerm = (decimal)iterm;
            }
            //auto renewal term
            var aterm = GetIntValue(cLine.AutoRenewalTerm);
            if (aterm != null)
            {
                if (ret.Terms == null)
                    ret.Terms = new XAASTerms();
                ret.Terms.AutoRenewalTerm = Convert.ToInt32(aterm);
            }

            //billing model
            var szBillingModel = cLine.BillingModel;
            if (!String.IsNullOrEmpty(szBillingModel))
            {
                if (ret.Terms == null)
                    ret.Terms = new XAASTerms();
                ret.Terms.BillingModel = szBillingModel;
            }

            // The country comes from the line's install location, passed in by Create, and is null
            // when none was found.
            ret.ServiceToCountry = countryCode;
            ret.ChargeType = cLine.ChargeType;
            ret.UnitOfMeasurement = cLine.UnitOfMeasurement;
            // TransactionReferenceId is recorded only when some other term value created Terms
            // first.
            if (ret.Terms != null)
                ret.Terms.TransactionReferenceId = cLine.TransactionInfoID;
            var cSelectCode = cLine.ConfiguratorInformation?.ConfigurationSelectCode?.Value;
            // String.Equals with a null select code gives false, so both flags stay false when no
            // configurator information exists.
            ret.IsDefaulted = String.Equals(cSelectCode, "USERDEFAULT");
            ret.IsExpanded = String.Equals(cSelectCode, "USEREXPAND");
            return ret;
        }
        /// <summary>
        /// Get Quoting Info from qoute API response
        /// </summary>
        private static void FillQuotingInfo(BeldeTia.OAGI3.QuoteLineType line, ConfigItem ret, BeldeTia.OAGI3.SpecificationType specType, PriceListInfo pl)
        {
            // Create calls this only after finding a first Property, so there the price block
            // always runs. Discounts and allowances below are read whether or not Property is
            // null.
            if (specType != null && specType.Property != null)
            {
                // The UnitNetPrice property's text is copied unchanged into NetPrice.
                var cp = specType.Property.Where(cur => cur.NameValue != null && cur.NameValue.name == "UnitNetPrice").FirstOrDefault();
                if (cp != null && cp.NameValue != null)
                {
                    if (ret.QuotingInfo == null)
                        ret.QuotingInfo = new QuotingInfoType();
                    ret.QuotingInfo.NetPrice = cp.NameValue.Value;
                }
                //=====Update unit price======
                if (line.UnitPrice != null && line.UnitPrice.Amount != null)
                {
                    //UnitNetPrice and UnitPrice under userarea are regular prices, UnitPrice is from logistic price list
                    if (ret.QuotingInfo == null)
                        ret.QuotingInfo = new QuotingInfoType();
                    ret.QuotingInfo.UnitPrice = line.UnitPrice.Amount.Value;
                    // Price mirrors the line's unit price from the quote line itself.
                    ret.Price = line.UnitPrice.Amount.Value;
                }

                //2022.03.07 : Get extended price
                if (line.ExtendedAmount != null)
                {
                    if (ret.QuotingInfo == null)
                        ret.QuotingInfo = new QuotingInfoType();
                    // ExtendedPrice is set here before Create computes DurationPrice from it, so
                    // that division sees this value.
                    ret.QuotingInfo.ExtendedPrice = line.ExtendedAmount.Value;
                    ret.ExtendedPrice = line.ExtendedAmount.Value;
                }

                if (line.TotalAmount != null)
                {
                    if (ret.QuotingInfo == null)
                        ret.QuotingInfo = new QuotingInfoType();
                    ret.QuotingInfo.TotalPrice = line.TotalAmount.Value;
                } 
          
                // PLInfo is attached only when a price value created QuotingInfo above;
                // QuotingInfo created later only by discounts or allowances has no PLInfo.
                if (ret.QuotingInfo != null)
                {
                    ret.QuotingInfo.PLInfo = pl;
                }
            }

            // Only the first payment term's discounts are read, and a discount is kept only when
            // one of its Type entries carries the expected listName.
            var pInfo = line.PaymentTerm != null ? line.PaymentTerm.FirstOrDefault() : null;
            if (pInfo != null && pInfo.Discount != null)
            {
                foreach (var di in pInfo.Discount)
                {
                    var dt = (di.Type != null ? di.Type.Where(cur => cur.listName == "CiscoDiscountType").FirstOrDefault() : null);
                    if (dt != null)
                    {
                        string szName = dt.Value;
                        // A decimal amount is formatted with en-US culture so the separator is a
                        // dot, e.g. 12.5m becomes "12.5". A string is kept as it is, and anything
                        // else, or an empty result, becomes "0".
                        string szValue = (di.Item1 is decimal ? ((decimal)di.Item1).ToString(new CultureInfo("en-US")) : (di.Item1 as string));
                        if (string.IsNullOrEmpty(szValue))
                            szValue = "0";
                        if (ret.QuotingInfo == null)
                            ret.QuotingInfo = new QuotingInfoType();

                        if (ret.QuotingInfo.Discounts == null)
                            ret.QuotingInfo.Discounts = new List<DiscountInfoType>();
                        ret.QuotingInfo.Discounts.Add(new DiscountInfoType() { Name = szName, Value = szValue });
                    }
                }
            }
            if (line.Allowance != null)
            {
                foreach (var ai in line.Allowance)
                {
                    // An allowance needs both a Type and an Amount; its name is the first Type's
                    // value and its currency the amount's currencyID.
                    var td = (ai.Type != null ? ai.Type.FirstOrDefault() : null);
                    if (td != null && ai.Amount != null)
                    {
                        if (ret.QuotingInfo == null)
                            ret.QuotingInfo = new QuotingInfoType();
                        if (ret.QuotingInfo.Allowances == null)
                            ret.QuotingInfo.Allowances = new List<AllowanceInfoType>();
                        ret.QuotingInfo.Allowances.Add(new AllowanceInfoType() { Name = td.Value, Currency = ai.Amount.currencyID, Value = ai.Amount.Value });
                    }
                }
            }
        }
        /// <summary>
        /// Finds the first party whose category (when bByCategory is true) or role equals key, then
        /// reads its first Location's first Address. Returns null unless that address has a
        /// non-empty country code.
        /// </summary>
        public static BeldeTia.Contract.CCWLocation ParseCCWLocation(IEnumerable<BeldeTia.OAGI3.PartyType> parties,
                                                                            bool bByCategory,
                                                                            string key)
        {
            var pType = parties != null ? (bByCategory ? parties.Where(cur => cur.category == key).FirstOrDefault() : parties.Where(cur => cur.role == key).FirstOrDefault()) : null;
            OAGI3.AddressType addr = null;
            if (pType != null && pType.Location != null)
            {
                var lt = pType.Location.FirstOrDefault();
                if (lt != null && lt.Address != null)
                {
                    addr = lt.Address.FirstOrDefault();
                }
            }
            if (addr == null || addr.CountryCode == null || String.IsNullOrEmpty(addr.CountryCode.Value))
                return null;
            // LocationType is always InstallType, even when the caller looks up the End Customer
            // party.
            return new BeldeTia.Contract.CCWLocation()
            {
                LocationType = BeldeTia.Contract.CCWLocationType.InstallType,
                CountryCode = addr.CountryCode.Value,
                StateOrProvince = addr.CountrySubDivisionCode != null && addr.CountrySubDivisionCode.FirstOrDefault() != null ? addr.CountrySubDivisionCode.FirstOrDefault().Value : null,
                City = (addr.CityName != null && !String.IsNullOrEmpty(addr.CityName.Value) ? addr.CityName.Value : null),
                Street1 = (addr.Items != null && addr.Items.FirstOrDefault() != null && addr.Items.FirstOrDefault().Value != null ? addr.Items.FirstOrDefault().Value : null),
                ZipCode = (addr.PostalCode != null && addr.PostalCode.Value != null ? addr.PostalCode.Value : null)
            };
        }
    }
}
