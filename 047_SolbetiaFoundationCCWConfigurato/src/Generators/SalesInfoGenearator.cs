/*
 * Turns the sales flags under a product element's set/attributes block (namespace urn:q3fy14) into
 * a list of tagged SalesInfo entries for the configurator. Each recognised flag adds at most one
 * entry, and entries always come in the order cp, vip, aeos, reman, nph. Missing input structure
 * gives null, and so does a block that yields no entries, so callers never receive an empty list.
 */
using Solbetia.Foundation.CCWConfigurator.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System.Collections.Generic;
using System.Xml.Linq;
using CoreValues = Solbetia.Foundation.CCWConfigurator.CCWXML.CoreValues;

namespace Solbetia.Foundation.CCWConfigurator.Generators
{
    public class SalesInfoGenearator
    {
        public static List<SalesInfo> Generate(XElement elem)
        {
            if (elem == null)
            {
                return null;
            }
            // Without a name the entries could not be tagged, so the whole element is rejected
            // rather than producing partial results.
            string name = elem.GetName();
            if (name == null)
            {
                return null;
            }
            // Stays null through the early returns, so a missing set or attributes block also
            // yields null.
            List<SalesInfo> salesInfo = null;
            XElement set = elem.Element((XName)"set");
            if (set == null)
            {
                return salesInfo;
            }
            XNamespace q3fy14NS = (XNamespace)"urn:q3fy14";
            XElement attributes = set.Element(q3fy14NS + "attributes");
            if (attributes == null)
            {
                return salesInfo;
            }
            XElement compExclusion = attributes.Element(q3fy14NS + "cp");
            if (salesInfo == null)
            {
                salesInfo = new List<SalesInfo>();
            }
            // The cp entry carries no metadata; its presence alone marks the flag.
            if (compExclusion != null && compExclusion.Value == CoreValues.TRUE)
            {
                salesInfo.Add(new SalesInfo
                {
                    Name = "cp"
                });
            }
            XElement vipprog = attributes.Element(q3fy14NS + "vipprogram");
            XElement aeosFlag;
            XElement eosDate;
            XElement replacementPid;
            XElement referenceSku;
            XElement nphFlag;
            // Any non-empty vipprogram value counts, and that value is stored verbatim in the
            // entry's metadata.
            if (vipprog != null && !string.IsNullOrEmpty(vipprog.Value))
            {
                SalesInfo vip = new SalesInfo
                {
                    Name = "vip",
                    Metadata = new BaseToken()
                };
                vip.Metadata.SetValue("vipprogram", vipprog.Value, bNoDuplicate: true);
                vip.Metadata.SetValue("name", name, bNoDuplicate: true);
                salesInfo.Add(vip);
            }
            aeosFlag = attributes.Element(q3fy14NS + "aeos");
            eosDate = attributes.Element(q3fy14NS + "eosdate");
            replacementPid = attributes.Element(q3fy14NS + "replacementpid");
            // Both conditions are needed: an aeos flag without a non-empty eosdate adds nothing,
            // and replacementpid is only an optional extra on an entry that already qualifies.
            if (aeosFlag != null && aeosFlag.Value == CoreValues.TRUE && eosDate != null && !string.IsNullOrEmpty(eosDate.Value))
            {
                SalesInfo aeos = new SalesInfo
                {
                    Name = "aeos",
                    Metadata = new BaseToken()
                };
                aeos.Metadata.SetValue("eosdate", eosDate.Value, bNoDuplicate: true);
                aeos.Metadata.SetValue("name", name, bNoDuplicate: true);
                if (replacementPid != null && !string.IsNullOrEmpty(replacementPid.Value))
                {
                    aeos.Metadata.SetValue("replacementpid", replacementPid.Value, bNoDuplicate: true);
                }
                salesInfo.Add(aeos);
            }
            referenceSku = attributes.Element(q3fy14NS + "referencesku");
            // The reman entry needs both name and price inside referencesku to be non-empty; if
            // either is missing, the referencesku element is ignored.
            if (referenceSku != null)
            {
                XElement replacename = referenceSku.Element(q3fy14NS + "name");
                XElement replaceprice = referenceSku.Element(q3fy14NS + "price");
                if (replacename != null && !string.IsNullOrEmpty(replacename.Value) && replaceprice != null && !string.IsNullOrEmpty(replaceprice.Value))
                {
                    SalesInfo reman = new SalesInfo
                    {
                        Name = "reman",
                        Metadata = new BaseToken()
                    };
                    reman.Metadata.SetValue("replacename", replacename.Value, bNoDuplicate: true);
                    reman.Metadata.SetValue("price", replaceprice.Value, bNoDuplicate: true);
                    reman.Metadata.SetValue("name", name, bNoDuplicate: true);
                    salesInfo.Add(reman);
                }
            }
            nphFlag = attributes.Element(q3fy14NS + "nphflag");
            if (nphFlag != null)
            {
                XElement releasedate = attributes.Element(q3fy14NS + "nphreleasedate");
                // Unlike the other entries, nph stores only the release date and not the element
                // name.
                if (nphFlag != null && releasedate != null && nphFlag.Value == CoreValues.TRUE && !string.IsNullOrEmpty(releasedate.Value))
                {
                    SalesInfo nph = new SalesInfo
                    {
                        Name = "nph",
                        Metadata = new BaseToken()
                    };
                    nph.Metadata.SetValue("nphreleasedate", releasedate.Value, bNoDuplicate: true);
                    salesInfo.Add(nph);
                }
            }
            // An attributes block with none of the recognised flags set ends up here with zero
            // entries and is reported as null.
            if (salesInfo.Count <= 0)
            {
                return null;
            }
            return salesInfo;
        }
    }
}
