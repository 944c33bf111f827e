/*
 * Prepares service input for the layout service. Every option is copied from the incoming data
 * into the outgoing data, then the options that do not apply are pruned. Option names are
 * colon-separated; the first field names the operation ("layout", "routing", "labeling" or "all")
 * and the second names the layout style or "all". execute must run first: it creates the helper
 * that the style filter reads, and it calls the operation filter before the style filter. The
 * style filter runs only for the layout operation (1000). It drops options whose style field does
 * not match the style set on the graph they belong to.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace com
{
    namespace soldetro
    {
        namespace service
        {
            namespace layout
            {
                namespace client
                {
    
    
    [SourceFile(null)]
    public class SynoFenInputFilter : com.soldetro.service.client.TSServiceInputFilter
    {
        /// <summary>
        /// Created by execute from the service name of the incoming data.
        /// filterOptionsForCurrentLayoutStyle uses it to read each graph's layoutStyle option, so
        /// that method must not run before execute has set it.
        /// </summary>
        private TSServiceHelper optionHelper;
        
        /// <summary>
        /// Maps an operation code to the first field that its own options start with: 1000 gives
        /// "layout", 1001 "routing" and 1002 "labeling". Any other code gives null.
        /// </summary>
        private System.String getLayoutKeyword(int i)
        {
            System.String keyword = null;
            
            switch (i)
            {
                
                case 1000: 
                    keyword = "layout";
                    break;
                
                case 1002: 
                    keyword = "labeling";
                    break;
                
                case 1001: 
                    keyword = "routing";
                    break;
                }
            return keyword;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isOptionForOtherOperation(int operation, System.String optionName)
        {
            // An option belongs to the operation when it starts with the operation's keyword plus
            // a colon, or with "all:". For an unknown operation the keyword is null, and
            // String.valueOf turns it into "null", so only "all:" options count as matching.
            return !(optionName.StartsWith(java.lang.String.valueOf((object) getLayoutKeyword(operation)) + ":", System.StringComparison.Ordinal) || optionName.StartsWith("all:", System.StringComparison.Ordinal));
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void filterOptionsForCurrentOperation(TSServiceInputData inputData, int operation)
        {
            for (java.util.Iterator iterator = inputData.getAllValueList().iterator(); iterator.hasNext(); )
            {
                com.soldetro.util.option.TSItemWrapper itemWrapper = (com.soldetro.util.option.TSItemWrapper) iterator.next();
                // Labeling options are never removed here. Routing options are also kept when the
                // operation is layout (1000). Everything else is removed unless it belongs to the
                // operation. Example: with operation 1001, "layout:all:graph:layoutStyle" fails
                // the "routing:" and "all:" prefixes and is removed.
                if (!itemWrapper.getName().StartsWith("labeling", System.StringComparison.Ordinal))
                    if (!itemWrapper.getName().StartsWith("routing", System.StringComparison.Ordinal) || operation != 1000)
                        if (isOptionForOtherOperation(operation, itemWrapper.getName()))
                            inputData.remove(itemWrapper.getContext(), itemWrapper.getName());
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void filterOptionsForCurrentLayoutStyle(TSServiceInputData inputData, com.soldetro.graph.PrinoVanManager gm)
        {
            for (java.util.Iterator iterator = inputData.getAllValueList().iterator(); iterator.hasNext(); )
            {
                com.soldetro.util.option.TSItemWrapper itemWrapper = (com.soldetro.util.option.TSItemWrapper) iterator.next();
                System.Object context = itemWrapper.getContext();
                System.String optionName = itemWrapper.getName();
                // Options with no context are always kept. So are options whose context is neither
                // a manager, a graph nor a graph object, because no graph can be found for them.
                if (context != null)
                {
                    if (!(context is com.soldetro.graph.PrinoVanManager))
                    {
                        com.soldetro.graph.PrinoVan graph = null;
                        if (context is com.soldetro.graph.PrinoVan)
                            graph = (com.soldetro.graph.PrinoVan) context;
                        else if (context is com.soldetro.graph.PrinoVanObject)
                            graph = ((com.soldetro.graph.PrinoVanObject) context).getOwnerGraph();
                        
                        if (graph != null)
                        {
                            // The style option is read per graph. A node or edge option is
                            // therefore checked against the style of the graph that owns it, not
                            // against one global style.
                            int graphLayoutStyle = optionHelper.getOptionAsInteger(inputData, graph, "layout:all:graph:layoutStyle");
                            System.String currentLayoutStyle = getLayoutStyle(graphLayoutStyle);
                            System.String layoutStyle = getLayoutStyle(optionName);
                            
                            // Example: the graph has style 1, which maps to "hierarchical".
                            // "layout:orthogonal:graph:x" gives "orthogonal" and is removed.
                            // "layout:all:graph:x" gives "all" and is kept.
                            if (isOptionNonMatching(layoutStyle, currentLayoutStyle))
                                inputData.remove(context, optionName);
                        }
                    }
                    else if (System.Object.ReferenceEquals(gm, context) == false)
                        inputData.remove(context, optionName);
                }
            }
        }
        
        /// <summary>
        /// Returns the text between the first and second colon. "layout:hierarchical:graph:x" gives
        /// "hierarchical". It returns null when the name has fewer than two colons.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.String getLayoutStyle(System.String optionName)
        {
            System.String layoutType = null;
            int indexOfColon = optionName.IndexOf(':');
            if (indexOfColon != - 1)
            {
                System.String substr = optionName.Substring(indexOfColon + 1);
                int nextIndexOfColon = substr.IndexOf(':');
                if (nextIndexOfColon != - 1)
                {
                    layoutType = substr.Substring(0, nextIndexOfColon);
                }
            }
            return layoutType;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isOptionNonMatching(System.String a, System.String b)
        {
            // An option's style counts as matching if it equals the graph's current style or is
            // the wildcard "all".
            return !(com.soldetro.util.TSSystem.equals(a, b) || com.soldetro.util.TSSystem.equals(a, "all"));
        }
        
        /// <summary>
        /// Maps the integer layoutStyle option to the style name used in option names: 1
        /// hierarchical, 2 orthogonal, 3 symmetric, 4 circular, 5 tree. Every other value,
        /// including 0, falls back to "grid".
        /// </summary>
        private System.String getLayoutStyle(int styleType)
        {
            System.String style;
            switch (styleType)
            {
                
                case 4: 
                    style = "circular";
                    break;
                
                case 2: 
                    style = "orthogonal";
                    break;
                
                case 1: 
                    style = "hierarchical";
                    break;
                
                case 3: 
                    style = "symmetric";
                    break;
                
                case 5: 
                    style = "tree";
                    break;
                
                default: 
                    style = "grid";
                    break;
                }
            return style;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SynoFenInputFilter() : base()
        { }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void  execute(TSServiceInputData tssid1, TSServiceInputData tssid2)
        {
            TSServiceName srvName = tssid1.getServiceName();
            if (srvName != null)
            {
                this.optionHelper = new TSServiceHelper(srvName);
                tssid2.setServiceName(srvName);
                tssid2.copyAllOptions(tssid1);
                // Both values are read from the outgoing copy with a null context, after
                // copyAllOptions. Reading them before the copy would find nothing.
                com.soldetro.graph.PrinoVanManager gm = (com.soldetro.graph.PrinoVanManager) tssid2.getValue(null, "all:all:none:graphManager");
                int operation = tssid2.getValueAsInteger(null, "all:all:none:operation");
                
                filterOptionsForCurrentOperation(tssid2, operation);
                // Style filtering applies only to the layout operation; routing and labeling keep
                // all the options that passed the operation filter.
                if (operation == 1000)
                    filterOptionsForCurrentLayoutStyle(tssid2, gm);
            }
        }
    }
                }
            }
        }
    }
}
