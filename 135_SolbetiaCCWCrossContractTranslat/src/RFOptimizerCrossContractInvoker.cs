/*
 * Replaces each configuration in a source item list with an optimized equivalent and validates the
 * result. RFOptimize splits the source into chunks with SplitPayLoad and runs RFReplacementSingle
 * on each selected chunk. RFReplacementSingle runs RFOptimizer on one chunk's CORE selections and
 * option tree, maps the responses to items, re-attaches copies of the source services and
 * validates them. OverideAndValidate merges optimized and untouched chunks into one list,
 * renumbers ids and validates it once. A shared ref cancel flag is passed down and checked before
 * and after the optimizer runs.
 */
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ProductType = BeldeTia.ProductType;

namespace Solbetia.CCWCrossContractTranslator
{
    /// <summary>
    /// Holds only static entry points; every method works on the collections passed in and keeps no
    /// fields.
    /// </summary>
    public class RFOptimizerCrossContractInvoker
    {
        /// <summary>
        /// RFReplacementSingle
        /// </summary>
        /// <param name="communicator"></param>
        /// <param name="param"></param>
        /// <param name="srcList">a single config# matching the order and warranty of the config item input</param>
        /// <param name="skuSelector"></param>
        /// <param name="progressMethod"></param>
        /// <param name="bCanceled"></param>
        /// <returns></returns>
        public static RFOptimizerResponse
            RFReplacementSingle(ICommunicator communicator, ConfigSetRequestParam param,
                IEnumerable<ConfigItem> srcList,
                Func<string, IEnumerable<string>> skuSelector,
                RFOptimizer.ProgressMethod progressMethod,
                ref bool bCanceled)
        {
            // The response carries the source chunk from the start, so every early return still
            // reports what was given; TargetList stays unset on those paths, which makes
            // RFOptimize drop the result.
            var ret = new RFOptimizerResponse()
            {
                SourceList = srcList,
            };
            // A cancel raised while handling an earlier chunk stops this one before any remote
            // call.
            if ( bCanceled)
            {
                ret.IsCanceled = true;
                return ret;
            }

            // The root is the item with ParentID 0; a chunk with no root, with XAAS info, or of
            // unknown product type is returned unoptimized.
            var root = srcList.FirstOrDefault(cur => cur.ParentID == 0);
            if (root == null || root.XAASInfo != null || root.ProductType == ProductType.Unknown)
                return ret;

            // The optimizer needs both the debug selections and the debug option tree text; if
            // either is empty there is nothing to parse into an XDocument.
            var rfResponse = Translator.ExtractCOREResponse(srcList, communicator, param);
            if (rfResponse == null || string.IsNullOrEmpty(rfResponse.DebugSelections) || string.IsNullOrEmpty(rfResponse.DebugOptionTree))
                return ret;
            int cntPending = 0;
            var rfOptimizerRes =
                new RFOptimizer().Optimize(communicator
                    , XDocument.Parse(rfResponse.DebugSelections)
                    , XDocument.Parse(rfResponse.DebugOptionTree), skuSelector, progressMethod, ref bCanceled, ref cntPending);

            // Optimize receives the flag by ref and may set it, so cancel is checked again after
            // the run.
            if (bCanceled)
            {
                ret.IsCanceled = true;
                return ret;
            }
            if ( rfOptimizerRes == null || rfOptimizerRes.ContentList == null)
                return ret;

            //check for null
            var optimizedConfigItemList =
                (root == null ? null : ret.SourceList?.Where(cur => cur.ParentID == root.curID))?.ToArray();

            // create srv / parent maps
            var srcIDToCIDMap =
                (from cur in ret.SourceList where true select cur).GroupBy(cur => cur.curID).
                    ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());

            // Pairs each source service with its parent, found by curID in the id map built above,
            // where items sharing a curID collapse to the first; services whose parent is absent
            // are dropped, and the values are the old parents that need a new counterpart.
            var newServiceIDMap =
                (from cur in
                     (from cur in ret.SourceList
                      where cur.ProductType == ProductType.SERVICE
                      select new {srv = cur, parent = srcIDToCIDMap.TryGetValue(cur.ParentID, out var srv) ? srv : null})
                 where cur.parent != null
                 select cur).GroupBy(cur => cur.srv).ToDictionary(cur => cur.Key,
                    cur => cur.FirstOrDefault()?.parent);

            //convert response list to ccw items
            var mapper = new ProductLineGeneratorBase { Mapper = new CrossContractMapper() };

            // The first optimizer response is treated as the device root and given to the mapper
            // before anything else, so its items are mapped first.
            var rootGen = rfOptimizerRes.ContentList.FirstOrDefault();
            if (rootGen != null)
            {
                rfOptimizerRes.ContentList.Remove(rootGen);
                mapper.AddResponse(rootGen);
            }

