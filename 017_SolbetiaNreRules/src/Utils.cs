/*
 * Static helpers shared by the rules. They format the min, max, compatibility, dependency, factor
 * and quantity error texts. They build CandidateOption values whose precomputed ignore list and
 * parent candidates are later turned into add-list entries by AppendToAddList. They also look up
 * units of measure, from config maps or product properties via Device.GetPropertiesForProductID,
 * and compute quantity totals that convert monthly quantities of yearly library items into years.
 */
using ElterixAPI;
using NreAPI;
using Solbetia.NreRules.Locators;
using Solbetia.NreRules.Rules;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.NreRules
{
    public class Utils
    {
        /// <summary>
        /// Compares by joining each sequence with ":", so order and duplicates matter. For example,
        /// {1,2} vs {2,1} is false. Two nulls are equal, one null is not equal to anything, and two
        /// empty sequences are equal.
        /// </summary>
        public static bool IsEqual(IEnumerable<int> list1, IEnumerable<int> list2)
        {
            if (list1 == null && list2 == null)
            {
                return true;
            }
            if (list1 == null || list2 == null)
            {
                return false;
            }
            string s1 = string.Join(":", list1);
            string s2 = string.Join(":", list2);
            return s1 == s2;

        }

        /// <summary>
        /// The shortfall is printed as Qty - existQty. For example, Qty 5 and existQty 3 give "2
        /// items must be added".
        /// </summary>
        public static string GetErrorMessageMinRule(int Qty, int existQty, string groupName)
        {
            return string.Format("{0} items of {1} are required. {2} items must be added.", Qty, groupName, (Qty - existQty));
        }
        /// <summary>
        /// The excess is existQty - Qty. For example, a limit of 4 with 6 existing gives "2 items
        /// must be removed". The month variant below uses the same arithmetic.
        /// </summary>
        public static string GetErrorMessageForMaxRule(int Qty, int existQty, string groupName)
        {
            return string.Format("No more than {0} items of {1} can exist in the device tree. {2} items must be removed.", Qty, groupName, (existQty - Qty));
        }
        public static string GetErrorMessageForMaxRuleInMonth(int Qty, int existQty, string groupName)
        {
            return string.Format("No more than {0} items in Month of {1} can exist in the device tree. {2} items must be removed.", Qty, groupName, (existQty - Qty));
        }

        /// <summary>
        /// When groupName is null or empty, the device name is used as the limit's label as well.
        /// </summary>
        public static string GetOptionErrorForMaxRule(Device device, string groupName)
        {
            return string.Format("Option {0} could not be added, limit of {1} items will be exceeded.", device.Name, string.IsNullOrEmpty(groupName) ? device.Name : groupName);
        }

        public static string GetNVCErrorMessage(string conditionGroupName, string afferctedErrorMessage)
        {
            return string.Format("{0} items are not compatible with {1} items.", conditionGroupName, afferctedErrorMessage);
        }

        public static string GetOptionNVCErrorMessage(string name1, string name2)
        {
            return string.Format("Option {0} is not compatible with {1} items.", name1, name2);
        }

        public static string GetMaxForDependencyErrorMessage(int Maximum, string affectedGroupName, string conditiondGroupName)
        {
            return string.Format("No more than {0} items of {1} can be selected with {2} items.", Maximum, affectedGroupName, conditiondGroupName);
        }

        public static string GetMinForDependencyErrorMessage(string affectedGroupName, string conditionGroupName)
        {
            return string.Format("{0} items must be selected with {1} items.", affectedGroupName, conditionGroupName);
        }


        /// <summary>
        /// A factor of 1 uses the wording without the multiplier. Any other value, including 0 or
        /// negatives, is printed as the factor.
        /// </summary>
        public static string GetFactorErrorMessage(int factor, string conditiondGroupName, string affectedGroupName)
        {
            string msg = null;
            if (factor == 1)
            {
                msg = string.Format("Number of {0} items must be the equal to number of {1} items.", conditiondGroupName, affectedGroupName);
            }
            else
            {
                msg = string.Format("Number of {0} items must be equal to number of {1} items multiplied by {2} factor.", conditiondGroupName, affectedGroupName, factor);
            }

            return msg;
        }


        /// <summary>
        /// Allowed values are comma-joined without spaces. For example, [1,2,4] prints as "1,2,4".
        /// </summary>
        public static string GetMatchQtyMsg(string productName, IEnumerable<int> allowedList)
        {
            return string.Format("Quantity of {0} could be one of {1} values only.", productName, string.Join(",", allowedList.Select(cur=>cur.ToString())));

        }
        public static string GetSingleProductErrorMsg(string groupName)
        {
            return "Only one kind of product for " + groupName + " could be selected.";
        }

        /// <summary>
        /// Splits productIds into ids marked ignored (ignoreList) and the remaining distinct ids
        /// mapped to their GetQuantityParent result. Ids for which that lookup returns null are
        /// dropped from the map. When productIds is null, all three computed fields are null and
        /// ShouldBeIgnored is false.
        /// </summary>
        public static CandidateOption CreateCandidateOption(Device dev, IEnumerable<int> productIds, IEnumerable<int> itemPath)
        {
            HashSet<int> ignoreList = productIds != null ? new HashSet<int>(productIds.Where(cur => SearchComponentHelper.ShouldBeIgnored(cur))) : null;
            var newParentCandidares = productIds != null ? productIds.Where(cur => ignoreList == null || !ignoreList.Contains(cur)).Distinct().Select(cur => new { prodId = cur, info = SearchComponentHelper.GetQuantityParent(dev, cur, itemPath) })
                .Where(cur => cur.info != null).ToDictionary(cur => cur.prodId, cur => cur.info) : null;
            // ShouldBeIgnored is true only for a non-empty list in which every id is ignored. In
            // that case ignoreList is non-null, because productIds being non-null was checked
            // first.
            var shouldBeIgnored = productIds != null && productIds.Any() && productIds.All(cur => ignoreList.Contains(cur));
            return new CandidateOption() { ComponentProductIds = productIds, ShouldBeIgnored = shouldBeIgnored, IgnoreList = ignoreList, ItemPath = itemPath, newParentCandidates = newParentCandidares };
        }


        /// <summary>
        /// Resets both ref outputs, then classifies each non-ignored product id. Ids with no parent
        /// candidate attach to dev along co.ItemPath with qty. Ids whose candidate has AttachTo
        /// attach there along the candidate's Path. Ids whose candidate lacks AttachTo but has a
        /// non-zero ProductID add that ProductID, with quantity 1 and no path, as a "without
        /// parent" alternative.
        /// </summary>
        public static void AppendToAddList(Rule rule, Device dev, IEnumerable<CandidateOption> coList, int qty, int? prodId, bool bIsReadOnly, ref string additionalErrorMsg, ref bool canBeIgnored)
        {
            additionalErrorMsg = null;
            canBeIgnored = false;
            var pathesWithParent = new List<Tuple<Device, int, IEnumerable<int>, int>>();
            var pathesWithoutParent = new List<Tuple<Device, int, IEnumerable<int>, int>>();
            if (coList != null)
            {
                foreach (var co in coList)
                {
                    if (co.ComponentProductIds != null)
                    {
                        foreach (int productID in co.ComponentProductIds)
                        {
                            if (co.IgnoreList == null || !co.IgnoreList.Contains(productID))
                            {
                                if (co.newParentCandidates == null || !co.newParentCandidates.ContainsKey(productID))
                                {
                                    pathesWithParent.Add(new Tuple<Device, int, IEnumerable<int>, int>(dev, productID, co.ItemPath, qty));
                                }

                                else
                                {
                                    ParentCandidate gp = null;
                                    co.newParentCandidates.TryGetValue(productID, out gp);
                                    if (gp != null)
                                    {
                                        if (gp.AttachTo != null)
                                        {
                                            pathesWithParent.Add(new Tuple<Device, int, IEnumerable<int>, int>(gp.AttachTo, productID, gp.Path, qty));
                                        }
                                        else if (gp.ProductID != 0)
                                        {
                                            pathesWithoutParent.Add(new Tuple<Device, int, IEnumerable<int>, int>(dev, gp.ProductID, null, 1));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Entries with a parent take precedence. When any exist, only they are added, filtered
            // by prodId when it is given, and all "without parent" alternatives are discarded.
            if (pathesWithParent.Any())
            {

                foreach (var p in pathesWithParent)
                {
                    if (prodId == null || (prodId.Value == p.Item2))
                    {
                        rule.AppendToAddList(p.Item1, p.Item2, p.Item3, p.Item4, bIsReadOnly);
                    }
                }
            }
            else
            {
                foreach (var p in pathesWithoutParent)
                {
                    // If an alternative's product id is in the context's minQtyProductID, the
                    // method returns at once with canBeIgnored set. Alternatives appended before
                    // it remain in the add list, and no additional message is set.
                    if (rule is RuleBase && (rule as RuleBase).ruleContext != null && (rule as RuleBase).ruleContext.minQtyProductID.Contains(p.Item2))
                    {
                        canBeIgnored = true;
                        return;
                    }
                    else
                    {
                        // Alternatives are always added as not read-only, whatever bIsReadOnly
                        // says.
                        rule.AppendToAddList(p.Item1, p.Item2, p.Item3, p.Item4, false);
                    }
                }
                if (pathesWithoutParent.Any())
                {
                    additionalErrorMsg = "At least one product from the list should be added.";
                }
            }
        }

        /// <summary>
        /// Yields a product id only for a single-product locator whose existing items all share one
        /// id. For example, ids 7,7,7 give 7, while 7,8, an empty list or a null locator give null.
        /// </summary>
        public static int? GetExistingProductIDForSingleProduct(List<Device> existingItems, Locators.IComponentLocator locator)
        {
            int? existingProductId = null;
            if (existingItems != null && existingItems.Any() && locator != null && locator.IsSingleProduct)
            {
                var pIDs = existingItems.Select(cur => cur.ProductID).Distinct().ToArray();
                if (pIDs.Count() == 1)
                {
                    existingProductId = pIDs.FirstOrDefault();
                }
            }
            return existingProductId;
        }
        /// <summary>
        /// Requests only the Name property and returns the first value, or null when nothing comes
        /// back.
        /// </summary>
        private static string GetProductName(int id)
        {
            Dictionary<string, string> props = Device.GetPropertiesForProductID(new List<string>() { "Name" }, id);
            if (props == null || !props.Any())
            {
                return null;
            }
            return props.FirstOrDefault().Value;
        }

        /// <summary>
        /// Treats the last id in itemPath as the option class. The presence of any returned
        /// property, not its value, makes the result true.
        /// </summary>
        public static bool IsSingleOC(IEnumerable<int> itemPath)
        {
            if (itemPath == null || !itemPath.Any())
            {
                return false;
            }
            var ocId = itemPath.LastOrDefault();
            Dictionary<string, string> props = Device.GetPropertiesForProductID(new List<string>() { "ElterixIsSingleProductOC" }, ocId);
            return props != null && props.Any();
        }



        /// <summary>
        /// QtyPerUOM sums Int32Quantity per non-empty UOM. For example, nodes "EA" qty 2 and "EA"
        /// qty 3 give EA:5. UOMsPerIds lists every node's UOM per product id, including null or
        /// empty ones. The projection is lazy, so GetUom runs again for each grouping.
        /// </summary>
        public static UOMStatistics GetOMStatistics(IEnumerable<NreAPI.Device> nodes)
        {
            var listOfQtyPerUom = nodes.Select(cur =>
            {
                var node = cur;
                return new { uom = GetUom(cur), node = cur };
            });

            return new UOMStatistics() {
                 QtyPerUOM = listOfQtyPerUom.Where(cur => !string.IsNullOrEmpty(cur.uom)).GroupBy(cur=>cur.uom).ToDictionary(cur=>cur.Key,cur=>cur.Sum(cur1=>cur1.node.Int32Quantity)),
                UOMsPerIds = listOfQtyPerUom != null ? listOfQtyPerUom.GroupBy(cur => cur.node.ProductID).ToDictionary(cur => cur.Key, cur => cur.Select(cur1=>GetUom(cur1.node))) : null
            };
        }

        public static string  GetUom(NreAPI.Device cur)
        {
            return cur.ElterixUnitOfMeasure;
        }
        /// <summary>
        /// A non-empty UOM from the config map wins. Otherwise the product's ElterixUnitOfMeasure
        /// property is read, and null is returned when neither source has one.
        /// </summary>
        public static string GetUom(int id, Dictionary<int, IEnumerable<string>> uomPerIdFromConfig)
        {
            if (uomPerIdFromConfig != null)
            {
                IEnumerable<string> uoms = null;
                if (uomPerIdFromConfig.TryGetValue(id,out uoms) && uoms != null)
                {
                    var val = uoms.FirstOrDefault(cur=>!string.IsNullOrEmpty(cur));
                    if (!string.IsNullOrEmpty(val))
                    {
                        return val;
                    }
                }
            }
            Dictionary<string, string> props = Device.GetPropertiesForProductID(new List<string>() { "ElterixUnitOfMeasure" }, id);
            if (props == null || !props.Any())
            {
                return null;
            }
            return props.FirstOrDefault().Value;
        }

        /// <summary>
        /// Keeps only ids whose UOM, resolved through GetUom, equals UOM, so a null UOM keeps ids
        /// with no unit. ShouldBeIgnored, IgnoreList and newParentCandidates are copied unchanged,
        /// not recomputed for the narrower list.
        /// </summary>
        public static CandidateOption FilterUom(CandidateOption src, Dictionary<int, IEnumerable<string>> uomPerId, string UOM)
        {
            var newCo = new CandidateOption() { ItemPath = src.ItemPath,  ComponentProductIds = src.ComponentProductIds?.Where(cur => GetUom(cur, uomPerId) == UOM)?.ToList() };
            newCo.ShouldBeIgnored = src.ShouldBeIgnored;
            newCo.IgnoreList = src.IgnoreList;
            newCo.newParentCandidates = src.newParentCandidates;
            return newCo;
        }

        /// <summary>
        /// Returns null for null input. Otherwise it flattens every candidate's ids, keeping
        /// duplicates.
        /// </summary>
        public static IEnumerable<int> ColectProductIds(IEnumerable<CandidateOption> candiates)
        {
            return candiates?.Where(cur => cur.ComponentProductIds != null).SelectMany(cur => cur.ComponentProductIds);
        }

        public static bool HasProdIds(IEnumerable<CandidateOption> candiates)
        {
            var ids = Utils.ColectProductIds(candiates);
            if (ids == null)
            {
                return false;
            }
            return ids.Any();
        }


        public  static IEnumerable<QtyInfoNode> GetQtyInfo(List<Device> deviceList, IEnumerable<Device> nodes)
        {
            if (nodes != null)
            {
                if (deviceList != null)
                {
                    // The nodes are appended to the caller's list as a side effect. If deviceList
                    // is null while nodes is non-null, the nodes alone are used.
                    deviceList.AddRange(nodes);
                }
                // The projection is lazy, so each enumeration of the result calls GenertateQtyInfo
                // again on every device.
                return (deviceList ?? nodes).Select(cur => GenertateQtyInfo(cur));
            }
            // A null nodes argument yields null even when deviceList has items.
            return null;
        }

        /// <summary>
        /// UOM and LIBUOM are filled through ref by GetElterixUnitOfMeasure. Qty is the device's
        /// Int32Quantity.
        /// </summary>
        public static QtyInfoNode GenertateQtyInfo(Device cur)
        {
            string UOM = null;
            string LIBUOM = null;
            cur.GetElterixUnitOfMeasure(ref UOM, ref LIBUOM);
            return new QtyInfoNode() { Node = cur, Qty = cur.Int32Quantity,  UOM = UOM, LIBUOM = LIBUOM };
        }

        public static QtyInfoTotal GetQtyInfoTotal(IComponentLocator locator, Device thisDevice, List<Device> deviceList)
        {
            var qtyInfoTotalResult = new QtyInfoTotal() { DoubleQty = 0, Int32Qty = 0 };
            var qtyList = locator != null ? locator.GetQtyInfo(thisDevice, deviceList) : null;
            if (qtyList != null && qtyList.Any())
            {
                
                // Items with library unit "YR" but instance unit "MTH" are counted in months and
                // are converted to years below.
                List<QtyInfoNode> libYearInstMonth = qtyList.Where(cur => cur.LIBUOM != null && cur.LIBUOM == "YR" && cur.UOM != null && cur.UOM == "MTH").ToList();
                if (libYearInstMonth.Any())
                {
                    // For example, monthly quantities 10 and 8 sum to 18, giving DoubleQty 1.5,
                    // Int32Qty 1 (integer division truncates) and Int32QtyInMonth 18.
                    qtyInfoTotalResult.DoubleQty = libYearInstMonth.Sum(cur => cur.Qty) * 1.0 / 12.0;
                    qtyInfoTotalResult.Int32Qty = libYearInstMonth.Sum(cur => cur.Qty) / 12;
                    qtyInfoTotalResult.Int32QtyInMonth = libYearInstMonth.Sum(cur => cur.Qty);
                    qtyInfoTotalResult.LibYearInstMonth = libYearInstMonth;
                }

                // The remaining items are separated by Node.Index, so any item sharing an index
                // with a monthly item is excluded from the originl list too.
                IEnumerable<int> libYearInstMonthIndexes = libYearInstMonth.Select(cur => cur.Node.Index);
                var originlList = qtyList.Where(cur => !libYearInstMonthIndexes.Contains(cur.Node.Index));
                if (originlList.Any())
                {
                    qtyInfoTotalResult.OriginlList = originlList;
                    qtyInfoTotalResult.DoubleQty  = qtyInfoTotalResult.DoubleQty + originlList.Sum(cur => cur.Qty);
                    qtyInfoTotalResult.Int32Qty = qtyInfoTotalResult.Int32Qty + originlList.Sum(cur => cur.Qty);
                    // Other items are added to the year totals as-is. The month total grows by
                    // their quantity × 12 only when monthly items were present. For example, 18
                    // months plus one item of qty 2 gives 42. Otherwise Int32QtyInMonth keeps its
                    // initial value.
                    if (qtyInfoTotalResult.Int32QtyInMonth > 0)
                    {
                        qtyInfoTotalResult.Int32QtyInMonth = qtyInfoTotalResult.Int32QtyInMonth + originlList.Sum(cur => cur.Qty) * 12;
                    }
                }
                
            }
            return qtyInfoTotalResult;
        }

        /// <summary>
        /// True for null or for a sequence with no elements.
        /// </summary>
        public static bool IsNullOrEmpty<T>(IEnumerable<T> col)
        {
            return col == null || !col.Any();
        }
    }
}
