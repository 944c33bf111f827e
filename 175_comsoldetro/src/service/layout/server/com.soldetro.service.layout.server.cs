/*
 * Runs a graph layout as a service: it copies the caller's graph manager, lays out the copy, and
 * writes the resulting geometry back as output data keyed by the caller's original objects. run
 * checks licenses first. RunSynchronized then parks the input and output in fields for the
 * duration of the call and turns exceptions into an "errorCode" output value. internalRun copies
 * the graphs and input options, adjusts the copy, runs NestedGraphLayout3 through a
 * LayoutServiceBridge, and hands off to storeOutputData. The public entry points take syncLock,
 * and so do several helpers they call; the monitor is reentrant, so these nested acquisitions on
 * one thread do not block.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using com.soldetro.common;
using com.soldetro.drawing;
using com.soldetro.drawing.complexity;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.licensing;
using com.soldetro.service;
using com.soldetro.service.layout;
using com.soldetro.util;
using com.soldetro.util.option;
using com.soldetro.util.xml;
using IKVM.Attributes;
using IKVM.Runtime;
using java.util;

namespace com.soldetro.service.layout.server;


/// <summary>
/// Layout service registered as a TSService. All state is per call: the fields below are filled
/// during run and cleared afterwards, and one instance serializes concurrent calls through
/// syncLock.
/// </summary>
[Implements(new[] { "com.soldetro.service.TSService" })]
[SourceFile(null)]
public class SynoFenService : java.lang.Object, TSService
{
    // Maps each original constraint to its clone made for the copied graph manager.
    // getInputDataCopy rebuilds it, and storeOutputData reads it to report whether each original
    // constraint was fulfilled.
    private Map constraintCopies;

    // Per-node results of the last layout run, read by StoreGraphOutput for level and cluster
    // numbers. It is set only for the time between running the layout and storing the output.
    private NodeValueCache layoutOutput;

    // Links original graph objects to their copies. It is non-null only while internalRun is
    // working, and every Store and Copy helper depends on it being set.
    private PrinoVanManagerCopy graphManagerCopy;

    // Input of the call in progress. RunSynchronized sets it before internalRun and sets it back
    // to null afterwards.
    private TSServiceInputData inputData;

    // Output of the call in progress, with the same lifetime as inputData.
    private TSServiceOutputData outputData;

    private TSServiceName serviceName;

    // Built from serviceName in the constructor and returned by getLayoutHelper to read integer
    // options such as the layout style.
    private TSServiceHelper serviceHelper;

    // Monitor shared by run, RunSynchronized, internalRun, storeOutputData, getInputDataCopy and
    // ExtractConstraintManager.
    private object syncLock;

    // Smallest width and height a copied node may have before layout; see EnforceMinimumNodeSizes.
    private const double MinimumDimension = 0.01;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SynoFenService(TSServiceName tssn)
    {
        syncLock = new java.lang.Object();
        serviceName = tssn;
        serviceHelper = new TSServiceHelper(serviceName);
        GC.KeepAlive(this);
    }

    // Writes a connector's laid-out center, taken from its copy, under the original connector,
    // then does the same for each of the connector's labels.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreConnectorOutput(TSConnector connector, SynoFenOutputTailor tailor)
    {
        // The copy holds the computed geometry, while the tailor keys the result by the original
        // connector so the caller can find it.
        TSConnector tSConnector = (TSConnector)graphManagerCopy.getCopyObject(connector);
        tailor.setCenter(connector, tSConnector.getLocalCenter());
        if (connector.labels().isEmpty())
        {
            return;
        }
        Iterator iterator = connector.labels().iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            StoreLabelOutput((TSLabel)iterator.next(), tailor);
        }
    }

    // Writes an edge's source and target clipping points and whether each was calculated, then its
    // bend points and label centers. All values come from the edge's copy and are keyed by the
    // original edge.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreEdgeOutput(TSDEdge edge)
    {
        SynoFenOutputTailor synoFenOutputTailor = new SynoFenOutputTailor(getOutputData());
        TSDEdge tSDEdge = (TSDEdge)graphManagerCopy.getCopyObject(edge);
        // Wrapping the point in TSConstPoint stores a point object separate from the live source
        // point of the copied edge.
        synoFenOutputTailor.setSourceClippingPoint(edge, new TSConstPoint(tSDEdge.getLocalSourcePoint()));
        synoFenOutputTailor.setCalculatedSourceClippingPoint(edge, tSDEdge.getSourceClipping().isCalculated());
        synoFenOutputTailor.setTargetClippingPoint(edge, new TSConstPoint(tSDEdge.getLocalTargetPoint()));
        synoFenOutputTailor.setCalculatedTargetClippingPoint(edge, tSDEdge.getTargetClipping().isCalculated());
        // Bend centers are collected in path order from the copy's bendIterator. An edge with no
        // path edges gets an empty list, so setBendPoints is called for every edge.
        TSArrayList tSArrayList = new TSArrayList(tSDEdge.numberOfPathEdges());
        if (tSDEdge.numberOfPathEdges() > 0)
        {
            Iterator iterator = tSDEdge.bendIterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                tSArrayList.add(((TSPNode)iterator.next()).getLocalCenter());
            }
        }
        synoFenOutputTailor.setBendPoints(edge, tSArrayList);
        if (edge.labels().isEmpty())
        {
            return;
        }
        Iterator iterator2 = edge.labels().iterator();
        while (true)
        {
            if (!iterator2.hasNext())
            {
                break;
            }
            StoreLabelOutput((TSLabel)iterator2.next(), synoFenOutputTailor);
        }
    }

    // Recurses into the nested graphs first, so children are stored before their parent. It then
    // writes this graph's margins, style-specific node values, and each node's and edge's output.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreGraphOutput(TSDGraph graph)
    {
        // The false argument is passed through as it stands. The list gathers the graphs nested
        // under this graph, and each is stored by a recursive call.
        NodeList nestedGraphs = new NodeList();
        TSNestingManager.buildNestedGraphList(graph, nestedGraphs, false);
        Iterator iterator = ((List)nestedGraphs).iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            StoreGraphOutput((TSDGraph)iterator.next());
        }
        // Margins are read from the copy's tailor, because the layout ran on the copy, and are
        // reported against the original graph.
        TSDGraph tSDGraph = (TSDGraph)graphManagerCopy.getCopyObject(graph);
        SynoFenOutputTailor synoFenOutputTailor = new SynoFenOutputTailor(getOutputData());
        synoFenOutputTailor.setBottomGraphMargin(graph, tSDGraph.getTailor().getBottomMargin());
        synoFenOutputTailor.setTopGraphMargin(graph, tSDGraph.getTailor().getTopMargin());
        synoFenOutputTailor.setLeftGraphMargin(graph, tSDGraph.getTailor().getLeftMargin());
        synoFenOutputTailor.setRightGraphMargin(graph, tSDGraph.getTailor().getRightMargin());
        // The style is read from the caller's original input data. Style 1 is the one CheckLicense
        // pairs with the hierarchical layout feature; for it, each node's level number is the
        // primary value the layout cached for the node's copy.
        if (getLayoutHelper().getOptionAsInteger(getInputData(), graph, "layout:all:graph:layoutStyle") == 1)
        {
            TSHierarchicalLayoutOutputTailor tSHierarchicalLayoutOutputTailor = new TSHierarchicalLayoutOutputTailor(getOutputData());
            if (!graph.nodes().isEmpty())
            {
                Iterator iterator2 = graph.nodes().iterator();
                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }
                    TSDNode tSDNode = (TSDNode)iterator2.next();
                    TSDNode tSDNode2 = (TSDNode)graphManagerCopy.getCopyObject(tSDNode);
                    tSHierarchicalLayoutOutputTailor.setLevelNumber(tSDNode, getLayoutOutput().GetPrimaryValue(tSDNode2));
                }
            }
        }
        // Style 4 is the one CheckLicense pairs with the circular layout feature. For it, each
        // node gets a cluster number taken from the secondary cached value.
        if (getLayoutHelper().getOptionAsInteger(getInputData(), graph, "layout:all:graph:layoutStyle") == 4)
        {
            TSCircularLayoutOutputTailor tSCircularLayoutOutputTailor = new TSCircularLayoutOutputTailor(getOutputData());
            if (!graph.nodes().isEmpty())
            {
                Iterator iterator3 = graph.nodes().iterator();
                while (true)
                {
                    if (!iterator3.hasNext())
                    {
                        break;
                    }
                    TSDNode tSDNode3 = (TSDNode)iterator3.next();
                    TSDNode tSDNode4 = (TSDNode)graphManagerCopy.getCopyObject(tSDNode3);
                    tSCircularLayoutOutputTailor.setClusterNumber(tSDNode3, getLayoutOutput().GetSecondaryValue(tSDNode4));
                }
            }
        }
        // Node geometry and edge geometry are stored for every style, after the style-specific
        // values.
        if (!graph.nodes().isEmpty())
        {
            Iterator iterator4 = graph.nodes().iterator();
            while (true)
            {
                if (!iterator4.hasNext())
                {
                    break;
                }
                StoreNodeOutput((TSDNode)iterator4.next(), synoFenOutputTailor);
            }
        }
        if (graph.edges().isEmpty())
        {
            return;
        }
        Iterator iterator5 = graph.edges().iterator();
        while (true)
        {
            if (!iterator5.hasNext())
            {
                break;
            }
            StoreEdgeOutput((TSDEdge)iterator5.next());
        }
    }

    // Raises any copied node's original or current width or height below 0.01 up to 0.01. For
    // example, a node with width 0 and height 0.5 leaves with width 0.01 and height 0.5. Only the
    // copy is changed; the caller's nodes keep their sizes.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void EnforceMinimumNodeSizes(TSDGraphManager graphManager)
    {
        Iterator iterator = graphManager.buildNodes().iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            TSDNode tSDNode = (TSDNode)iterator.next();
            // The four checks are independent, so a node with all four dimensions at 0 gets each
            // of them set.
            if (tSDNode.getLocalOriginalHeight() < MinimumDimension)
            {
                tSDNode.setLocalOriginalHeight(MinimumDimension);
            }
            if (tSDNode.getLocalOriginalWidth() < MinimumDimension)
            {
                tSDNode.setLocalOriginalWidth(MinimumDimension);
            }
            if (tSDNode.getLocalHeight() < MinimumDimension)
            {
                tSDNode.setLocalHeight(MinimumDimension);
            }
            if (!(tSDNode.getLocalWidth() < MinimumDimension))
            {
                continue;
            }
            tSDNode.setLocalWidth(MinimumDimension);
        }
    }

    // For each copied graph whose layout style is 3 (the symmetric style in CheckLicense), every
    // node the symmetric tailor marks as constrained gets a point-fixed region constraint at its
    // current center. This keeps such nodes in place during the general layout run.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void AddSymmetricFixedNodeConstraints(TSDGraphManager graphManager, TSServiceInputData input)
    {
        SynoFenInputTailor synoFenInputTailor = new SynoFenInputTailor(input);
        Iterator iterator = graphManager.graphs().iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            TSDGraph tSDGraph = (TSDGraph)iterator.next();
            // Graphs with any other style are skipped, and their nodes get no added constraint.
            if (synoFenInputTailor.getLayoutStyle(tSDGraph) != 3)
            {
                continue;
            }
            TSSymmetricLayoutInputTailor tSSymmetricLayoutInputTailor = new TSSymmetricLayoutInputTailor(input, tSDGraph);
            Iterator iterator2 = tSDGraph.nodes().iterator();
            while (true)
            {
                if (!iterator2.hasNext())
                {
                    break;
                }
                TSDNode tSDNode = (TSDNode)iterator2.next();
                if (tSSymmetricLayoutInputTailor.getConstrained(tSDNode))
                {
                    synoFenInputTailor.addPointFixedRegionConstraint(tSDNode, tSDNode.getLocalCenterX(), tSDNode.getLocalCenterY(), int.MaxValue);
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreNodeOutput(TSDNode node, SynoFenOutputTailor tailor)
    {
        TSDNode tSDNode = (TSDNode)graphManagerCopy.getCopyObject(node);
        tailor.setCenter(node, tSDNode.getLocalCenter());
        tailor.setSize(node, tSDNode.getLocalSize());
        if (!node.connectors().isEmpty())
        {
            Iterator iterator = node.connectors().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                StoreConnectorOutput((TSConnector)iterator.next(), tailor);
            }
        }
        if (node.labels().isEmpty())
        {
            return;
        }
        Iterator iterator2 = node.labels().iterator();
        while (true)
        {
            if (!iterator2.hasNext())
            {
                break;
            }
            StoreLabelOutput((TSLabel)iterator2.next(), tailor);
        }
    }

    // Brings the copied label's position up to date and then stores its center under the original
    // label.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void StoreLabelOutput(TSLabel label, SynoFenOutputTailor tailor)
    {
        TSLabel tSLabel = (TSLabel)graphManagerCopy.getCopyObject(label);
        // The position update runs on the copy after layout, so the stored center reflects the
        // label's owner as it is after layout.
        TSCommonGraphLayoutHelper.updateLabelPosition(tSLabel);
        tailor.setCenter(label, tSLabel.getLocalCenter());
    }

    // Clones every constraint of the given manager into a new SynoFenConstraintManager and points
    // each clone's nodes and edges at their copies. A null manager yields null. Relies on
    // getInputDataCopy having created constraintCopies before it runs.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private TSConstraintManager CopyConstraintManager(TSConstraintManager constraintManager)
    {
        SynoFenConstraintManager synoFenConstraintManager = null;
        if (constraintManager != null)
        {
            synoFenConstraintManager = new SynoFenConstraintManager();
            Iterator iterator = constraintManager.getConstraints().iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSConstraint tSConstraint = (TSConstraint)iterator.next();
                // cloneWithAttributes gives the clone the constraint's attributes; its node and
                // edge references are set below to objects of the copied graph.
                TSConstraint tSConstraint2 = tSConstraint.cloneWithAttributes();
                // Only the first matching node-holding kind is handled: single node, then node
                // list, then two node lists. The route and edge-list checks after this chain apply
                // independently.
                if (tSConstraint is TSHasSingleNodeConstraint)
                {
                    CopyConstraintNodes((TSHasSingleNodeConstraint)tSConstraint, (TSHasSingleNodeConstraint)tSConstraint2);
                }
                else if (tSConstraint is TSHasNodeListConstraint)
                {
                    CopyConstraintNodes((TSHasNodeListConstraint)tSConstraint, (TSHasNodeListConstraint)tSConstraint2);
                }
                else if (tSConstraint is TSHasTwoNodeListsConstraint)
                {
                    CopyConstraintNodes((TSHasTwoNodeListsConstraint)tSConstraint, (TSHasTwoNodeListsConstraint)tSConstraint2);
                }
                // A route constraint names one edge, and the clone is given that edge's copy.
                if (tSConstraint is TSRouteConstraint)
                {
                    TSRouteConstraint tSRouteConstraint = (TSRouteConstraint)tSConstraint;
                    TSRouteConstraint tSRouteConstraint2 = (TSRouteConstraint)tSConstraint2;
                    tSRouteConstraint2.setEdge((TSDEdge)graphManagerCopy.getCopyObject(tSRouteConstraint.getEdge()));
                }
                if (tSConstraint is TSHasEdgeListConstraint)
                {
                    TSHasEdgeListConstraint tSHasEdgeListConstraint = (TSHasEdgeListConstraint)tSConstraint;
                    TSHasEdgeListConstraint tSHasEdgeListConstraint2 = (TSHasEdgeListConstraint)tSConstraint2;
                    Iterator iterator2 = tSHasEdgeListConstraint.getEdgeList().iterator();
                    while (true)
                    {
                        if (!iterator2.hasNext())
                        {
                            break;
                        }
                        TSDEdge tSDEdge = (TSDEdge)iterator2.next();
                        tSHasEdgeListConstraint2.addEdge((TSDEdge)graphManagerCopy.getCopyObject(tSDEdge));
                    }
                }
                synoFenConstraintManager.addConstraint(tSConstraint2);
                // Records original to clone so storeOutputData can later read the clone's
                // fulfilled state.
                constraintCopies.put(tSConstraint, tSConstraint2);
            }
        }
        return synoFenConstraintManager;
    }

    // Adds the copies of the source constraint's nodes to the target, in the source's order.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CopyConstraintNodes(TSHasNodeListConstraint source, TSHasNodeListConstraint target)
    {
        List list = CopyObjects(source.getNodeList());
        Iterator iterator = list.iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            target.addNode((TSDNode)iterator.next());
        }
    }

    // Points the target at the copy of the source's single node.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CopyConstraintNodes(TSHasSingleNodeConstraint source, TSHasSingleNodeConstraint target)
    {
        target.setNode((TSDNode)graphManagerCopy.getCopyObject(source.getNode()));
    }

    // Copies both node lists separately, so each copied node ends up in the same list, first or
    // second, as its original.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CopyConstraintNodes(TSHasTwoNodeListsConstraint source, TSHasTwoNodeListsConstraint target)
    {
        List list = CopyObjects(source.getFirstNodeList());
        Iterator iterator = list.iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            target.addNodeToFirstList((TSDNode)iterator.next());
        }
        list = CopyObjects(source.getSecondNodeList());
        Iterator iterator2 = list.iterator();
        while (true)
        {
            if (!iterator2.hasNext())
            {
                break;
            }
            target.addNodeToSecondList((TSDNode)iterator2.next());
        }
    }

    // Returns the caller's constraint manager if it is a SynoFenConstraintManager and null
    // otherwise. When the constrained-layout license check fails, the option is also removed from
    // the caller's input, so that layout runs without constraints. run puts the returned manager
    // back afterwards.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private SynoFenConstraintManager ExtractConstraintManager(TSServiceInputData input)
    {
        bool flag = true;
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            PrinoVanManager prinoVanManager = (PrinoVanManager)input.getValue(null, "all:all:none:graphManager");
            object value = input.getValue(prinoVanManager, "all:all:graphManager:constraintManager");
            SynoFenConstraintManager result;
            // The null check makes a missing option and a value of another type both give null.
            if (value != null && value is SynoFenConstraintManager)
            {
                result = (SynoFenConstraintManager)value;
            }
            else
            {
                result = null;
            }
            // The removal happens on the caller's own input. This is why run keeps the returned
            // manager and restores it in its finally block.
            if (TSILicenseManager.checkLicense(TSInternalFeatures.CONSTRAINED_LAYOUT) != flag)
            {
                input.remove(prinoVanManager, "all:all:graphManager:constraintManager");
            }
            return result;
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    // Caps four proportional spacing options at 5.0 for every copied graph. A value of 7.5 becomes
    // 5.0, while 3.0 or exactly 5.0 is left unchanged. The changes go to the input copy, so the
    // caller's options are not modified.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LimitProportionalSpacing(TSServiceInputData input, TSDGraphManager graphManager)
    {
        Iterator iterator = graphManager.graphs().iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            TSDGraph graph = (TSDGraph)iterator.next();
            TSGeneralLayoutInputTailor tSGeneralLayoutInputTailor = new TSGeneralLayoutInputTailor(input, graph);
            TSHierarchicalLayoutInputTailor tSHierarchicalLayoutInputTailor = new TSHierarchicalLayoutInputTailor(input, graph);
            // The general tailor covers the component and disconnected-node spacing. The
            // hierarchical tailor, below, covers horizontal and vertical node spacing.
            if (tSGeneralLayoutInputTailor.getComponentProportionalSpacing() > 5.0)
            {
                tSGeneralLayoutInputTailor.setComponentProportionalSpacing(5.0);
            }
            if (tSGeneralLayoutInputTailor.getDisconnectedNodeProportionalSpacing() > 5.0)
            {
                tSGeneralLayoutInputTailor.setDisconnectedNodeProportionalSpacing(5.0);
            }
            if (tSHierarchicalLayoutInputTailor.getProportionalHorizontalSpacingBetweenNodes() > 5.0)
            {
                tSHierarchicalLayoutInputTailor.setProportionalHorizontalSpacingBetweenNodes(5.0);
            }
            if (!(tSHierarchicalLayoutInputTailor.getProportionalVerticalSpacingBetweenNodes() > 5.0))
            {
                continue;
            }
            tSHierarchicalLayoutInputTailor.setProportionalVerticalSpacingBetweenNodes(5.0);
        }
    }

    // Runs internalRun with the call's input and output held in fields, and always writes an
    // "errorCode" to the output unless an exception is rethrown. The code is 0 on success and the
    // exception's own code for a TSServiceException. An interrupt gives 5, and any other Java
    // exception or error gives 99.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void RunSynchronized(TSServiceInputData input, TSServiceOutputData output)
    {
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            // The Store and Copy helpers read these fields and not parameters, so they must be set
            // before internalRun.
            inputData = input;
            outputData = output;
            TSSystem.println("SynoFenService.run debug: About to call internalRun.", 3);
            // Reset discards values left from an earlier run, so the output holds only this run's
            // results.
            outputData.reset();
            int num = 0;
            try
            {
                internalRun();
            }
            catch (TSServiceException serviceException)
            {
                // Error code 5 is not printed; interrupts that arrive as a plain Java exception
                // are mapped to 5 below and are not printed either.
                if (serviceException.getErrorCode() != 5)
                {
                    TSSystem.printException(serviceException);
                }
                graphManagerCopy = null;
                num = serviceException.getErrorCode();
            }
            catch (System.Exception x)
            {
                // Maps the caught .NET exception onto java.lang.Exception. If that yields null,
                // the java.lang.Error mapping is tried next.
                java.lang.Exception exception = ByteCodeHelper.MapException<java.lang.Exception>(x, ByteCodeHelper.MapFlags.None);
                if (exception != null)
                {
                    graphManagerCopy = null;
                    num = 99;
                    if (exception is java.lang.InterruptedException)
                    {
                        num = 5;
                    }
                    else
                    {
                        TSSystem.printException(exception);
                    }
                }
                else
                {
                    // An exception that maps to neither an Exception nor an Error is rethrown. In
                    // that case errorCode is not written and the fields below are not cleared.
                    java.lang.Error error = ByteCodeHelper.MapException<java.lang.Error>(x, ByteCodeHelper.MapFlags.None);
                    if (error == null)
                    {
                        throw;
                    }
                    TSSystem.printException(error);
                    graphManagerCopy = null;
                    num = 99;
                }
            }
            // Written after the try blocks so that both a successful run and a handled failure
            // report a code.
            outputData.setValue(null, "errorCode", num);
            TSSystem.print("SynoFenService.run debug: Back from internalRun with outputData ", 3);
            TSSystem.println(output, 3);
            // Clearing the fields ends the per-call state; getInputData and getOutputData return
            // null outside a run.
            inputData = null;
            outputData = null;
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    // Replaces each element with its copy from graphManagerCopy, keeping the list's order and
    // size. The given list is not changed.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private List CopyObjects(List objects)
    {
        TSArrayList tSArrayList = new TSArrayList(objects.size());
        Iterator iterator = objects.iterator();
        while (true)
        {
            if (!iterator.hasNext())
            {
                break;
            }
            tSArrayList.add(graphManagerCopy.getCopyObject(iterator.next()));
        }
        return tSArrayList;
    }

    // Returns 0 when the operation and layout styles the input asks for are licensed, 4 when a
    // needed feature check fails, and 82 when the graph manager is missing or the operation is
    // unknown. Runs before run takes the lock.
    [MethodImpl(MethodImplOptions.NoInlining)]
    private int CheckLicense(TSServiceInputData input)
    {
        bool flag = true;
        // The base feature is checked first, before any option is read.
        TSILicenseManager.checkLicenseException(TSInternalFeatures.TSLN_BASE);
        int result = 0;
        PrinoVanManager prinoVanManager = (PrinoVanManager)input.getValue(null, "all:all:none:graphManager");
        if (prinoVanManager != null)
        {
            SynoFenServiceHelper synoFenServiceHelper = new SynoFenServiceHelper();
            // Operation 1000 is layout. It checks the incremental or global layout feature and
            // then the feature for each graph's style. Operation 1001 checks edge routing, and
            // 1002 checks label layout.
            switch (synoFenServiceHelper.getOptionAsInteger(input, null, "all:all:none:operation"))
            {
                case 1000:
                    if (input.getValueAsBoolean(prinoVanManager, "layout:all:graphManager:incrementalLayout"))
                    {
                        if (TSILicenseManager.checkLicense(TSInternalFeatures.INCREMENTAL_LAYOUT) != flag)
                        {
                            result = 4;
                        }
                    }
                    else if (TSILicenseManager.checkLicense(TSInternalFeatures.GLOBAL_LAYOUT) != flag)
                    {
                        result = 4;
                    }
                    {
                        // Stops at the first failing graph because the loop exits once result is
                        // non-zero. For example, graphs with styles 1 and 4 lead to a circular
                        // check only if the hierarchical check passed. Styles other than 1 to 4
                        // need no extra feature.
                        Iterator iterator = prinoVanManager.graphs().iterator();
                        while (true)
                        {
                            // This also skips every per-graph check when the incremental or global
                            // check has already set result to 4.
                            if (result != 0 || !iterator.hasNext())
                            {
                                break;
                            }
                            TSDGraph graph = (TSDGraph)iterator.next();
                            TSGeneralLayoutInputTailor tSGeneralLayoutInputTailor = new TSGeneralLayoutInputTailor(input, graph);
                            switch (tSGeneralLayoutInputTailor.getLayoutStyle())
                            {
                                case 4:
                                    if (TSILicenseManager.checkLicense(TSInternalFeatures.CIRCULAR_LAYOUT) != flag)
                                    {
                                        result = 4;
                                    }
                                    break;
                                case 1:
                                    if (TSILicenseManager.checkLicense(TSInternalFeatures.HIERARCHICAL_LAYOUT) != flag)
                                    {
                                        result = 4;
                                    }
                                    break;
                                case 2:
                                    if (TSILicenseManager.checkLicense(TSInternalFeatures.ORTHOGONAL_LAYOUT) != flag)
                                    {
                                        result = 4;
                                    }
                                    break;
                                case 3:
                                    if (TSILicenseManager.checkLicense(TSInternalFeatures.SYMMETRIC_LAYOUT) != flag)
                                    {
                                        result = 4;
                                    }
                                    break;
                            }
                        }
                        break;
                    }
                // Reached only from the switch, because the layout case ends with its own break.
                case 1002:
                    if (TSILicenseManager.checkLicense(TSInternalFeatures.LABEL_LAYOUT) != flag)
                    {
                        result = 4;
                    }
                    break;
                case 1001:
                    if (TSILicenseManager.checkLicense(TSInternalFeatures.EDGE_ROUTING_LAYOUT) != flag)
                    {
                        result = 4;
                    }
                    break;
                // Any other operation value is rejected with 82, the same code as a missing graph
                // manager.
                default:
                    result = 82;
                    break;
            }
        }
        else
        {
            // No graph manager under the "all:all:none:graphManager" key means nothing can be laid
            // out.
            result = 82;
        }
        return result;
    }

    // Reads the constraint manager option of the given graph manager from the current input. A
    // missing option returns null; a value of another type throws through throwWrongTypeException.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual TSConstraintManager getConstraintManager(TSDGraphManager tsdgm)
    {
        object value = inputData.getValue(tsdgm, "all:all:graphManager:constraintManager");
        if (value != null && !(value is TSConstraintManager))
        {
            throwWrongTypeException("all:all:graphManager:constraintManager");
        }
        return (TSConstraintManager)value;
    }

    // Fetches the graph manager option through the service helper. A null or wrongly typed value
    // throws, because the is test is false for null.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual TSDGraphManager getGraphManager()
    {
        object option = serviceHelper.getOption(inputData, null, "all:all:none:graphManager");
        if (!(option is TSDGraphManager))
        {
            throwWrongTypeException("all:all:none:graphManager");
        }
        return (TSDGraphManager)option;
    }

    protected internal virtual TSServiceInputData getInputData()
    {
        return inputData;
    }

    // Builds a new input object for the copied graph manager. Each option's context and value are
    // swapped for their copies, with special handling for the constraint manager and routing edge
    // list. Needs graphManagerCopy to be populated already.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual TSServiceInputData getInputDataCopy(TSDGraphManager tsdgm)
    {
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            TSServiceInputData tSServiceInputData = new TSServiceInputData();
            // Recreated on every call, so constraint mappings from an earlier run do not carry
            // over.
            constraintCopies = new TSHashMap();
            List allValueList = getInputData().getAllValueList();
            Iterator iterator = allValueList.iterator();
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                TSItemWrapper tSItemWrapper = (TSItemWrapper)iterator.next();
                // The constraint manager is deep-copied and attached to the copied graph manager
                // passed in, whatever context the original option had.
                if (tSItemWrapper.getName().Equals("all:all:graphManager:constraintManager"))
                {
                    if (!(tSItemWrapper.getValue() is TSConstraintManager))
                    {
                        throwWrongTypeException("all:all:graphManager:constraintManager");
                    }
                    tSServiceInputData.setOption(tsdgm, "all:all:graphManager:constraintManager", CopyConstraintManager((TSConstraintManager)tSItemWrapper.getValue()));
                }
                else if (tSItemWrapper.getName().Equals("routing:all:graphManager:edgeList"))
                {
                    if (!(tSItemWrapper.getValue() is List))
                    {
                        throwWrongTypeException("routing:all:graphManager:edgeList");
                    }
                    // The routing edge list has its context and each listed edge mapped to their
                    // copies, so routing sees the copied edges.
                    tSServiceInputData.setOption(graphManagerCopy.getCopyObject(tSItemWrapper.getContext()), "routing:all:graphManager:edgeList", CopyObjects((List)tSItemWrapper.getValue()));
                }
                else
                {
                    // For every other option, context and value are looked up in the copy map.
                    object obj2 = graphManagerCopy.getCopyObject(tSItemWrapper.getContext());
                    object obj3 = graphManagerCopy.getCopyObject(tSItemWrapper.getValue());
                    // When the lookup yields null, the original object is kept. This way options
                    // whose context or value is not a graph object, such as a number or a null
                    // context, pass through unchanged.
                    if (obj2 == null)
                    {
                        obj2 = tSItemWrapper.getContext();
                    }
                    if (obj3 == null)
                    {
                        obj3 = tSItemWrapper.getValue();
                    }
                    tSServiceInputData.setOption(obj2, tSItemWrapper.getName(), obj3);
                }
            }
            return tSServiceInputData;
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    protected internal virtual TSServiceHelper getLayoutHelper()
    {
        return serviceHelper;
    }

    public virtual NodeValueCache getLayoutOutput()
    {
        return layoutOutput;
    }

    protected internal virtual TSServiceOutputData getOutputData()
    {
        return outputData;
    }

    protected internal virtual TSServiceName getServiceName()
    {
        return serviceName;
    }

    protected internal virtual object getSynLock()
    {
        return syncLock;
    }

    // Copies the caller's graph manager, prepares the copy and its options, runs the nested
    // layout, and stores the results against the originals. A graph manager with no graphs is left
    // untouched and produces no output values.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void internalRun()
    {
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            TSDGraphManager graphManager = getGraphManager();
            // With zero graphs the method does nothing, so RunSynchronized reports error code 0
            // with an empty output.
            if (graphManager.numberOfGraphs() > 0)
            {
                TSDGraphManager tSDGraphManager = new TSDGraphManager();
                // The copy must be run before getInputDataCopy and the Store helpers, because they
                // all look objects up in it.
                graphManagerCopy = new PrinoVanManagerCopy(graphManager, tSDGraphManager);
                graphManagerCopy.run();
                // Size limits and spacing caps apply only to the copy, so the caller's graph and
                // options stay as they were.
                EnforceMinimumNodeSizes(tSDGraphManager);
                // The copied options refer to copied graph objects, which is what the layout below
                // operates on.
                TSServiceInputData inputDataCopy = getInputDataCopy(tSDGraphManager);
                // The symmetric constraints are added after spacing is limited, using node centers
                // in the copied graph.
                LimitProportionalSpacing(inputDataCopy, tSDGraphManager);
                AddSymmetricFixedNodeConstraints(tSDGraphManager, inputDataCopy);
                // The layout reads its options through the bridge from the copied input only.
                LayoutServiceBridge bridge = new LayoutServiceBridge(inputDataCopy);
                NestedGraphLayout3 layout = new NestedGraphLayout3();
                ((AlgorithmBase)layout).Initialize(bridge);
                layout.RunLayout();
                layoutOutput = (NodeValueCache)layout.GetOutput();
                storeOutputData(graphManager);
                // Cleared after storing, so the copy and cached results are not held between
                // calls.
                graphManagerCopy = null;
                layoutOutput = null;
            }
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    // Public entry point. It checks licenses, then lays out under the lock and writes "errorCode"
    // to the output. A null output skips all work. A failed license check writes that code without
    // running the layout.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void run(TSServiceInputData tssid, TSServiceOutputData tssod)
    {
        // The license check reads only the input, so it runs before the lock is taken.
        int num = CheckLicense(tssid);
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            if (tssod != null && num == 0)
            {
                // Taken before the run because it may remove the constraint manager from the
                // caller's input when constrained layout is not licensed.
                SynoFenConstraintManager synoFenConstraintManager = ExtractConstraintManager(tssid);
                PrinoVanManager prinoVanManager = (PrinoVanManager)tssid.getValue(null, "all:all:none:graphManager");
                try
                {
                    RunSynchronized(tssid, tssod);
                }
                finally
                {
                    // Runs even if RunSynchronized rethrows, so the caller's constraint manager
                    // option is always restored.
                    num = tssod.getValueAsInteger(null, "errorCode");
                    if (num == 0)
                    {
                        tssod.setValue(null, "errorCode", num);
                    }
                    // Puts back the manager that ExtractConstraintManager may have removed, so the
                    // caller's input looks the same as before the call.
                    if (synoFenConstraintManager != null)
                    {
                        tssid.setOption(prinoVanManager, "all:all:graphManager:constraintManager", synoFenConstraintManager);
                    }
                }
            }
            else if (tssod != null)
            {
                // Reports the license result, 4 or 82, without running the layout.
                tssod.setValue(null, "errorCode", num);
            }
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    // Writes output for inter-graph edges under the anchor graph, then whether each constraint was
    // fulfilled, and finally all graphs starting at the anchor graph. Must be called while
    // graphManagerCopy, layoutOutput and constraintCopies are set.
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual void storeOutputData(TSDGraphManager tsdgm)
    {
        object obj;
        Monitor.Enter(obj = getSynLock());
        try
        {
            // Inter-graph edges are not reached by StoreGraphOutput, which walks each graph's own
            // edges, so the ones under the anchor graph are stored here.
            Iterator iterator = tsdgm.intergraphEdges().iterator();
            TSDEdge tSDEdge;
            while (true)
            {
                if (!iterator.hasNext())
                {
                    break;
                }
                tSDEdge = (TSDEdge)iterator.next();
                if (tSDEdge.isUnderAnchorGraph())
                {
                    StoreEdgeOutput(tSDEdge);
                }
            }
            // This reads the constraint manager from the caller's input, so the original
            // constraints are used as keys for the clones in constraintCopies.
            TSConstraintManager constraintManager = getConstraintManager(tsdgm);
            if (constraintManager != null)
            {
                Iterator iterator2 = constraintManager.getConstraints().iterator();
                while (true)
                {
                    if (!iterator2.hasNext())
                    {
                        break;
                    }
                    TSConstraint tSConstraint = (TSConstraint)iterator2.next();
                    // The clone is the constraint the layout worked with, so its fulfilled state
                    // is reported under the original constraint.
                    TSConstraint tSConstraint2 = (TSConstraint)constraintCopies.get(tSConstraint);
                    getOutputData().setValue(tSConstraint, "layout:all:constraint:fulfilled", tSConstraint2.isFulfilled());
                }
            }
            // Recursion from the anchor graph reaches every nested graph through StoreGraphOutput.
            StoreGraphOutput(tsdgm.getAnchorGraph());
        }
        finally
        {
            Monitor.Exit(obj);
        }
    }

    // Throws a TSServiceException whose text names the option, for example Option
    // "all:all:none:graphManager" has a wrong type. RunSynchronized catches it and reports its
    // error code.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void throwWrongTypeException(string str)
    {
        string text = new java.lang.StringBuilder().append("Option \"").append(str).append("\" has a wrong type")
            .toString();
        throw new TSServiceException(text);
    }

    // Creates the service with SynoFenServiceName.TYPE as its service name.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SynoFenService()
        : this(SynoFenServiceName.TYPE)
    {
        GC.KeepAlive(this);
    }

    // The text, input and output descriptions all come from the service name's service
    // description.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string getTextDescription()
    {
        return getServiceName().getServiceDescription()
            .getTextDescription();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSOptionItemDescriptionManager getInputDescription()
    {
        return getServiceName().getServiceDescription()
            .getInputDescription();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSOptionItemDescriptionManager getOutputDescription()
    {
        return getServiceName().getServiceDescription()
            .getOutputDescription();
    }

    // Runs the service on serialized input and returns serialized output, both using the service
    // name's serializer. Debug output at level 3 logs both strings.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual string runRemote(string str)
    {
        bool flag = TSSystem.isDebugLevelOn(3);
        if (flag)
        {
            TSSystem.println("SynoFenService.runRemote debug: Called with input string\n" + str, 3);
        }
        TSServiceInputData tSServiceInputData = new TSServiceInputData();
        TSServiceOutputData tSServiceOutputData = new TSServiceOutputData();
        tSServiceInputData.setServiceName(serviceName);
        tSServiceOutputData.setServiceName(serviceName);
        // The id-to-object table made while reading the input is reused when writing the output,
        // so results refer to the same ids as the input.
        TSObjectTable idToObjectTable = serviceName.getSerializer().inputDataFromString(str, tSServiceInputData, serviceName);
        run(tSServiceInputData, tSServiceOutputData);
        // The output is serialized even when run reports a non-zero error code, so the caller
        // receives that code in the returned string.
        string result = serviceName.getSerializer().outputDataToString(idToObjectTable, tSServiceOutputData, serviceName);
        if (flag)
        {
            TSSystem.println("SynoFenService.runRemote debug: Returning output string\n" + result, 3);
        }
        return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [IKVM.Attributes.Throws(new[] { "java.lang.Throwable" })]
    protected internal virtual void tsFinalize()
    {
        if (constraintCopies != null)
        {
            constraintCopies.clear();
            constraintCopies = null;
        }
        base.finalize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [IKVM.Attributes.Throws(new[] { "java.lang.Throwable" })]
    protected internal override void finalize()
    {
        base.finalize();
    }
}
