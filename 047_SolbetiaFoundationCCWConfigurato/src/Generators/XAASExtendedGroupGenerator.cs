/*
 * Builds the option-group models for subscription-style ("xaas") product elements from the
 * configurator XML. It reads terms, billing model, start and end dates and service country into
 * terms-and-payment groups, and maps question and option elements to child groups whose UI
 * behaviour comes from their control and template types. XML lookups use mixed namespaces:
 * xaasterms is in urn:q1fy16, billingModel in urn:q4fy15, and terms, startdate, enddate and the
 * values children have no namespace. Dates are parsed and formatted with the en-US culture, so
 * numeric dates are read month first. Term strings are normalised by FixTermStr, which is shared
 * by the header update and the subscription generator.
 */
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    internal class XAASExtendedGroupGenerator : OptionalGroupGenerator
    {
        /// <summary>
        /// Accepts either the xaasterms element itself or a parent that holds it, and always
        /// returns a group. When no xaasterms element is found, the group carries only its
        /// description and identifier.
        /// </summary>
        public static XAASExtendedOptionGroup GenerateTermsAndPayment(ConfigurationEnvelop envelop, XElement elem, CCWXMLParser parser)
        {
            XAASExtendedOptionGroup result = new XAASExtendedOptionGroup
            {
                Description = "Terms and Payments",
                OriginalItem = CCWIDToXMLService.GetItemIdentifyer(elem),
                MainType = MainExtendedOptionalGroupType.XAASExtendedOptionGroup
            };
            XNamespace q1fy16NS = (XNamespace)"urn:q1fy16";
            XElement xaasTerms = ((elem.Name?.LocalName == "xaasterms") ? elem : elem.Element(q1fy16NS + "xaasterms"));
            if (xaasTerms != null)
            {
                XNamespace q4fy15NS = (XNamespace)"urn:q4fy15";
                XElement terms = xaasTerms.Element("terms");
                string initialTermsQtyVal = null;
                string autoRenewQtyVal = null;
                string billingModelQtyVal = null;
                // The ref arguments return the raw selected attribute values; only the
                // initial-term value is used afterwards, to derive the disclaimers.
                result.InitialTerm = CreateComboExtendedGroup(terms?.Element("initial"), "Initial Term", " Months", ref initialTermsQtyVal);
                result.AutoRenewalTerm = CreateComboExtendedGroup(terms?.Element("renewal"), "Auto Renewal Term", " Months", ref autoRenewQtyVal, "Do Not Auto Renew");
                result.BillingModel = CreateComboExtendedGroup(terms?.Element(q4fy15NS + "billingModel"), "Billing Model", null, ref billingModelQtyVal);
                XElement startdate = xaasTerms.Element("startdate");
                if (startdate != null)
                {
                    DateTime? requestedTime = ParseDateTime(startdate?.Attribute("requested")?.Value);
                    // Defaults fill gaps in the start-date window. A missing or unparseable
                    // requested date becomes now plus three days, From falls back to the requested
                    // date, and To falls back to requested plus 365 days.
                    DateTime requested = (requestedTime.HasValue ? requestedTime.Value : (DateTime.Now + new TimeSpan(3, 0, 0, 0)));
                    DateTime? fromTime = ParseDateTime(startdate?.Attribute("from")?.Value);
                    DateTime? toTime = ParseDateTime(startdate?.Attribute("to")?.Value);
                    result.RequestedStartDate = new DateTimeEntity
                    {
                        OriginalItem = CCWIDToXMLService.GetItemIdentifyer(startdate),
                        Value = requested,
                        From = (fromTime.HasValue ? fromTime.Value : requested),
                        To = (toTime.HasValue ? toTime.Value : (requested + new TimeSpan(365, 0, 0, 0)))
                    };
                    // Disclaimers are only produced for whole-year initial terms. For example,
                    // requested 15 March 2024 with initial term 24 gives derCount 2, a renewal on
                    // 15 March 2026 and an initial-term end of 14 March 2026. A term of 18 months
                    // leaves 6 as the remainder and produces no disclaimer.
                    if (!string.IsNullOrEmpty(initialTermsQtyVal) && int.TryParse(initialTermsQtyVal, out var derVal))
                    {
                        int derCount = derVal / 12;
                        if (derVal % 12 == 0)
                        {
                            DateTime renewalDate = GetRenewalDate(requested, derCount);
                            DateTime initialTermEndDate = renewalDate - new TimeSpan(1, 0, 0, 0);
                            result.InitialTermDisclaimer = "Initial Term ends on " + XAASDateTimeToString(initialTermEndDate);
                            bool showRenewalDisclaimer = true;
                            // The renewal disclaimer is hidden only when the renewal element
                            // exists and its selected value is exactly "0" (Do Not Auto Renew);
                            // with no renewal element it is still shown.
                            if (terms?.Element("renewal") != null)
                            {
                                showRenewalDisclaimer = terms?.Element("renewal")?.Attribute("selected")?.Value != "0";
                            }
                            if (showRenewalDisclaimer)
                            {
                                result.AutoRenewalTermDisclaimer = "Auto Renewal Term begins on " + XAASDateTimeToString(renewalDate);
                            }
                        }
                    }
                }
                // An empty or missing description leaves ServiceToCountry untouched instead of
                // overwriting it with an empty value.
                string serviceToCountryVal = xaasTerms.Element("servicetocountry")?.Attribute("description")?.Value;
                if (!string.IsNullOrEmpty(serviceToCountryVal))
                {
                    result.ServiceToCountry = serviceToCountryVal;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies the selected initial term and billing model from the terms element into the
        /// header token, skipping any value that is empty or missing. The initial term goes through
        /// FixTermStr and gets " Months" appended, so "12.5" is stored as "12.50 Months".
        /// </summary>
        public static void UpdateXAASHeaderInfo(XElement xaas, BaseToken token)
        {
            XElement xaasTerms = xaas.Element("terms");
            string initialTermsStr = FixTermStr(xaasTerms?.Element("initial")?.Attribute("selected")?.Value);
            XNamespace q4fy15NS = (XNamespace)"urn:q4fy15";
            string billingModelStr = xaasTerms?.Element(q4fy15NS + "billingModel")?.Attribute("selected")?.Value;
            if (!string.IsNullOrEmpty(initialTermsStr))
            {
                token.SetValue("Initial Term", initialTermsStr + " Months", bNoDuplicate: true);
            }
            if (!string.IsNullOrEmpty(billingModelStr))
            {
                token.SetValue("Billing Model", billingModelStr, bNoDuplicate: true);
            }
        }

        /// <summary>
        /// Produces dates such as "14 March 2026" with English month names, whatever the current
        /// culture.
        /// </summary>
        private static string XAASDateTimeToString(DateTime? dt)
        {
            return dt.Value.ToString("dd MMMM yyyy", new CultureInfo("en-US"));
        }

        /// <summary>
        /// Adds whole years while keeping the month and day. A 29 February start always maps to 28
        /// February of the target year, which avoids an invalid date in non-leap years.
        /// </summary>
        private static DateTime GetRenewalDate(DateTime defaultVal, int years)
        {
            if (defaultVal.Month != 2 || defaultVal.Day != 29)
            {
                return new DateTime(defaultVal.Year + years, defaultVal.Month, defaultVal.Day);
            }
            return new DateTime(defaultVal.Year + years, 2, 28);
        }

        /// <summary>
        /// Parses with en-US rules, so "03/04/2024" is 4 March. A null or unparseable value gives
        /// null, and callers treat that as "not supplied".
        /// </summary>
        private static DateTime? ParseDateTime(string val)
        {
            CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");
            System.Globalization.DateTimeStyles dtStyle = DateTimeStyles.None;
            if (val != null && DateTime.TryParse(val, ci, dtStyle, out var newVal))
            {
                return newVal;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the element is missing. Qty, MinRangeValue and MaxRangeValue are set
        /// only when the matching attribute parses as an int. QtyStr always keeps the raw selected
        /// text, so "12.5" leaves Qty unset but QtyStr as "12.5".
        /// </summary>
        private static RangedEntity CreateRangedExtendedGroup(XElement elem, string description)
        {
            if (elem == null)
            {
                return null;
            }
            ItemIdentifier item = CCWIDToXMLService.GetItemIdentifyer(elem);
            string valStr = elem.Attribute("selected")?.Value;
            string minStr = elem.Attribute("min")?.Value;
            string maxStr = elem.Attribute("max")?.Value;
            RangedEntity result = new RangedEntity
            {
                OriginalItem = item
            };
            if (valStr != null)
            {
                if (int.TryParse(valStr, out var val))
                {
                    result.Qty = val;
                }
            }
            result.QtyStr = valStr;
            int rangeVal;
            if (minStr != null)
            {
                if (int.TryParse(minStr, out rangeVal))
                {
                    result.MinRangeValue = rangeVal;
                }
            }
            if (maxStr != null)
            {
                if (int.TryParse(maxStr, out rangeVal))
                {
                    result.MaxRangeValue = rangeVal;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a dropdown-style group from the element's values children and writes the raw
        /// selected attribute into selectedVal, even when it is null. The option whose text equals
        /// the selected value gets Qty 1 and every other option gets 0. With postfix " Months" and
        /// a zero disclaimer, values 12 and 0 are shown as "12 Months" and "Do Not Auto Renew".
        /// </summary>
        private static ExtendedOptionalGroup CreateComboExtendedGroup(XElement elem, string description, string postfix, ref string selectedVal, string zeroDisclaimer = null)
        {
            if (elem == null)
            {
                return null;
            }
            ItemIdentifier item = CCWIDToXMLService.GetItemIdentifyer(elem);
            string valStr = elem.Attribute("selected")?.Value;
            selectedVal = valStr;
            List<Option> opts = (from cur in elem.Elements("values")
                                 where cur.Value != null
                                 select new Option
                                 {
                                     OriginalItem = CCWIDToXMLService.GetItemIdentifyer(cur),
                                     ProductName = ((!string.IsNullOrEmpty(zeroDisclaimer) && cur.Value == "0") ? zeroDisclaimer : ((!string.IsNullOrEmpty(postfix)) ? (cur.Value + postfix) : cur.Value)),
                                     Qty = ((cur.Value == valStr) ? 1 : 0)
                                 }).ToList();
            return new ExtendedOptionalGroup
            {
                Options = opts,
                OriginalItem = item,
                Description = description,
                Name = description
            };
        }

        /// <summary>
        /// Always returns a group of kind Guided. Each question or option element returned by
        /// GetOptionGroups becomes a child only if its control and template types map to a known
        /// behaviour; unmapped elements are left out.
        /// </summary>
        public static ExtendedOptionalGroup Generate(ConfigurationEnvelop envelop, XElement elem, CCWXMLParser parser)
        {
            ExtendedOptionalGroup result = new ExtendedOptionalGroup
            {
                Description = GetDescriptionForItem(elem),
                OriginalItem = CCWIDToXMLService.GetItemIdentifyer(elem),
                Children = new List<ExtendedOptionalGroup>(),
                MainType = MainExtendedOptionalGroupType.Guided
            };
            IEnumerable<XElement> optGroups = ((elem != null) ? GetOptionGroups(elem) : null);
            if (optGroups != null)
            {
                foreach (XElement cu in optGroups)
                {
                    bool isSingleSelection = cu.IsSingleSelection();
                    XName elemName = cu.Name;
                    string controlType = cu.GetControlType();
                    string templateType = cu.GetTemplateType();
                    BehaviorType beh = BehaviorType.None;
                    // Questions are mapped by control type alone, except that the TEXTBOX_SIDEWAYS
                    // template also makes a numeric text box.
                    if (elemName == CCWXML.CoreTags.QUESTION)
                    {
                        if (controlType == "TEXTBOX" || templateType == "TEXTBOX_SIDEWAYS")
                        {
                            beh = BehaviorType.NumericTextBox;
                        }
                        else if (controlType == "RADIO")
                        {
                            beh = BehaviorType.RadioButton;
                        }
                        else if (controlType == "CHECKBOX")
                        {
                            beh = BehaviorType.CheckBox;
                        }
                    }
                    else if (elemName == CCWXML.CoreTags.OPTION)
                    {
                        // For options, the table templates decide between single and multi select,
                        // with or without quantities. Any other template starting with "TBL"
                        // (case-insensitive) matches no branch and is skipped. Templates that are
                        // absent or not table templates fall back to the same mapping used for
                        // questions.
                        if (templateType == "TBL_WITH_NO_QTY")
                        {
                            if (controlType == "RADIO")
                            {
                                beh = BehaviorType.SingleSelect;
                            }
                            else
                            {
                                beh = BehaviorType.MultiSelect;
                            }
                        }
                        else if (templateType == "TBL")
                        {
                            if (controlType == "RADIO")
                            {
                                beh = BehaviorType.SingleSelectQty;
                            }
                            else
                            {
                                beh = BehaviorType.MultiSelectQty;
                            }

                        }
                        else if (templateType == null || !templateType.StartsWith("TBL", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (controlType == "TEXTBOX" || templateType == "TEXTBOX_SIDEWAYS")
                            {
                                beh = BehaviorType.NumericTextBox;
                            }
                            else if (controlType == "RADIO")
                            {
                                beh = BehaviorType.RadioButton;
                            }
                            else if (controlType == "CHECKBOX")
                            {
                                beh = BehaviorType.CheckBox;
                            }
                        }
                    }
                    if (beh != BehaviorType.None)
                    {
                        // A numeric text box is read-only when any of its items has a system
                        // quantity above zero and a user quantity of zero.
                        ExtendedOptionalGroup sub = new ExtendedOptionalGroup
                        {
                            Description = GetDescriptionForItem(cu),
                            OriginalItem = CCWIDToXMLService.GetItemIdentifyer(cu),
                            IsSingleSelection = isSingleSelection,
                            Behavior = beh,
                            Options = OptionGenerator.Generate(envelop, cu, parser),
                            IsReadOnly = (
                        beh == BehaviorType.NumericTextBox &&
                        cu.Elements(CCWXML.CoreTags.ITEM).Any((XElement cur) => cur.GetSystemQty() > 0 && cur.GetUserQty() == 0)
                    ),
                            IsUsage = (cu.GetNamedValue("chargeType") == "Usage"),
                            UnitOfMeasure = cu.GetNamedValue("unitOfMeasure")
                        };
                        result.Children.Add(sub);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps the single guided group from Generate in a one-element list.
        /// </summary>
        public static List<ExtendedOptionalGroup> GenerateList(ConfigurationEnvelop envelop, XElement elem, CCWXMLParser parser)
        {
            ExtendedOptionalGroup exogroup = Generate(envelop, elem, parser);
            if (exogroup == null)
            {
                return null;
            }
            return new List<ExtendedOptionalGroup>
            {
                exogroup
            };
        }

        /// <summary>
        /// Returns null when no xaasterms element is found. It also returns null when the xaasterms
        /// element's grandparent is an option whose UI element is marked exclude.
        /// </summary>
        public static XAASSubscriptionExtendedOptionGroup GenerateTermsAndPaymentForSubscriptions(ConfigurationEnvelop envelop, XElement elem, CCWXMLParser parser, string disclaimer)
        {
            XNamespace q1fy16NS = (XNamespace)"urn:q1fy16";
            XElement xaasTerms = ((elem.Name?.LocalName == "xaasterms") ? elem : elem.Element(q1fy16NS + "xaasterms"));
            if (xaasTerms == null)
            {
                return null;
            }
            if (xaasTerms?.Parent?.Parent?.Name == CCWXML.CoreTags.OPTION)
            {
                if (xaasTerms?.Parent?.Parent?.Element(CCWXML.CoreTags.UI)?.Attribute(CCWXML.CoreTags.EXCLUDE)?.Value == CCWXML.CoreValues.TRUE)
                {
                    return null;
                }
            }
            XAASSubscriptionExtendedOptionGroup result = new XAASSubscriptionExtendedOptionGroup
            {
                Description = "Terms and Payments",
                OriginalItem = CCWIDToXMLService.GetItemIdentifyer(elem),
                MainType = MainExtendedOptionalGroupType.XAASSubscriptionExtendedOptionGroup
            };
            XNamespace q4fy15NS = (XNamespace)"urn:q4fy15";
            XElement terms = xaasTerms.Element("terms");
            string autoRenewQtyVal = null;
            string billingModelQtyVal = null;
            // Unlike the non-subscription path, the initial term here is a numeric range with min
            // and max bounds rather than a list of choices.
            result.InitialTerm = CreateRangedExtendedGroup(terms?.Element("initial"), "Initial Term");
            // CreateRangedExtendedGroup returns null when there is no "initial" term element.
            if (result.InitialTerm != null)
            {
                result.InitialTerm.IsEnabled = true;
            }
            result.AutoRenewalTerm = CreateComboExtendedGroup(terms?.Element("renewal"), "Auto Renewal Term", " Months", ref autoRenewQtyVal, "Do Not Auto Renew");
            result.BillingModel = CreateComboExtendedGroup(terms?.Element(q4fy15NS + "billingModel"), "Billing Model", null, ref billingModelQtyVal);
            XElement startdate = xaasTerms.Element("startdate");
            if (startdate != null)
            {
                DateTime? requestedTime = ParseDateTime(startdate?.Attribute("requested")?.Value);
                DateTime? fromTime = ParseDateTime(startdate?.Attribute("from")?.Value);
                DateTime? toTime = ParseDateTime(startdate?.Attribute("to")?.Value);
                // The date range is built only when both the start From and To parse. Without
                // them, no date range is set at all and the end date is not read.
                if (fromTime.HasValue && toTime.HasValue)
                {
                    ItemIdentifier dateRangeIdent = CCWIDToXMLService.GetItemIdentifyer(startdate);
                    // Start and end identifiers both take the content of the range identifier
                    // through CopyContentFrom, then are tagged with xaasDateRangeNode as
                    // "startdate" or "enddate" so the two entries can be told apart.
                    ItemIdentifier startDateIdent = new ItemIdentifier();
                    startDateIdent.CopyContentFrom(dateRangeIdent);
                    startDateIdent.SetValue("xaasDateRangeNode", "startdate", bNoDuplicate: true);
                    result.DateRange = new DateTimeRangeEntity
                    {
                        OriginalItem = dateRangeIdent,
                        StartDate = new DateTimeEntityEx
                        {
                            OriginalItem = startDateIdent,
                            From = fromTime.Value,
                            To = toTime.Value,
                            Value = ((!requestedTime.HasValue) ? default(DateTime) : requestedTime.Value),
                            ValueEnabled = requestedTime.HasValue
                        }
                    };
                    if (requestedTime.HasValue)
                    {
                        result.DateRange.StartDate.Value = requestedTime.Value;
                    }
                    XElement enddate = xaasTerms.Element("enddate");
                    DateTime? reqendTime = ParseDateTime(enddate?.Attribute("requested")?.Value);
                    DateTime? endfromTime = ParseDateTime(enddate?.Attribute("from")?.Value);
                    DateTime? endtoTime = ParseDateTime(enddate?.Attribute("to")?.Value);
                    // The end date needs both its From and To to parse; a requested end date alone
                    // is not enough.
                    if (endfromTime.HasValue && endtoTime.HasValue)
                    {
                        ItemIdentifier endDateIdent = new ItemIdentifier();
                        endDateIdent.CopyContentFrom(dateRangeIdent);
                        endDateIdent.SetValue("xaasDateRangeNode", "enddate", bNoDuplicate: true);
                        result.DateRange.EndtDate = new DateTimeEntityEx
                        {
                            OriginalItem = endDateIdent,
                            From = endfromTime.Value,
                            To = endtoTime.Value,
                            ValueEnabled = reqendTime.HasValue
                        };
                        // A requested end date makes the initial term non-editable, attaches the
                        // caller's warning disclaimer when one is given, and normalises the term's
                        // text through FixTermStr.
                        if (reqendTime.HasValue)
                        {
                            result.DateRange.EndtDate.Value = reqendTime.Value;
                            if (result.InitialTerm != null)
                            {
                                result.InitialTerm.IsEnabled = false;
                            }
                            if (!string.IsNullOrEmpty(disclaimer))
                            {
                                result.WarnDisclaimer = disclaimer;
                            }
                            if (result.InitialTerm != null)
                            {
                                result.InitialTerm.QtyStr = FixTermStr(result.InitialTerm.QtyStr);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Only strings containing a '.' are rewritten, to two decimals with en-US rules: "12.5"
        /// becomes "12.50" and "12" stays "12". Empty input, or text that cannot be converted, is
        /// returned unchanged.
        /// </summary>
        internal static string FixTermStr(string inStr)
        {
            if (string.IsNullOrEmpty(inStr))
            {
                return inStr;
            }
            if (inStr.IndexOf('.') < 0)
            {
                return inStr;
            }
            try
            {
                decimal dec = Convert.ToDecimal(inStr, new CultureInfo("en-US"));
                return dec.ToString("F2", new CultureInfo("en-US"));
            }
            catch { }
            return inStr;
        }
    }
}