            // Responses for the root's direct children are added next, in source order, found by
            // each child's ConfigPath; removing each from ContentList and checking Contains keeps
            // a response shared by two paths from being added twice.
            if ( optimizedConfigItemList != null && rfOptimizerRes.PathToResponseMap != null)
            {
                foreach(var cur in optimizedConfigItemList )
                {
                    if (!string.IsNullOrEmpty(cur.ConfigPath))
                    {
                        var r = (CORETranslatorResponse)null;
                        if (rfOptimizerRes.PathToResponseMap.TryGetValue(cur.ConfigPath, out r) && rfOptimizerRes.ContentList.Contains(r))
                        {
                            rfOptimizerRes.ContentList.Remove(r);
                            mapper.AddResponse(r);
                        }
                    }
                }
            }

            // Whatever is left in ContentList is added last, in the optimizer's order.
            foreach ( var responseContent in rfOptimizerRes.ContentList)
            {
                mapper.AddResponse(responseContent);
            }

            // An empty mapped list returns null rather than the response, so RFOptimize skips this
            // chunk entirely.
            var SubModuleList = mapper.FillReturnList(param);
            if (SubModuleList == null || !SubModuleList.Any())
                return null;

            //use the device (root + component type) to update the device info ... from the result mapper
            var mapperParentCoreItem = rootGen?.Items?.FirstOrDefault();
            // The item mapped from the root response's first core item takes the source root's
            // install location and note, and every top-level result item takes the root's install
            // location.
            if ( mapperParentCoreItem != null )
            {
                if (mapper.Mapper.CoreItemToCCWItemMap.TryGetValue(mapperParentCoreItem, out var mapperParentItem))
                {
                    mapperParentItem.InstallLocation = root.InstallLocation;
                    mapperParentItem.Note = root.Note;
                }

                foreach (var cur in SubModuleList.Where(cur => cur.ParentID == 0))
                    cur.InstallLocation = root.InstallLocation;
            }

            var src_Servicelist = ret.SourceList?.Where(cur => cur.ProductType == ProductType.SERVICE);
            var optimized_serviceList = newServiceIDMap.Values.Distinct();
            var oldSrvToNewSrvMap = new Dictionary<ConfigItem, ConfigItem>();
            // Links old parents to new items only where the old parent is a root (ParentID 0): the
            // first top-level result item is used, or failing that the item mapped from the
            // parent's path response. Parents at other levels get no link.
            foreach ( var cur in optimized_serviceList )
            {
                if( cur.ParentID == 0 )
                {
                    var o_src = SubModuleList.FirstOrDefault(cur => cur.ParentID == 0);
                    if (o_src != null)
                        oldSrvToNewSrvMap.Add(cur, o_src);
                    else if (rfOptimizerRes.PathToResponseMap.TryGetValue(cur.ConfigPath, out var rspService))
                    {
                        var rspItem = rspService?.Items?.FirstOrDefault();
                        if (rspItem != null && mapper.Mapper.CoreItemToCCWItemMap.TryGetValue(rspItem, out var mappedCCWItem))
                            oldSrvToNewSrvMap.Add(cur, mappedCCWItem);
                    }
                }
            }

            // add service
            if ( src_Servicelist != null && src_Servicelist.Any() )
            {
                // New service ids continue from the highest curID in the mapped list; with a
                // maximum of 12 and three services, the copies get 13, 14 and 15.
                var curID = SubModuleList.Max(cur => cur.curID);
                var installLocation = root?.InstallLocation;
                var unionSericeList = new List<ConfigItem>();
                // remap service list
                foreach ( var cur in newServiceIDMap )
                {
                    var mappedService = cur.Key;
                    ++curID;
                    var newModuleItem = (ConfigItem)null;
                    var newCurrID = default(decimal);
                    // A service whose old parent has no link keeps ParentID 0, the default, and so
                    // sits at top level.
                    if (cur.Value != null && oldSrvToNewSrvMap.TryGetValue(cur.Value, out newModuleItem) )
                        newCurrID = newModuleItem.curID;

                    // Each source service is copied, not moved: it keeps its quantity, part, dates
                    // and service terms, and takes the root's install location and the new parent.
                    var newSrv = new ConfigItem()
                    {
                        curID = curID,
                        ProductType = ProductType.SERVICE,
                        Qty = mappedService.Qty,
                        PartNumber = mappedService.PartNumber,
                        Description = mappedService.Description,
                        DateRange = mappedService.DateRange,
                        ServiceLevelCode = mappedService.ServiceLevelCode,
                        SericeDurationYears = mappedService.SericeDurationYears,
                        ServiceDurationMonth = mappedService.ServiceDurationMonth,
                        InstallLocation = installLocation,

                        ParentID = newCurrID,
                    };

                    unionSericeList.Add(newSrv);
                }

                // Union appends the service copies and drops any duplicates according to
                // ConfigItem equality.
                SubModuleList = SubModuleList.Union(unionSericeList).ToArray();
            }

            // Validation runs over the combined list, and its response list becomes the target
            // list; that list is null if validation returned nothing.
            var validateConfigRes = ValidateConfigServiceOAGI.CallVCS(param, SubModuleList);
            ret.TargetList = validateConfigRes?.ResponseList;

            if ( rfOptimizerRes.UnmatchedItems != null)
            {
                // Each unmatched optimizer item is traced back to a source item by ConfigPath;
                // unmatched items with no such source item are ignored.
                foreach(var item in rfOptimizerRes.UnmatchedItems )
                {
                    {
                        var src = srcList?.FirstOrDefault(cur => cur.ConfigPath == item.ConfigPath);
                        if(src != null)
                        {
                            if (ret.UncoverdItems == null)
                                ret.UncoverdItems = new HashSet<ConfigItem>();

                            // For a service node, the uncovered item is the source child of the
                            // matched item whose service level equals the node's first service
                            // level, not the matched item itself. If there is no level or no such
                            // child, nothing is added.
                            if( item is ServiceItemNode nl)
                            {
                                var serviceLevel = nl.ServiceList?.FirstOrDefault()?.ServiceLevelCode;
                                if (serviceLevel != null)
                                {
                                    var matchsubItem = srcList?.FirstOrDefault(cur => cur.ParentID == src.curID && cur.ServiceLevelCode == serviceLevel);
                                    if (matchsubItem != null)
                                        ret.UncoverdItems.Add(matchsubItem);
                                }
                            }
                            else
                                ret.UncoverdItems.Add(src);
                        }
                    }
                }
            }

            // Attention messages are keyed by the source item with the matching ConfigPath; paths
            // with no source item are skipped.
            if ( rfOptimizerRes.PathToAttentionMsg != null)
            {
                foreach (var pair in rfOptimizerRes.PathToAttentionMsg)
                {
                    var src = ret.SourceList?.FirstOrDefault(cur => cur.ConfigPath == pair.Key);
                    if (src != null)
                    {
                        if (ret.AttentionMessages == null)
                            ret.AttentionMessages = new Dictionary<ConfigItem, string>();

                        ret.AttentionMessages.Add(src, pair.Value);
                    }
                }
            }

            // update replaced product map
            if ( rfOptimizerRes.PathToResponseMap != null && rfOptimizerRes.PathToResponseMap.Any() && ret.TargetList != null)
            {
                // The map is rebuilt only when a validated target list exists; source items that
                // carry an attention message are left out.
                ret.ReplacingMap = new Dictionary<ConfigItem, ConfigItem>();
                foreach (var pair in rfOptimizerRes.PathToResponseMap)
                {
                    var src = ret.SourceList?.FirstOrDefault(cur => cur.ConfigPath == pair.Key);
                    if (src != null)
                    {
                        if (ret.AttentionMessages == null || !ret.AttentionMessages.ContainsKey(src))
                        {
                            // The item mapped from the response's first core item is looked up in
                            // the validated list by both curID and PartNumber, and only a match
                            // found there becomes the replacement.
                            var configItem = (pair.Value?.Items?.FirstOrDefault()) is ConfigCoreItem coreItem && mapper.Mapper.CoreItemToCCWItemMap.TryGetValue(coreItem, out var mappedItem) ? mappedItem : null;
                            if (configItem != null)
                            {
                                var tgt = ret.TargetList.FirstOrDefault(cur => cur.curID == configItem.curID && cur.PartNumber == configItem.PartNumber);
                                if (tgt != null)
                                    ret.ReplacingMap[src] = tgt;
                            }
                        }
                    }
                }
            }



            return ret;
        }

        /// <summary>
        /// Returns every chunk from SplitPayLoad together with the results kept for some of them. A
        /// result is kept only if it has a target list and, unless bTakeUncovered is set, no
        /// uncovered items. When listToReplace is given, only chunks whose root curID is in it are
        /// tried.
        /// </summary>
        public static Tuple<List<ConfigItem[]>, Dictionary<IEnumerable<ConfigItem>, RFOptimizerResponse>> RFOptimize(ConfigSetRequestParam param, ICommunicator communicator, IEnumerable<ConfigItem> srcList, IEnumerable<decimal> listToReplace, Func<string, IEnumerable<string>> skuSelector, RFOptimizer.ProgressMethod progressMethod, bool bTakeUncovered , ref bool bCanceled)
        {
            // The keys are the chunk arrays themselves, compared by reference, so lookups must use
            // the same array instances returned in Item1.
            var ret = new Dictionary<IEnumerable<ConfigItem>, RFOptimizerResponse>();
            var splitList = srcList.ToArray().SplitPayLoad();
            foreach (var cur in splitList)
            {
                if (listToReplace != null)
                {
                    var matchRoot = cur.FirstOrDefault(cur => cur.ParentID == 0);
                    if ( matchRoot == null || !listToReplace.Contains(matchRoot.curID))
                        continue;
                }

                // The same cancel flag is passed to every chunk; once it is set, later chunks come
                // back canceled with no target list and are not kept.
                var res = RFReplacementSingle(communicator, param, cur, skuSelector, progressMethod, ref bCanceled);
                if (res != null && res.TargetList != null && (bTakeUncovered || (res.UncoverdItems == null || !res.UncoverdItems.Any())))
                    ret[cur] = res;
            }

            return new Tuple<List<ConfigItem[]>, Dictionary< IEnumerable<ConfigItem>, RFOptimizerResponse >>(splitList, ret);
        }

        public static ValidateConfigResponse CreateRFOptimizeListVCS(ConfigSetRequestParam param, ICommunicator communicator, IEnumerable< ConfigItem> srcList, IEnumerable<decimal> listToReplace, Func<string, IEnumerable<string>> skuSelector, RFOptimizer.ProgressMethod progressMethod, ref bool bCanceled)
        {
            // bTakeUncovered is false here, so only chunks optimized with nothing left uncovered
            // replace their originals.
            var optimizedRes = RFOptimize(param, communicator, srcList, listToReplace, skuSelector, progressMethod, false, ref bCanceled);

            return OverideAndValidate(param, optimizedRes);
        }

        /// <summary>
        /// Walks the chunks in split order and takes the optimized target list where one exists and
        /// the original chunk otherwise. The whole merged list is then validated in one call.
        /// </summary>
        public static ValidateConfigResponse OverideAndValidate(ConfigSetRequestParam param, Tuple<List<ConfigItem[]>, Dictionary< IEnumerable<ConfigItem>, RFOptimizerResponse >> candiates)
        {
            var splitPayList = candiates.Item1;
            var mapToOptimizedList = candiates.Item2;
            var sumResultList = new List<IEnumerable<ConfigItem>>();
            // optimizedMaxId stays null until the first optimized chunk, so every chunk before it
            // keeps its ids.
            var optimizedMaxId = (decimal?) null;
            foreach ( var cur in splitPayList )
            {
                var itemList = (IEnumerable<ConfigItem>)null;
                var rspItem = (RFOptimizerResponse)null;
                if ( mapToOptimizedList.TryGetValue(cur, out rspItem))
                {
                    itemList = rspItem.TargetList;
                    // At the first optimized chunk, the counter starts at the highest curID
                    // already collected, or 0 if there is none; an untouched first chunk with ids
                    // 1 to 5 sets it to 5. From then on every chunk, optimized or not, is
                    // renumbered by UpdateIds from the counter, which returns the value the next
                    // chunk continues from.
                    if ( !optimizedMaxId.HasValue )
                    {
                        optimizedMaxId = 0;
                        var temp = sumResultList.SelectMany(cur => cur);
                        if (temp.Any())
                            optimizedMaxId = temp.Max(cur => cur.curID);
                    }
                }
                else
                {
                    itemList = cur;
                }

                if (optimizedMaxId.HasValue)
                    optimizedMaxId = itemList.UpdateIds(optimizedMaxId.Value);

                sumResultList.Add(itemList);
            }

            var validateConfigRes = ValidateConfigServiceOAGI.CallVCS(param, sumResultList.SelectMany(cur=>cur).ToArray());
            return validateConfigRes;
        }

        public static GetConfigSetServiceResponse CreateRFOptimizeList(ConfigSetRequestParam param, ICommunicator communicator, IEnumerable<ConfigItem> srcList, IEnumerable<decimal> listToReplace, Func<string, IEnumerable<string>> skuSelector, RFOptimizer.ProgressMethod progressMethod, ref bool bCanceled)
        {
            // Uses the merged, validated result of only the fully covered replacements.
            var valRes = CreateRFOptimizeListVCS(param, communicator, srcList, listToReplace, skuSelector, progressMethod, ref bCanceled);

            var serviceRes = new GetConfigSetServiceResponse();
            // The request buffer is built from the same items added to the response; with no
            // items, the response is returned empty and without a buffer.
            if (valRes?.ResponseList != null && valRes.ResponseList.Any())
            {
                foreach (var cur in valRes.ResponseList)
                    serviceRes.AddLast(cur);

                serviceRes.RequestBuffer = UploadServiceEstimateOAGI.CreateRequestBuffer(param, serviceRes.ToArray());
            }
            
            return serviceRes;
        }
    }

}
