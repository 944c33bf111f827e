/*
 * Turns the shapes of a drawing into a graph, runs layout, labeling and routing services on it
 * through a proxy, and writes node centers, label centers and link bends back onto the shapes. The
 * public ProcessDrawing overloads resolve the drawing, shape list and config, then Run resets all
 * per-run state, builds nodes before edges, sets service options and calls the services in a fixed
 * order before applying the results. The four dictionaries from shapes to nodes, edges and labels
 * are how results find their way back to the drawing. A shared transform with a Y scale of -1
 * converts points between drawing space and graph space in both directions. Events let outside
 * code add constraints and check them before and after the layout service runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Windows.Forms;

using ZenviNo;
using ElterixAPI;
using DxAPI;

using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.service;
using com.soldetro.service.client;
using com.soldetro.service.layout;
using com.soldetro.service.layout.client;
using com.soldetro.service.layout.xml;
using com.soldetro.util;
using com.soldetro.util.xml;

using java.util;
using SynoFen.Properties;

namespace SynoFen
{
    /// <summary>
    /// Holds state for one layout run at a time: ClearData and InitLayout rebuild the graph,
    /// transform, constraint list, mappings, proxy and input data at the start of every Run.
    /// </summary>
    public class LayoutManager
    {
        #region Data

        /// <summary>
        /// Set by ProcessDrawing before Run, falling back to the LayoutManagerConfig singleton;
        /// almost every step reads its filters, page settings, service flags and debug switches.
        /// </summary>
        protected LayoutManagerConfig layoutConfig
        {
            get { return m_LayoutConfig; }
            set { m_LayoutConfig = value; }
        }
        /// <summary>
        /// Created by InitLayout as a SynoFenProxy; the same proxy runs the layout, labeling-only
        /// and routing calls, each time with the shared inputData.
        /// </summary>
        protected TSServiceProxy layoutProxy
        {
            get { return m_LayoutProxy; }
            set { m_LayoutProxy = value; }
        }
        /// <summary>
        /// Recreated per run by InitLayout; every tailor built in this class (layout style,
        /// labeling, routing, SynoFenInputTailor) writes into this one object, so options set
        /// before a proxy run are the ones that run sees.
        /// </summary>
        protected TSServiceInputData inputData
        {
            get { return m_InputData; }
            set { m_InputData = value; }
        }
        /// <summary>
        /// Replaced by ClearData at the start of each run; nodes come from its main display graph,
        /// and the node, edge and label objects it holds are what the mapping dictionaries point
        /// to.
        /// </summary>
        protected TSDGraphManager graphManager
        {
            get { return m_GraphManager; }
            set { m_GraphManager = value; }
        }
        /// <summary>
        /// True after AddLabelsToNodeBounds has grown node sizes to include labels;
        /// RemoveLabelsFromNodeBounds only undoes the change while it is true, and ReduceNodeSizes
        /// reads it to shift centers.
        /// </summary>
        protected bool nodeBoundsIncludeLabels
        {
            get { return m_nodeBoundsIncludeLabels; }
            set { m_nodeBoundsIncludeLabels = value; }
        }
        /// <summary>
        /// ClearData gives each run a new empty list; SetLayoutConstraints raises
        /// constraintsCallBacks with it, appends the drawing's own constraints and passes each one
        /// to the tailor.
        /// </summary>
        protected List<LayoutConstraint> constraints
        {
            get { return m_constraints; }
            set { m_constraints = value; }
        }
        /// <summary>
        /// Created by ClearData and given a Y scale of -1 in CreateGraphFromDrawing; with only that
        /// scale set, one pass maps a drawing point to graph space and the same pass maps it back,
        /// e.g. y=50 becomes -50 and -50 becomes 50.
        /// </summary>
        protected TSExpTransform expTransform
        {
            get { return m_expTransform; }
            set { m_expTransform = value; }
        }
        /// <summary>
        /// Filled by InitializeNode for every shape that passes the filters; all write-back,
        /// fitting and ratio loops iterate its keys, so a shape not in here is never moved.
        /// </summary>
        protected Dictionary<Shape, TSDNode> DxShapesToTsNodes
        {
            get { return m_DxShapesToTsNodes; }
            set { m_DxShapesToTsNodes = value; }
        }
        /// <summary>
        /// Holds only links whose two end shapes map to two different nodes; routing, spreading and
        /// bend scaling iterate its keys.
        /// </summary>
        protected Dictionary<LinkShape, TSDEdge> DxLinkShapesToTsEdges
        {
            get { return m_DxLinkShapesToTsEdges; }
            set { m_DxLinkShapesToTsEdges = value; }
        }
        /// <summary>
        /// Filled by AddNodeLabels only when labeling during layout is on and node labels are not
        /// fixed; ApplyTSLabelingToDrawing moves each key text shape to its label's center.
        /// </summary>
        protected Dictionary<TextShape, TSNodeLabel> DxTextShapesToTsNodeLabels
        {
            get { return m_DxTextShapesToTsNodeLabels; }
            set { m_DxTextShapesToTsNodeLabels = value; }
        }
        /// <summary>
        /// Filled by AddEdgeLabels under the same conditions as node labels but for edge labels;
        /// SetLabelingOptions reads each key's Association to set the label association.
        /// </summary>
        protected Dictionary<TextShape, TSEdgeLabel> DxTextShapesToTsEdgeLabels
        {
            get { return m_DxTextShapesToTsEdgeLabels; }
            set { m_DxTextShapesToTsEdgeLabels = value; }
        }

        private LayoutManagerConfig m_LayoutConfig;
        private TSServiceProxy m_LayoutProxy;
        private TSServiceInputData m_InputData;
        private TSDGraphManager m_GraphManager;
        private bool m_nodeBoundsIncludeLabels;
        private List<LayoutConstraint> m_constraints;
        private TSExpTransform m_expTransform;

        private Dictionary<Shape, TSDNode> m_DxShapesToTsNodes;
        private Dictionary<LinkShape, TSDEdge> m_DxLinkShapesToTsEdges;
        private Dictionary<TextShape, TSNodeLabel> m_DxTextShapesToTsNodeLabels;
        private Dictionary<TextShape, TSEdgeLabel> m_DxTextShapesToTsEdgeLabels;

        #endregion

        #region Output

        /// <summary>
        /// Writes the exception to java.lang.System.err, which ActivateTSLogFiles redirects into
        /// the timestamped log file when debug logging is on; ProcessDrawing calls it only under
        /// generateTSLogFiles.
        /// </summary>
        private static void PrintException(Exception e)
        {
            java.lang.System.err.println(@"Layout failed.");
            java.lang.System.err.println(@"Exception Message: " + e.Message);
            java.lang.System.err.println(@"Exception Stack: " + e.StackTrace);
            java.lang.System.err.println(@"Exception Source: " + e.Source);
            java.lang.System.err.println(@"Exception " + e.ToString());
        }

        // Generate a graphical representation of the input graph (.svg file)
        protected bool svgVisualizeGraph(String fileName)
        {
            // The path is plain concatenation of GetOutputDir() and fileName, so no separator is
            // inserted; any exception yields false, which makes Run stop when an input or output
            // SVG was requested.
            try
            {
                string prevFile = GetOutputDir();
                prevFile += fileName;
                TSSVGRenderingManager svgPainter =
                    new TSSVGRenderingManager(graphManager,
                        new java.io.FileOutputStream(new java.io.File(prevFile)), @"UTF-8");
                // Renders the current graphManager contents, so Input.svg shows the graph before
                // services run and Output.svg shows it after results were applied.
                svgPainter.draw();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        // Generate an input file describing the input graph (.tsl file)
        protected bool TslSaveGraph(String fileName)
        {
            try
            {
                // Writes the graph and inputData to the output folder; callers in
                // CallLayoutService ignore the bool, so a failed dump does not stop the layout.
                SynoFenXMLWriter xmlWriter = new SynoFenXMLWriter(GetOutputDir() + fileName);
                xmlWriter.setGraphManager(graphManager);
                xmlWriter.setServiceInputData(inputData);
                xmlWriter.write();
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        // TS debug info
        private void ActivateTSLogFiles(bool bActivate)
        {
             // no debug info by default in layout runs
            if (bActivate)
            {
                // Level 3 turns on library debug output; both java err and out are redirected,
                // with autoflush, to a file named "Ts" plus the current time formatted
                // yyyyMMddHHmmss plus ".log".
                TSSystem.setDebugLevel(3);
                DateTime now = System.DateTime.Now;
                java.io.PrintStream output = new java.io.PrintStream(
                    new java.io.FileOutputStream(new java.io.File(GetOutputDir() + "Ts" + now.ToString(@"yyyyMMddHHmmss") + ".log")),true);
                java.lang.System.setErr(output);
                java.lang.System.setOut(output);
            }
            else
                TSSystem.setDebugLevel(0);
        }
                
        private string GetOutputDir()
        {
            try
            {
                // Output folder is the application path plus a relative folder from resources,
                // created if missing; any exception, such as no active application, returns an
                // empty string so file names become relative paths.
                string dirPath = DxAPI.Application.ActiveApplication.AppPath;
                dirPath += Resources.ELTERIX_LAYOUT_RELATIVE_FOLDER;
                if (!System.IO.Directory.Exists(dirPath))
                {
                    System.IO.Directory.CreateDirectory(dirPath);
                }
                return dirPath;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        #endregion Output

        #region Apply Layout

        /// <summary>
        /// Raised by SetLayoutConstraints before the drawing's constraints are added, by
        /// SetLayoutConstraints after all constraints reach the tailor, and by CallLayoutService
        /// after results are applied, in that order.
        /// </summary>
        public event SetConstraintsCallBack constraintsCallBacks;
        public event CheckConstraintValidityCallBack constraintValidityCallBacks;
        public event CheckConstraintFulfillmentCallBack constraintFulfillmentCallBacks;

        // For Symphony
        public LayoutManager()
        {
            // Registers this instance with the LayoutManagerInvoker singleton at construction.
            LayoutManagerInvoker.Instance.Subscribe(this);
        }

        // Called from NEONEXPORT when using TslLayout via NEON
        public bool ProcessActiveDrawing(LayoutManagerConfig config)
        {
            // Lays out the whole active layer, not the selection.
            return ProcessActiveDrawing(config, false);
        }

        // Called from NEONEXPORT for NOV  
        public bool ProcessActiveDrawing(LayoutManagerConfig config, bool bSelectionContext)
        {
            // No active application or no active drawing gives false without touching the config.
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
                return false;

            Drawing drw = app.ActiveDrawing;
            if (drw == null)
                return false;

            // Goes through the key-based overload so the drawing is looked up again by its
            // LookupKey.
            return ProcessDrawing(((PersistentObject)drw).LookupKey, config, bSelectionContext);
        }

        // Called from NEONEXPORT when using TslLayout via NEON
        public bool ProcessDrawing(string sptrDrwKey, LayoutManagerConfig config)
        {
            return ProcessDrawing(sptrDrwKey, config, false);
        }

        // Called from NEONEXPORT for NOV  
        public bool ProcessDrawing(string sptrDrwKey, LayoutManagerConfig config, bool bSelectionContext)
        {
            // An unknown key returns false before the config is used.
            Drawing drw = Drawing.GetDrawing(sptrDrwKey);
            if (drw == null)
                return false;

            // A null config falls back to the shared singleton, so the flags changed below are
            // changed on that shared instance.
            if (config == null)
                config = LayoutManagerConfig.Instance;

            // By default, layout on all shapes
            IEnumerable<Shape> shapeList = GetDrawingShapes(drw, config, bSelectionContext);

            bool bResult = ProcessDrawing(drw, shapeList, config);
            // Cleared after the run so a later whole-drawing call on the same config is not
            // confined to this selection's rectangle; it is cleared whether the run succeeded or
            // not, but not when ProcessDrawing throws.
            config.constrainLayoutToBounds = false;

            return bResult;
        }

        // NOV, layout on canvas context or selection context
        private List<Shape> GetDrawingShapes(Drawing drw, LayoutManagerConfig config, bool bSelectionContext)
        {
            // With a selection context and at least one selected shape, returns the selection and
            // confines the layout to the rectangle that GetSelectedShapes fills in; an empty or
            // null selection, or no selection context, returns every shape of the active layer.
            List<Shape> shapeList = null;

            // Layout only on selection (or layout constraints)
            if (bSelectionContext)
            {
                // Starts empty; GetSelectedShapes fills it by reference with the bounds later used
                // as the fitting area.
                Rectangle rcBounds = new Rectangle(0, 0, 0, 0);

                // Layout only on selected shapes
                shapeList = drw.GetSelectedShapes(drw.ActiveLayer, ref rcBounds);
                if ((shapeList != null) && (shapeList.Count > 0))
                {
                    // Layout confined to a certain area (centered at 0,0)
                    config.constrainLayoutToBounds = true;
                    config.rcLayoutBounds = rcBounds;
                }
                else
                    shapeList = drw.GetShapeList(drw.ActiveLayer);  // Layout on all shapes
            }
            else
                shapeList = drw.GetShapeList(drw.ActiveLayer);  // Layout on all shapes                         

            return shapeList;
        }

        // Called from NOV Layout2
        public bool ProcessDrawing(string sptrDrwKey, IEnumerable<Shape> shapes, LayoutManagerConfig config)
        {
            // Same as the key-based overload above but with a caller-supplied shape list and no
            // selection handling.
            Drawing drw = Drawing.GetDrawing(sptrDrwKey);
            if (drw == null)
                return false;

            return ProcessDrawing(drw, shapes, config);
        }

        // Called from NOV Layout1
        public bool ProcessDrawing(Drawing drw, IEnumerable<Shape> shapes, LayoutManagerConfig config)
        {
            // Licensing is checked on every call; a failed initialization returns false before any
            // graph is built.
            if (drw == null)
                return false;

            try
            {
                // Initialize TS Licensing
                if (!LicenseManager.Instance.InitializeTSLicensing(true))
                    return false;

                // Init config
                if (config == null)
                    config = LayoutManagerConfig.Instance;
                // Stored so Run and all helpers read the same config for this run.
                layoutConfig = config;

                // Run
                bool bSucceeded = Run(drw, shapes);

                if (bSucceeded)
                {
                    // Bridging is refreshed only after a successful run; a confined (selection)
                    // layout keeps the current view, otherwise the view zooms to the page.
                    drw.RefreshBridging();
                    if (!config.constrainLayoutToBounds)
                        drw.ZoomGraphicViewToPage();
                }

                return bSucceeded;
            }
            catch (Exception e)
            {
                // Prints details only when TS log files are requested, then rethrows, so callers
                // see every exception other than the service exceptions handled inside.
                if(config.debugSettings.generateTSLogFiles)
                    PrintException(e);
                throw e;
            }
        }

        /// <summary>
        /// Order matters: ClearData must come before CreateGraphFromDrawing because nodes are added
        /// to the new graph manager and transformed by the new transform, and nodes are mapped
        /// before edges are built.
        /// </summary>
        protected bool Run(Drawing drw, IEnumerable<Shape> shapes)
        {
            // Switches library debug output and stream redirection on or off for this run from the
            // config.
            ActivateTSLogFiles(layoutConfig.debugSettings.generateTSLogFiles);
            // Drops the previous graph, transform, constraints and mappings so nothing carries
            // over between runs.
            ClearData();
            
            // Call the layout service
            InitLayout();
            // Fails when no shape survives the filters, so no service is called on an empty graph.
            if (!CreateGraphFromDrawing(drw, shapes))
                return false;

            // Stops if the user declines the large-network warning.
            if (!CheckInputComplexity())
                return false;

            if (layoutConfig.debugSettings.generateInputSvg && !svgVisualizeGraph(@"Input.svg"))
                return false;

            // Layout options are set only when the layout service is active; an unknown layout
            // type returns false and stops the run.
            if (layoutConfig.isActiveService(Service.Layout))
            {
                if (!SetLayoutOptions(drw))
                    return false;
            }
            // Labeling-only runs call the labeling service directly; when labeling is combined
            // with layout, only the options are added to inputData and the labeling happens inside
            // the layout call, whose tailor has setPerformLabeling set.
            if (layoutConfig.isOnlyService(Service.Labeling))
                CallLabelingService();
            else if (layoutConfig.isActiveService(Service.Labeling))
                SetLabelingOptions();

            // Call the routing service
            if (layoutConfig.isActiveService(Service.Layout))
            {
                // Service failure shows a message box inside and stops the run here, before any
                // shape is moved.
                if(!CallLayoutService(drw))
                    return false;

                // Moves shapes to the fitted node centers; a failed fit stops the run after the
                // shapes have already been moved.
                if(!ApplySynoFenToDrawing(drw))
                    return false;                

                // Only orthogonal routing calls the routing service; other routing modes use the
                // bends the layout produced.
                if ((layoutConfig.routeLinks == LayoutManagerConfig.LinkRouting.Orthogonal) && !CallRoutingService(drw))
                    return false;

                // Spreads link endpoints and sets link styles and bends from the graph edges.
                ApplyTSRoutingToDrawing();
            }
            
            // Always apply labeling computed by the labeling service
            if (layoutConfig.isActiveService(Service.Labeling))
                ApplyTSLabelingToDrawing(drw);

            if (layoutConfig.debugSettings.generateOutputSvg && !svgVisualizeGraph(@"Output.svg"))
                return false;

            // Forces a garbage collection after each successful run, while the graph objects from
            // this run are still referenced by the fields.
            GC.Collect();

            return true;
        }

        /// <summary>
        /// Warns only for the orthogonal layout type and only when both the node count and the edge
        /// count reach their thresholds; e.g. thresholds 100 and 150 with 120 nodes and 160 edges
        /// show the warning, while 120 nodes and 140 edges do not.
        /// </summary>
        protected bool CheckInputComplexity()
        {
            if (layoutConfig.layoutType == LayoutManagerConfig.LayoutType.Orthogonal &&
                DxShapesToTsNodes.Count >= layoutConfig.debugSettings.nodesThreshold &&
                DxLinkShapesToTsEdges.Count >= layoutConfig.debugSettings.edgesThreshold)
            {
                // The dialog is given a registry path and key, a don't-show-again text and Yes as
                // default result; only a No answer cancels the run.
                if (new MsgBoxCheck().Show(Resources.LAYOUT_REG_PATH, Resources.LAYOUT_DONT_SHOW_WARNING_REG_KEY, DialogResult.Yes,
                    Resources.MSG_DONT_SHOW_AGAIN, Resources.MSG_WARNING_LARGE_NETWORKS,
                    Resources.LAYOUT_MSG_BOX_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A new proxy and input data per run mean options set by a previous run's tailors are not
        /// reused.
        /// </summary>
        private void InitLayout()
        {
            // Create a proxy to communicate with the layout service
            layoutProxy = new SynoFenProxy();
            ((SynoFenProxy)layoutProxy).preloadLayoutClasses();
            inputData = new TSServiceInputData();
        }

        /// <summary>
        /// Two passes over the same shape list: the first creates nodes for every non-link shape
        /// that passes the filters, the second creates edges, which need both end shapes already
        /// mapped to nodes.
        /// </summary>
        private bool CreateGraphFromDrawing(Drawing drw, IEnumerable<Shape> shapes)
        {
            if (drw == null)
                return false;

            // Visibility filters are loaded only when the drawing has no graphic view and are
            // unloaded on both exit paths below.
            bool bFilterVisibility = !drw.HasGraphicView;
            // Retrieve filtered shapes info
            if (bFilterVisibility)
                drw.LoadVisibilityFilters();

            TSDGraph graph = (TSDGraph)graphManager.addGraph();

            // Initialize Transformation
            expTransform.setScaleY(-1.0);

            // Create TS Nodes
            foreach (Shape shape in shapes)
            {
                // Filters in order: links, shapes never visible to the user, hidden shapes unless
                // hidden objects are laid out, non-layout devices when shape filtering is on,
                // unconnected layout devices unless disconnected nodes are laid out, and shapes
                // protected fully or in both X and Y position unless protected objects are laid
                // out.
                if (shape is LinkShape)     // ignore LinkShapes
                    continue;
                if (shape.IsNonvisibleToUser)
                    continue;
                if (!shape.IsVisible && !layoutConfig.objectFilters.layoutHiddenObjects)
                    continue;
                if (layoutConfig.objectFilters.filterShapes && (shape.IsLayoutDevice == false))
                    continue;
                if (!layoutConfig.objectFilters.layoutDisconnectedNodes && shape.IsLayoutDevice && !shape.IsLinkedRecursive)
                    continue;
                if (!layoutConfig.objectFilters.layoutProtectedObjects && (shape.GetProtection(Shape.DxAPIProtection.ProtectedAll) ||
                    shape.GetProtection(Shape.DxAPIProtection.ProtectedXPosition | Shape.DxAPIProtection.ProtectedYPosition)))
                    continue;

                InitializeNode(shape);
            }
            // No nodes means nothing to lay out; the method returns false and Run stops before any
            // service call.
            if (graph.numberOfNodes() == 0)
            {
                if (bFilterVisibility)
                    drw.UnloadVisibilityFilters();
                return false;
            }
            
            // Create TS Edges
            foreach (Shape shape in shapes)
            {
                // Links become edges only if both ends map to distinct nodes; the return value of
                // InitializeEdge is ignored, so an unresolved link is silently left out.
                if (shape is LinkShape)
                    InitializeEdge((LinkShape)shape);
            }

            if (bFilterVisibility)
                drw.UnloadVisibilityFilters();

            return true;
        }

        // Apply TS Layout to the given drawing
        private bool ApplySynoFenToDrawing(Drawing drw)
        {
            // A confined layout is scaled into the stored rectangle and centered on it; otherwise
            // the page fitting mode decides the scaling and centering.
            if (drw == null)
                return false;

            // Set the graph's center
            TSDGraph graph = graphManager.getMainDisplayGraph();

            // Apply page settings to the layout
            bool bSucceeded = true;
            // Center is the rectangle center with Y negated for graph space; e.g. X=100, Y=200,
            // width 400, height 300 gives (300, -350).
            if (layoutConfig.constrainLayoutToBounds)   // Confine drawing in certain area
            {
                // Fit the graph to the bounds
                Rectangle rcSelected = layoutConfig.rcLayoutBounds;
                Size szArea = rcSelected.Size;
                // Only the area size is used for scaling; the position comes from setCenter below.
                bSucceeded = FitLayoutToArea(szArea);

                // Set the center
                graph.setCenter(szArea.Width / 2.0 + rcSelected.X,
                    -(szArea.Height / 2.0 + rcSelected.Y));
            }
            else    // Original layout
            {
                // FitPageToLayout may resize the page and add label bounds to the nodes before
                // centering.
                bSucceeded = ApplyPageSettings(drw);
            }

            // Set node positions to corresponding shapes
            LayoutShapesInDrawing();

            return bSucceeded;
        }

        // Apply LayoutOutput to the corresponding shape in the drw
        private void LayoutShapesInDrawing()
        {
            // Restores shape-only node sizes and centers first, in case FitPageToLayout grew them
            // to include labels, so each center written back is the shape's own center.
            RemoveLabelsFromNodeBounds();

            // foreach node in the output
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                // Keys come from the same dictionary, so a null node only appears if a null value
                // was stored.
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    // Get the node position
                    TSConstPoint outPoint = node.getCenter();
                    TSPoint newCenter = new TSPoint();

                    // Transform
                    TransformPoint(outPoint, newCenter);

                    // Set the node center
                    PointF ptNewCenter = new PointF((float)newCenter.getX(), (float)newCenter.getY());
                    shape.CenterF = ptNewCenter;
                }
            }
        }

        protected bool ApplyPageSettings(Drawing drw)
        {            
            // None only centers the graph on the page without scaling; an unlisted value does
            // neither and returns true.
            switch(layoutConfig.pageSettings.fitting)
            {
                case LayoutManagerConfig.PageFitting.FitPageToLayout:
                    return FitPageToLayout(drw);
                case LayoutManagerConfig.PageFitting.FitLayoutToPage:
                    return FitLayoutToPage(drw);
                case LayoutManagerConfig.PageFitting.None:
                    SetGraphCenter(drw);
                    return true;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The area is the page minus the left/right and top/bottom margins, read as percentages of
        /// the page size; after scaling, the graph center is placed inside the margins.
        /// </summary>
        private bool FitLayoutToPage(Drawing drw)
        {
            Size szPage = drw.LogPageSize;
            // The cast to int truncates the area width toward zero.
            int nAreaWidth = (int)(szPage.Width * (1 - (layoutConfig.pageSettings.pageMarginLeft + 
                layoutConfig.pageSettings.pageMarginRight) / 100));
            int nAreaHeight = (int)(szPage.Height * (1 - (layoutConfig.pageSettings.pageMarginBottom + 
                layoutConfig.pageSettings.pageMarginTop) / 100));

            bool bSucceeded = FitLayoutToArea(new System.Drawing.Size(nAreaWidth, nAreaHeight));

            // Recentered after scaling because RepositionNodesByRatio scales coordinates about the
            // origin, not about the graph center.
            FitGraphCenterToPageMargins(drw);   // Center graph c

            return bSucceeded;
        }

        // Fit the layout to the given area
        private bool FitLayoutToArea(Size szArea)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();

            // An empty graph counts as fitted.
            if (graph.numberOfNodes() == 0)
                return true;

            graph.updateBounds();
            TSConstSize szGraph = graph.getSize();

            // A zero-sized area, e.g. an empty selection rectangle, cannot be fitted and returns
            // false.
            if (szArea.Width == 0 || szArea.Height == 0)
                return false;

            double nAreaWidth = szArea.Width;
            double nAreaHeight = szArea.Height;

            // Don't fit if the area size is smaller than the graph size
            bool bFitToAreaWidth = nAreaWidth > szGraph.getWidth();
            bool bFitToAreaHeight = nAreaHeight > szGraph.getHeight();

            // Bounds of the nodes excluding the node size
            TSRect rcNodesCenter = new TSRect(0, 0, 0, 0);
            // Center bounds are needed only for growing axes; when both axes shrink the rectangle
            // stays empty and unused.
            if (bFitToAreaWidth || bFitToAreaHeight)
            {
                CalcNodeCentersBounds(rcNodesCenter);
            }

            TSConstSize szNodesCenter = rcNodesCenter.getSize();

            double ratioX = 1; // scales the graph if the ratio is bigger than 1.
            double ratioY = 1; // scales the graph if the ratio is bigger than 1.
            if (bFitToAreaWidth)
            {
                // The difference between the graph width and the spread of node centers is the
                // room taken by the outer half-widths; e.g. graph width 500 with centers spanning
                // 400 leaves 100, so an area of 900 gives (900 - 100) / 400 = 2.
                double nSpacing = szGraph.getWidth() - szNodesCenter.getWidth();
                // Centers spread by 1 or less (e.g. all nodes in one column) keep ratio 1 to avoid
                // dividing by a near-zero width.
                if (szNodesCenter.getWidth() > 1)
                    ratioX = (nAreaWidth - nSpacing) / szNodesCenter.getWidth();
            }
            else
            {
                ratioX = CalcRatioXShrink(nAreaWidth);
            }

            if (bFitToAreaHeight)
            {
                double nSpacing = szGraph.getHeight() - szNodesCenter.getHeight();
                if (szNodesCenter.getHeight() > 1)
                    ratioY = (nAreaHeight - nSpacing) / szNodesCenter.getHeight();
            }
            else
            {
                ratioY = CalcRatioYShrink(nAreaHeight);
            }

            // Reposition the nodes after the ratios are calculated
            RepositionNodesByRatio(ratioX, ratioY);
            RepositionEdgesByRatio(ratioX, ratioY);
            // Refreshes the graph bounds so the following recentering uses the scaled size.
            graph.updateBounds();

            return true;
        }

        // Calculate the ratio by X to fit area. Only for shrink transformations
        private double CalcRatioXShrink(double areaWidth)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            TSConstSize szGraph = graph.getSize();
            double nGraphCenter = graph.getCenterX();
            double ratio_right, ratio_left;
            ratio_right = ratio_left = 1;
            // Half of the width difference; e.g. graph width 1000 and area 800 give 100.
            double nLayoutSpacing = Math.Abs((szGraph.getWidth() - areaWidth) / 2);
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node == null)
                    continue;

                TSConstPoint nodeCenter = node.getCenter();

                // Only on the node in the right hand side of the graph
                if (nodeCenter.getX() < nGraphCenter)
                {
                    // E.g. graph left 0, center 500, spacing 100 and a node at x=100 with width
                    // 40: target distance 500 - (0 + 100 + 20) = 380, current distance 400, so the
                    // ratio is 0.95.
                    double newRightX = nGraphCenter - (graph.getLeft() + nLayoutSpacing + node.getWidth() / 2);
                    double borderX = nGraphCenter - nodeCenter.getX();
                    double ratioRight = 1;
                    // A node within 0.001 of the center keeps ratio 1, avoiding division by almost
                    // zero.
                    if (!(Math.Abs(borderX) < 0.001))
                    {
                        ratioRight = newRightX / borderX;
                    }
                    // Only ratios below 1 are kept, so the result never exceeds 1 even when the
                    // area is nearly as large as the graph.
                    if (ratioRight < ratio_right)
                        ratio_right = ratioRight;
                }
                else
                {
                    double newLeftX = graph.getRight() - nLayoutSpacing - node.getWidth() / 2 - graph.getCenterX();
                    double borderX = nodeCenter.getX() - graph.getCenterX();
                    double ratioLeft = 1;
                    if (!(Math.Abs(borderX) < 0.001))
                    {
                        ratioLeft = newLeftX / borderX;
                    }
                    if (ratioLeft < ratio_left)
                        ratio_left = ratioLeft;
                }
            }
            return (ratio_right * (szGraph.getWidth() / 2) + ratio_left * (szGraph.getWidth() / 2)) / szGraph.getWidth();
        }

        // Calculate the ratio by Y to fit area. Only for shrink transformations
        private double CalcRatioYShrink(double areaHeight)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            TSConstSize szGraph = graph.getSize();
            double nGraphCenter = graph.getCenterY();
            double ratio_right, ratio_left;
            ratio_right = ratio_left = 1;
            double nLayoutSpacing = Math.Abs((szGraph.getHeight() - areaHeight) / 2);
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node == null)
                    continue;

                TSConstPoint nodeCenter = node.getCenter();

                // Only on the node in the right hand side of the graph
                if (nodeCenter.getY() < nGraphCenter)
                {
                    double newRightY = nGraphCenter - (graph.getBottom() + nLayoutSpacing + node.getHeight() / 2);
                    double borderY = nGraphCenter - nodeCenter.getY();
                    double ratioRight = 1;
                    if (!(Math.Abs(borderY) < 0.001))
                    {
                        ratioRight = newRightY / borderY;
                    }
                    if (ratioRight < ratio_right)
                        ratio_right = ratioRight;
                }
                else
                {
                    double newLeftY = graph.getTop() - nLayoutSpacing - node.getHeight() / 2 - nGraphCenter;
                    double borderY = nodeCenter.getY() - nGraphCenter;
                    double ratioLeft = 1;
                    if (!(Math.Abs(borderY) < 0.001))
                    {
                        ratioLeft = newLeftY / borderY;
                    }
                    if (ratioLeft < ratio_left)
                        ratio_left = ratioLeft;
                }
            }
            return (ratio_right * (szGraph.getHeight() / 2) + ratio_left * (szGraph.getHeight() / 2)) / szGraph.getHeight();
        }

        // Recalcualte the position of nodes if the ratio is smaller than the graph size
        private void RepositionNodesByRatio(double ratioX, double ratioY)
        {
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    // Get the node position
                    TSConstPoint point = node.getCenter();
                    TSPoint newPoint = new TSPoint();
                    newPoint.setX(point.getX() * ratioX);
                    newPoint.setY(point.getY() * ratioY);

                    node.setCenter(newPoint);
                }
            }
        }

        // Recalcualte the position of edge nodes, if edges are routed
        private void RepositionEdgesByRatio(double ratioX, double ratioY)
        {
            if (layoutConfig.routeLinks == LayoutManagerConfig.LinkRouting.Straight)
                return;

            foreach (LinkShape link in DxLinkShapesToTsEdges.Keys)
            {
                TSDEdge edge = GetTsEdgeFromDxLinkShape(link);

                if (edge == null)
                    continue;

                Iterator iterator = edge.bendIterator();
                while (iterator.hasNext())
                {
                    TSPNode pathNode = null;
                    object obj = iterator.next();
                    // Only path nodes are handled; any other object from the bend iterator is
                    // skipped.
                    if (obj is TSPNode)
                    {
                        pathNode = (TSPNode)obj;

                        switch (layoutConfig.routeLinks)
                        {
                            case LayoutManagerConfig.LinkRouting.None:
                            case LayoutManagerConfig.LinkRouting.Orthogonal:
                                edge.removePathSegment(pathNode);   // New bends will be anyhow set
                                break;
                            case LayoutManagerConfig.LinkRouting.Curves:  // Just recalculate edge bends location
                                pathNode.setCenterX(pathNode.getCenterX() * ratioX);
                                pathNode.setCenterY(pathNode.getCenterY() * ratioY);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Computes the rectangle spanned by node centers only (no node sizes); the first node
        /// moves the zero-sized rectangle onto its center and later nodes widen it, with top above
        /// bottom as in graph space. With no nodes the rectangle stays empty at the origin.
        /// </summary>
        private void CalcNodeCentersBounds(TSRect rcRes)
        {
            bool bFirstTime = true;
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    // Get the node position
                    TSConstPoint point = node.getCenter();

                    if (bFirstTime)
                    {
                        rcRes.setCenter(point);
                        bFirstTime = false;
                    }
                    else
                    {
                        if (point.getX() < rcRes.getLeft())
                            rcRes.setLeft(point.getX());
                        if (point.getX() > rcRes.getRight())
                            rcRes.setRight(point.getX());
                        if (point.getY() < rcRes.getBottom())
                            rcRes.setBottom(point.getY());
                        if (point.getY() > rcRes.getTop())
                            rcRes.setTop(point.getY());
                    }
                }
            }
        }

        /// <summary>
        /// Returns the page size needed for the graph to fit inside the margins by dividing the
        /// graph size by the fraction left after margins; e.g. a graph 800 wide with left and right
        /// margin fractions summing to 0.2 needs 800 / 0.8 = 1000.
        /// </summary>
        private TSConstSize GetGraphSizeWithPageMargins()
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            // Without any positive margin, the graph's own size is returned.
            if (layoutConfig.pageSettings.pageMarginLeft > 0 || layoutConfig.pageSettings.pageMarginRight > 0 ||
                layoutConfig.pageSettings.pageMarginTop > 0 || layoutConfig.pageSettings.pageMarginBottom > 0)
            {
                TSConstSize szGraph = graph.getSize();
                double nPageMarginLeft = layoutConfig.pageSettings.pageMarginLeft / 100;
                double nPageMarginRight = layoutConfig.pageSettings.pageMarginRight / 100;
                double nPageMarginTop = layoutConfig.pageSettings.pageMarginTop / 100;
                double nPageMarginBottom = layoutConfig.pageSettings.pageMarginBottom / 100;
                double nWidthWithMargins = szGraph.getWidth() / (1 - nPageMarginLeft - nPageMarginRight);
                double nHeightWithMargins = szGraph.getHeight() / (1 - nPageMarginTop - nPageMarginBottom);

                return new TSConstSize(nWidthWithMargins, nHeightWithMargins);
            }
            return graph.getSize();
        }

        // Fit the page to the layout
        private bool FitPageToLayout(Drawing drw)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            // Label bounds are added to node sizes so the page is big enough for labels;
            // LayoutShapesInDrawing removes them again before writing positions back.
            AddLabelsToNodeBounds(); // always add labels for layout purpose
            graph.updateBounds();
            Size szOrig = drw.LogPageSize;
            Size szNewPage = szOrig;
            Size szMaxPage = drw.MaxLogPageSize;
            TSConstSize szGraph = GetGraphSizeWithPageMargins();

            // Fit the page to the layout
            if (szGraph.getWidth() > szNewPage.Width || szGraph.getHeight() > szNewPage.Height)
            {
                int nNewWidth = szNewPage.Width;
                int nNewHeight = szNewPage.Height;
                // Each dimension grows only if the graph exceeds it; the other keeps the current
                // page value.
                if (szGraph.getWidth() > szNewPage.Width)
                {
                    nNewWidth = (int)szGraph.getWidth();
                }
                if (szGraph.getHeight() > szNewPage.Height)
                {
                    nNewHeight = (int)szGraph.getHeight();
                }

                // Check if the page size is larger than the max page size. If so, then resize so that the page size is as the max page size.
                if (nNewWidth > szMaxPage.Width || nNewHeight > szMaxPage.Height)
                {
                    double nMaxPageAspectRatio = 1;
                    // A zero height keeps the aspect ratio at 1 instead of dividing by zero.
                    if (szMaxPage.Height != 0)
                    {
                      nMaxPageAspectRatio = (double)szMaxPage.Width / szMaxPage.Height;
                    }
                    double nOldPageAspectRatio = 1;
                    if (szNewPage.Height != 0)
                    {
                      nOldPageAspectRatio = (double)szNewPage.Width / szNewPage.Height;
                    }
                    // E.g. current page 1000x500 (ratio 2) and maximum 3000x3000 (ratio 1): 2 > 1,
                    // so width becomes 3000 and height 3000 / 2 = 1500.
                    if (nOldPageAspectRatio > nMaxPageAspectRatio)
                    {
                        // resize to max width
                        szNewPage.Width = szMaxPage.Width;
                        szNewPage.Height = (int)(szNewPage.Width / nOldPageAspectRatio);
                    }
                    else
                    {
                        // resize to max height
                        szNewPage.Height = szMaxPage.Height;
                        szNewPage.Width = (int)(szNewPage.Height * nOldPageAspectRatio);
                    }
                }
                else    // Fit page to the layout
                {
                    szNewPage.Width = nNewWidth;
                    szNewPage.Height = nNewHeight;
                }
                // The page is written back only when it had to grow.
                drw.LogPageSize = szNewPage;
            }

            // Fit background page
            if (layoutConfig.pageSettings.fitBackgroundToPage)
                FitBackgroundToPage(drw, szOrig, szNewPage);

            FitGraphCenterToPageMargins(drw);   // Center graph c
            // Returns true in every case, including when the page was capped at the maximum and
            // the graph still does not fit.
            return true;
        }

        /// <summary>
        /// Puts the graph center at the page center with Y negated for graph space; e.g. a 1000x800
        /// page gives (500, -400).
        /// </summary>
        private void SetGraphCenter(Drawing drw)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            Size szPage = drw.LogPageSize;

            graph.setCenter(szPage.Width / 2.0, -(szPage.Height / 2.0));
        }

        /// <summary>
        /// Shifts the page-centered position by half the difference between opposing margins; e.g.
        /// a 1000-wide page with left fraction 0.1 and right fraction 0.05 gives X = (1000 + 100 -
        /// 50) / 2 = 525.
        /// </summary>
        private void FitGraphCenterToPageMargins(Drawing drw)
        {
            TSDGraph graph = graphManager.getMainDisplayGraph();
            Size szPage = drw.LogPageSize;            

            // Set the graph center (TS graph space is turned upside down)
            if (layoutConfig.pageSettings.pageMarginLeft > 0 || layoutConfig.pageSettings.pageMarginRight > 0 ||
                layoutConfig.pageSettings.pageMarginTop > 0 || layoutConfig.pageSettings.pageMarginBottom > 0)
            {
                double nPageMarginLeft = layoutConfig.pageSettings.pageMarginLeft / 100;
                double nPageMarginRight = layoutConfig.pageSettings.pageMarginRight / 100;
                double nPageMarginTop = layoutConfig.pageSettings.pageMarginTop / 100;
                double nPageMarginBottom = layoutConfig.pageSettings.pageMarginBottom / 100;
                double nOffsetX = szPage.Width * nPageMarginLeft;
                double nOffsetXRight = szPage.Width * nPageMarginRight;
                double nOffsetY = szPage.Height * nPageMarginTop;
                double nOffsetYBottom = szPage.Height * nPageMarginBottom;
                graph.setCenter(
                    ((double)(szPage.Width + nOffsetX - nOffsetXRight)) / 2,
                    -((double)(szPage.Height + nOffsetY - nOffsetYBottom) / 2)
                    );
                return;
            }

            graph.setCenter(szPage.Width / 2.0, -(double)szPage.Height / 2);
        }

        /// <summary>
        /// Scales the width and height of every background-layer shape by the ratio of new to old
        /// page size; their X and Y positions are not scaled.
        /// </summary>
        private void FitBackgroundToPage(Drawing drw, System.Drawing.Size szPrevDrw, System.Drawing.Size szNewDrw)
        {
            // A zero new width or height leaves the background unchanged.
            if (szNewDrw.Width == 0 || szNewDrw.Height == 0)
                return;

            float nRatioWidth = (float)szNewDrw.Width / szPrevDrw.Width;
            float nRatioHeight = (float)szNewDrw.Height / szPrevDrw.Height;

            List<Shape> backgroundShapes = drw.GetShapeList(Layer.DXAPI_LAYER_BACKGROUND);
            foreach (Shape shape in backgroundShapes)
            {
                RectangleF rcPos = shape.PositionF;
                rcPos.Width *= nRatioWidth;
                rcPos.Height *= nRatioHeight;
                shape.PositionF = rcPos;
            }
        }

        #endregion Apply Layout

        #region Layout Constraints

        // Set layout constraints on the drawing layer
        protected void SetLayoutConstraints(Drawing drw, SynoFenInputTailor tailor)
        {
            // Trigger a set constraints event in NEON            
            if (constraintsCallBacks != null)
            {
                // Listeners run first and get the current run's list, so constraints they add are
                // included in the loop below.
                constraintsCallBacks(this, new LayoutConstraintsEventArgs(constraints, layoutConfig.layoutType));
            }

            // Create layout constraints.
            List<LayoutConstraint> layoutConst = LayoutConstraintFactory.GetLayoutConstraints(drw);

            // Apply locking from Neon
            if (layoutConst != null)
                constraints.AddRange(layoutConst);

            foreach (LayoutConstraint constraint in constraints)
            {
                // Each constraint registers itself on the tailor and is given this manager, which
                // it can use for the internal shape-to-node lookups.
                constraint.addToTailor(tailor, this);
            }


            // Check validness for (a) the constraints that were set in NEON and (b) the locking constraints applied from drawing
            if (constraintValidityCallBacks != null)
            {
                // Raised after all constraints are on the tailor and before the service runs.
                constraintValidityCallBacks(this, new LayoutConstraintsEventArgs(constraints, layoutConfig.layoutType));
            }
        }

        // Add constraint - to be called in NEONEXP when requested by user
        public void AddConstraint(LayoutConstraint constraint)
        {
            if (constraints == null)
                return;

            constraints.Add(constraint);
        }

        #endregion Layout Constraints

        #region Constraint Fulfillment

        /// <summary>
        /// No list means false; an empty list means true; the loop stops at the first unfulfilled
        /// constraint.
        /// </summary>
        protected bool ConstraintsFulfilled()
        {
            if (constraints == null)
                return false;

            foreach (LayoutConstraint constraint in constraints)
            {
                if (!constraint.isFulfilled())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Same rules as ConstraintsFulfilled, but checking validity.
        /// </summary>
        protected bool CheckConstraintsValidity()
        {
            if (constraints == null)
                return false;

            foreach (LayoutConstraint constraint in constraints)
            {
                if (!constraint.checkValidity())
                    return false;
            }
            return true;
        }

        #endregion Constraint Fulfillment

        #region Graph Manager

        /// <summary>
        /// A null shape or a shape that was filtered out and never mapped gives null; an exception
        /// during the lookup is swallowed and also gives null.
        /// </summary>
        internal TSDNode GetTsNodeFromDxShape(Shape shape)
        {
            if (shape == null)
                return null;

            TSDNode tsNode = null;

            try
            {
                if (DxShapesToTsNodes.ContainsKey(shape))
                    tsNode = DxShapesToTsNodes[shape];
                else
                    return null; // user threw away mapping
            }
            catch (Exception e)
            {
            }

            return tsNode;
        }

        /// <summary>
        /// Same rules as the node lookup, for links; links whose ends did not resolve to two
        /// distinct nodes give null.
        /// </summary>
        internal TSDEdge GetTsEdgeFromDxLinkShape(LinkShape shape)
        {
            if (shape == null)
                return null;

            TSDEdge tsEdge = null;

            try
            {
                if (DxLinkShapesToTsEdges.ContainsKey(shape))
                    tsEdge = DxLinkShapesToTsEdges[shape];
                else
                    return null; // user threw away mapping
            }
            catch (Exception e)
            {
            }

            return tsEdge;
        }

        /// <summary>
        /// Builds new per-run objects so no node, transform or constraint from an earlier run can
        /// be reached.
        /// </summary>
        private void ClearData()
        {
            graphManager = new TSDGraphManager();
            expTransform = new TSExpTransform();

            constraints = new List<LayoutConstraint>();

            ClearTStoDXMapping();
        }

        /// <summary>
        /// New empty dictionaries per run; shapes from a previous run no longer resolve to nodes.
        /// </summary>
        private void ClearTStoDXMapping()
        {
            DxShapesToTsNodes = new Dictionary<Shape, TSDNode>();
            DxLinkShapesToTsEdges = new Dictionary<LinkShape, TSDEdge>();
            DxTextShapesToTsNodeLabels = new Dictionary<TextShape, TSNodeLabel>();
            DxTextShapesToTsEdgeLabels = new Dictionary<TextShape, TSEdgeLabel>();
        }

        /// <summary>
        /// The indexer overwrites, so a shape listed twice gets two nodes but only the later one
        /// stays mapped.
        /// </summary>
        private void MapTsNodeToDxShape(TSDNode node, Shape shape)
        {
            DxShapesToTsNodes[shape] = node;
        }

        private void MapTsEdgeToDxShape(TSDEdge edge, LinkShape shape)
        {
            DxLinkShapesToTsEdges[shape] = edge;
        }

        #region InitializeGraph

        // Initialize node's size and position to the corresponding shape
        private bool InitializeNode(Shape shape)
        {
            TSDNode node = (TSDNode)graphManager.getMainDisplayGraph().addNode();
            if (node == null)
                return false;

            MapTsNodeToDxShape(node, shape);
            RectangleF boundsRect = shape.GetBounds(false);
            PointF ptCenter = shape.GetBoundsCenter(false);
            double nCenterX = ptCenter.X;
            double nCenterY = ptCenter.Y;
            // Sizes are scaled by the configured proportions only when page fitting is not the
            // enum value 0; e.g. bounds 100x60 with proportions 1.2 and 1.0 give a 120x60 node.
            double nPropX = 1;
            double nPropY = 1;

            // Fit the node size if and only if layout on the actual page,
            // in order to avoid node overlapps
             if ((int)layoutConfig.pageSettings.fitting != 0)            {
                 nPropX = layoutConfig.nodeSizeProportionalX;
                 nPropY = layoutConfig.nodeSizeProportionalY;
             }

             double nWidth = boundsRect.Width * nPropX;
             double nHeight = boundsRect.Height * nPropY;

            TSConstSize szShape = new TSConstSize(nWidth, nHeight);
            TSConstPoint ptCenterOrig = new TSConstPoint(nCenterX, nCenterY);
            TSPoint ptCenterTran = new TSPoint();

            // Transform (expand) the shape center.
            TransformPoint(ptCenterOrig, ptCenterTran);

            node.setSize(szShape);
            node.setCenter(ptCenterTran);

            // Add text labels
            if (layoutConfig.performLabelingDuringLayout && !layoutConfig.isFixedNodeLabels)
                AddNodeLabels(node, shape);


            return true;
        }

        // Initialize edge's source/target nodes and their connectors (if necessary)
        private bool InitializeEdge(LinkShape link)
        {
            Shape sourceShape = link.GetEndPointShapeAnsector1();
            if (sourceShape == null)
                return false;

            TSDNode srcNode = GetTsNodeFromDxShape(sourceShape);

            Shape targetShape = link.GetEndPointShapeAnsector2();
            if (targetShape == null)
                return false;

            TSDNode targetNode = GetTsNodeFromDxShape(targetShape);

            // Self-loops and links to filtered-out shapes are left out of the graph and are
            // therefore never routed or spread.
            if(srcNode != null && targetNode != null && srcNode != targetNode)
            {
                // The edge is created through the graph manager cast to PrinoVanManager.
                TSDEdge edge = (TSDEdge)((PrinoVanManager)graphManager).addEdge(srcNode, targetNode);
                if(edge == null)
                    return false;

                MapTsEdgeToDxShape(edge, link);

                // Init Connectors
                if (HasFixedConnectionPts(sourceShape))
                {
                    TSConnector srcConnector = srcNode.addConnector();
                    PointF ptConnector = link.startPt;
                    TSConstPoint ptFinal1 = new TSConstPoint(ptConnector.X, ptConnector.Y);
                    TSPoint ptTemp1 = new TSPoint(ptFinal1);

                    TransformPoint(ptFinal1, ptTemp1);                                        

                    // Set center positions
                    srcConnector.setCenter(ptTemp1);                    

                    edge.setSourceConnector(srcConnector);
                }
                // Same as for the source, using the link's end point on the target node.
                if (HasFixedConnectionPts(targetShape))
                {
                    TSConnector srcConnector = targetNode.addConnector();
                    PointF ptConnector = link.endPt;
                    TSConstPoint ptFinal1 = new TSConstPoint(ptConnector.X, ptConnector.Y);
                    TSPoint ptTemp1 = new TSPoint(ptFinal1);

                    TransformPoint(ptFinal1, ptTemp1);                                        

                    // Set center positions
                    srcConnector.setCenter(ptTemp1);                    

                    edge.setTargetConnector(srcConnector);
                }

                // Add text labels
                if (layoutConfig.performLabelingDuringLayout && !layoutConfig.isFixedEdgeLabels)
                {
                    // Existing bends are copied into the edge only when the layout service will
                    // not run, so labeling-only runs place edge labels along the link's current
                    // path.
                    if (!layoutConfig.isActiveService(Service.Layout))
                    {
                        List<PointF> ptBends = new List<PointF>();
                        if (link.GetBendPoints(ptBends))
                        {
                            for (int bend = 0; bend < ptBends.Count; bend++)
                            {
                                TSConstPoint ptBend = new TSConstPoint((double)ptBends[bend].X, (double)ptBends[bend].Y);
                                TSPoint ptTransBend = new TSPoint(ptBend);
                                TransformPoint(ptBend, ptTransBend);
                                edge.addLocalPathNode(edge.getTargetEdge(), ptTransBend);
                            }
                        }
                    }

                    // Edge labels are added after any bends so their initial centers relate to the
                    // final edge path.
                    AddEdgeLabels(edge, link);
                }
            }
            return true;
        }

        // Call a layout request on the graph manager and transform the outputs into XOutput
        private bool CallLayoutService(Drawing drw)
        {
            try
            {
                // Set tailor
                SynoFenInputTailor tailor = new SynoFenInputTailor(inputData);
                tailor.setGraphManager(graphManager);
                tailor.setAsCurrentOperation();

                // Layout after expansion/filtering
                tailor.setIncrementalLayout(layoutConfig.generalSettings.isIncrementalLayout);
                tailor.setPerformLabeling(layoutConfig.isActiveService(Service.Labeling));

                // Must come before the service run so every constraint is registered on the
                // tailor.
                SetLayoutConstraints(drw, tailor);

                if (layoutConfig.pageSettings.keepPageAspectRatio)
                {
                    // Take PageMargins and FitToLayout into account
                    double nAspectRatio = CalcLayoutAspectRatio(drw);
                    // The layout is asked for the page's aspect ratio adjusted for margins.
                    tailor.setAspectRatio(nAspectRatio);
                }

                // Dump tsl file if the option is set
                if (layoutConfig.debugSettings.generateInputTsl)
                    TslSaveGraph(@"Input.tsl");

                // Initialize data container
                TSServiceOutputData outputData = new TSServiceOutputData();

                // runs the service and retrieves the results
                layoutProxy.run(inputData, outputData);
                // Writes the service results back into the graph objects that the mapping
                // dictionaries point to.
                new TSApplyLayoutResults().apply(inputData, outputData);

                // Call constraint fulfillment function to check if any constraints failed.
                if (constraintFulfillmentCallBacks != null)
                {
                    constraintFulfillmentCallBacks(this, new LayoutConstraintsEventArgs(constraints, layoutConfig.layoutType));
                }

                // Dump tsl file if the option is set
                if (layoutConfig.debugSettings.generateOutputTsl)
                    TslSaveGraph(@"Output.tsl");

                // Disposed only on the success path.
                tailor.dispose();
            }
            catch (TSServiceException)
            {
                // An exception occurred
                MessageBox.Show(Resources.LAYOUT_FAILURE_MSG, Resources.LAYOUT_MSG_BOX_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);                
                return false;
            }
            
            return true;
        }

        // Returns a list of TSPEdges from the DX Shapes
        private bool GetEdgeList(List edgeList)
        {
            foreach (TSDEdge edge in DxLinkShapesToTsEdges.Values)
            {
                edgeList.add(edge);
            }
            return true;
        }

        /// <summary>
        /// Page width over height, multiplied by (1 + top + bottom margin fractions) and divided by
        /// (1 + left + right); e.g. a 1000x500 page without margins gives 2.
        /// </summary>
        private double CalcLayoutAspectRatio(Drawing drw)
        {
            Size szPage = drw.LogPageSize;
            return ((double)szPage.Width / szPage.Height) * (1 + layoutConfig.pageSettings.pageMarginTop / 100 + layoutConfig.pageSettings.pageMarginBottom / 100) /
                (1 + layoutConfig.pageSettings.pageMarginRight / 100 + layoutConfig.pageSettings.pageMarginLeft / 100);
        }

        #endregion InitializeGraph

        #region GraphManager

        // Return the shapes in the D - used to call the layout service
        public List<Shape> GetShapeList()
        {
            List<Shape> outShape = new List<Shape>();
            foreach (Shape currShape in DxShapesToTsNodes.Keys)
            {
                outShape.Add(currShape);
            }
            return outShape;
        }

        // Return the nodes in the graph - used to call the layout service
        public List<TSDNode> GetNodeList()
        {
            List<TSDNode> outNodes = new List<TSDNode>();
            foreach (TSDNode currNodes in DxShapesToTsNodes.Values)
            {
                outNodes.Add(currNodes);
            }
            return outNodes;
        }

        // Return the shapes in the D - used to call the layout service
        public List<LinkShape> GetLinkShapeList()
        {
            List<LinkShape> outShape = new List<LinkShape>();
            foreach (LinkShape currShape in DxLinkShapesToTsEdges.Keys)
            {
                outShape.Add(currShape);
            }
            return outShape;
        }

        // Return the shapes in the D - used to call the layout service
        public List<TSDEdge> GetEdgeList()
        {
            List<TSDEdge> outEdges = new List<TSDEdge>();
            foreach (TSDEdge currEdges in DxLinkShapesToTsEdges.Values)
            {
                outEdges.Add(currEdges);
            }
            return outEdges;
        }

        #endregion

        #endregion

        #region Layout Service

        /// <summary>
        /// Each branch sets general and style-specific options on a new tailor over inputData; any
        /// other layout type returns false, which stops Run.
        /// </summary>
        protected bool SetLayoutOptions(Drawing drw)
        {
            switch (layoutConfig.layoutType)
            {
                case LayoutManagerConfig.LayoutType.Symmetric:
                    return SetSymmetricLayoutOptions(drw);
                case LayoutManagerConfig.LayoutType.Circular:
                    return SetCircularLayoutOptions(drw);
                case LayoutManagerConfig.LayoutType.Hierarchic:
                    return SetHierarchicalLayoutOptions(drw);
                case LayoutManagerConfig.LayoutType.Orthogonal:                    
                    return SetOrthogonalLayoutOptions(drw);
                default:
                    return false;
            }            
        }

        /// <summary>
        /// The tailor writes quality and node spacing into inputData for the layout call made later
        /// in Run.
        /// </summary>
        protected bool SetSymmetricLayoutOptions(Drawing drw)
        {
            TSSymmetricLayoutInputTailor tailor = new TSSymmetricLayoutInputTailor(inputData);
            if (tailor == null)
                return false;
            
            // General options
            SetGeneralLayoutOptions(tailor);

            // Specific options
            LayoutManagerConfig.SymmetricSettings settings = layoutConfig.symmetricSettings;
            tailor.setQuality(settings.layoutQuality);
            tailor.setNodeSpacing(settings.nodeSpacing);

            return true;
        }

        /// <summary>
        /// Adds cluster spacing, style, balance and the cluster count range to the circular
        /// options; the cluster style is converted with LayoutManagerConfig.ToSynoFenType.
        /// </summary>
        protected bool SetCircularLayoutOptions(Drawing drw)
        {
            TSCircularLayoutInputTailor tailor = new TSCircularLayoutInputTailor(inputData);
            if (tailor == null)
                return false;

            // General options
            SetGeneralLayoutOptions(tailor);

            // Specific options
            LayoutManagerConfig.CircularSettings settings = layoutConfig.circularSettings;
            tailor.setQuality(settings.layoutQuality);
            tailor.setNodeSpacing(settings.nodeSpacing);
            tailor.setClusterSpacing(settings.clusterSpacing);
            tailor.setClusterLayoutStyle(LayoutManagerConfig.ToSynoFenType(settings.clusterLayoutType));
            tailor.setBalance(settings.clusteringBalance);
            tailor.setMinNumberOfClusters(settings.minClustersNum);
            tailor.setMaxNumberOfClusters(settings.maxClustersNum);

            return true;
        }

        /// <summary>
        /// Sets proportional and constant spacing in both directions, level direction and
        /// alignment, and keeps node sizes so shapes are not resized.
        /// </summary>
        protected bool SetHierarchicalLayoutOptions(Drawing drw)
        {
            TSHierarchicalLayoutInputTailor tailor = new TSHierarchicalLayoutInputTailor(inputData);
            if (tailor == null)
                return false;

            // General options
            SetGeneralLayoutOptions(tailor);

            // Specific options
            LayoutManagerConfig.HierarchicalSettings settings = layoutConfig.hierarchicalSettings;
            tailor.setQuality(settings.layoutQuality);
            tailor.setProportionalHorizontalSpacingBetweenNodes(settings.nodesProportionalHorizontalSpacing);
            tailor.setProportionalVerticalSpacingBetweenNodes(settings.nodesProportionalVerticalSpacing);
            tailor.setConstantHorizontalSpacingBetweenNodes(settings.nodesConstHorizontalSpacing);
            tailor.setConstantVerticalSpacingBetweenNodes(settings.nodesConstVerticalSpacing);
            tailor.setLevelDirection(settings.levelDirection);
            tailor.setLevelAlignment(settings.levelAlignment);
            tailor.setKeepNodeSizes(true);

            return true;
        }

        /// <summary>
        /// Orthogonal layout also gets a strict aspect ratio when the page ratio is kept, in
        /// addition to the plain aspect ratio CallLayoutService sets.
        /// </summary>
        protected bool SetOrthogonalLayoutOptions(Drawing drw)
        {
            TSOrthogonalLayoutInputTailor tailor = new TSOrthogonalLayoutInputTailor(inputData);
            if (tailor == null)
                return false;

            // General options
            SetGeneralLayoutOptions(tailor);

            // Specific options
            LayoutManagerConfig.OrthogonalSettings settings = layoutConfig.orthogonalSettings;
            tailor.setQuality(settings.layoutQuality);
            tailor.setHorizontalSpacingBetweenNodes(settings.nodesHorizontalSpacing);
            tailor.setVerticalSpacingBetweenNodes(settings.nodesVerticalSpacing);
            tailor.setHorizontalSpacingBetweenEdges(settings.edgesHorizontalSpacing);
            tailor.setVerticalSpacingBetweenEdges(settings.edgesVerticalSpacing);
            tailor.setKeepNodeSizes(true);

            if (layoutConfig.pageSettings.keepPageAspectRatio)
            {
                // Take PageMargins and FitToLayout into account
                double nAspectRatio = CalcLayoutAspectRatio(drw);
                tailor.setStrictAspectRatio(nAspectRatio);
            }

            return true;
        }

        /// <summary>
        /// Selects the main display graph and makes this tailor's style the current one; component
        /// spacing is only set when component detection is on.
        /// </summary>
        protected void SetGeneralLayoutOptions(TSGeneralLayoutInputTailor tailor)
        {
            if (tailor == null)
                return;

            tailor.setGraph(graphManager.getMainDisplayGraph());
            tailor.setAsCurrentLayoutStyle();
            tailor.setDetectDisconnectedNodes(layoutConfig.generalSettings.detectDisconnectedNodes);
            tailor.setDetectComponents(layoutConfig.generalSettings.detectComponents);
            if (layoutConfig.generalSettings.detectComponents)
            {
                tailor.setComponentConstantSpacing(layoutConfig.generalSettings.componentConstantSpacing);
            }
        }

        #endregion

        #region Transformation

        /// <summary>
        /// Without a transform the output point is left unchanged, e.g. callers passing new
        /// TSPoint() would keep that point's initial value.
        /// </summary>
        internal void TransformPoint(TSConstPoint inPoint, TSPoint outPoint)
        {
            if (expTransform == null)
                return;

            expTransform.transformPoint(inPoint, outPoint);
        }
        
        #endregion

        #region Layout

        /// <summary>
        /// Converts shapes to their nodes in a java ArrayList, skipping unmapped shapes; returns
        /// null only when the mapping dictionary does not exist.
        /// </summary>
        internal ArrayList ShapeListToNodeList(List<Shape> shapeList)
        {
            if (DxShapesToTsNodes == null)
                return null;

            ArrayList nodes = new ArrayList();
            foreach (Shape shape in shapeList)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    nodes.add(node);
                }
            }

            return nodes;
        }

        /// <summary>
        /// Same as ShapeListToNodeList, for links and edges.
        /// </summary>
        internal ArrayList LinkShapeListToEdgeList(List<LinkShape> linkList)
        {
            if (DxLinkShapesToTsEdges == null)
                return null;

            ArrayList edges = new ArrayList();
            foreach (LinkShape link in linkList)
            {
                TSDEdge edge = GetTsEdgeFromDxLinkShape(link);
                if (edge != null)
                {
                    edges.add(edge);
                }
            }

            return edges;
        }
        #endregion

        #region Labeling

        /// <summary>
        /// Moves each mapped text shape to its label's center transformed back into drawing space;
        /// labels of both nodes and edges are handled.
        /// </summary>
        private bool ApplyTSLabelingToDrawing(Drawing drw)
        {
            if (drw == null)
                return false;

            foreach (TextShape textShape in DxTextShapesToTsNodeLabels.Keys)
            {
                TSNodeLabel label = DxTextShapesToTsNodeLabels[textShape];
                if (label != null)
                {

                    // Get the node position
                    TSConstPoint outPoint = label.getCenter();
                    TSPoint newCenter = new TSPoint();

                    // Transform
                    TransformPoint(outPoint, newCenter);

                    // Set the node center
                    PointF ptNewCenter = new PointF((float)newCenter.getX(), (float)newCenter.getY());
                    textShape.CenterF = ptNewCenter;
                }
            }

            foreach (TextShape textShape in DxTextShapesToTsEdgeLabels.Keys)
            {
                TSEdgeLabel label = DxTextShapesToTsEdgeLabels[textShape];
                if (label != null)
                {
                    // Get the node position
                    TSConstPoint outPoint = label.getCenter();
                    TSPoint newCenter = new TSPoint();

                    // Transform
                    TransformPoint(outPoint, newCenter);

                    // Set the node center
                    PointF ptNewCenter = new PointF((float)newCenter.getX(), (float)newCenter.getY());
                    textShape.CenterF = ptNewCenter;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the flag so RemoveLabelsFromNodeBounds later knows to undo the change.
        /// </summary>
        private void AddLabelsToNodeBounds()
        {
            UpdateNodeBounds(true);
            nodeBoundsIncludeLabels = true;
        }

        /// <summary>
        /// Does nothing unless labels were added, so calling it on a fresh run leaves node sizes as
        /// InitializeNode set them.
        /// </summary>
        private void RemoveLabelsFromNodeBounds()
        {
            if (nodeBoundsIncludeLabels == false)
                return;

            UpdateNodeBounds(false);
            nodeBoundsIncludeLabels = false;
        }

        /// <summary>
        /// Resizes each node to its shape's bounds with or without labels and shifts its center by
        /// the difference between the shape's centers without and with labels, added when labels
        /// are included and subtracted when removed, so a remove after an add restores the center;
        /// e.g. a difference of (-10, 20) is added and later subtracted.
        /// </summary>
        private void UpdateNodeBounds(bool bAddLabels)
        {
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    // Get the bounds of a node and its labels
                    RectangleF rcBounds = shape.GetBounds(bAddLabels);
                    TSConstSize newSize = new TSConstSize(rcBounds.Width, rcBounds.Height);

                    node.setSize(newSize);

                    // Align node center and shape center
                    PointF ptOldShapeCenter = shape.GetBoundsCenter(true);
                    PointF ptNodeShapeCenter = shape.GetBoundsCenter(false);
                    TSPoint ptCenter = new TSPoint(node.getCenter());
                    if (bAddLabels)
                    {
                        ptCenter.setX(ptCenter.getX() + (ptNodeShapeCenter.X - ptOldShapeCenter.X));
                        ptCenter.setY(ptCenter.getY() + (ptNodeShapeCenter.Y - ptOldShapeCenter.Y));
                    }
                    else {
                        ptCenter.setX(ptCenter.getX() - (ptNodeShapeCenter.X - ptOldShapeCenter.X));
                        ptCenter.setY(ptCenter.getY() - (ptNodeShapeCenter.Y - ptOldShapeCenter.Y));
                    }
                    node.setCenter(ptCenter);
                }
            }
        }

        /// <summary>
        /// Each text child of the shape becomes a node label mapped back to that text shape; a null
        /// child collection counts as success with no labels.
        /// </summary>
        private bool AddNodeLabels(TSDNode node, Shape shape)
        {
            if (node == null || shape == null)
                return false;

            ElterixAPI.Collection childCollection = shape.GetChildren(DxAPIShapeFilter.TextShapeFilter);
            if (childCollection == null)    // no labels
                return true;
          
            foreach(TextShape textShape in childCollection)
            {
                TSNodeLabel label = node.addLabel();
                DxTextShapesToTsNodeLabels[textShape] = label;

                SetLabelAttributes(textShape, label);
            }
            
            return true;
        }

        /// <summary>
        /// Same as AddNodeLabels, for the text children of a link.
        /// </summary>
        private bool AddEdgeLabels(TSDEdge edge, LinkShape link)
        {
            if (edge == null || link == null)
                return false;

            ElterixAPI.Collection childCollection = link.GetChildren(DxAPIShapeFilter.TextShapeFilter);
            if (childCollection == null)    // no labels
                return true;

            foreach (TextShape textShape in childCollection)
            {
                TSEdgeLabel label = edge.addLabel();
                DxTextShapesToTsEdgeLabels[textShape] = label;
                SetLabelAttributes(textShape, label);
            }

            return true;
        }

        // Set the label's size, center, text and fixed mode
        private void SetLabelAttributes(TextShape textShape, TSLabel label)
        {
            label.setText(textShape.Text);
                        
            // Set the bounds
            RectangleF rcBounds = textShape.GetBounds(false);
            PointF ptCenter = textShape.CenterF;

            TSConstSize szLabel = new TSConstSize(rcBounds.Width, rcBounds.Height);
            TSConstPoint ptLabelOrig = new TSConstPoint(ptCenter.X, ptCenter.Y);
            TSPoint ptLabelTran = new TSPoint();

            // Transform (expand) the node center.
            TransformPoint(ptLabelOrig, ptLabelTran);

            label.setSize(szLabel);
            label.setCenter(ptLabelTran);
        }

        /// <summary>
        /// Used only for labeling-only runs; a TSServiceException returns false, which Run ignores,
        /// so labels are then written back from their current centers.
        /// </summary>
        private bool CallLabelingService()
        {
            try
            {
                SetLabelingOptions();

                // initialize data container
                TSServiceOutputData outputData = new TSServiceOutputData();

                // run the service and retrieve the results
                layoutProxy.run(inputData, outputData);
                (new TSApplyLayoutResults()).apply(inputData, outputData);
            }
            catch(TSServiceException e)
            {
                // An exception occurred
                return false;
            }

            return true;
        }

        /// <summary>
        /// With both label kinds fixed no tailor is created; otherwise labels are set as not fixed
        /// and given orientation, region, location or association from the config.
        /// </summary>
        private bool SetLabelingOptions()
        {
            if (layoutConfig.isFixedNodeLabels && layoutConfig.isFixedEdgeLabels)
                return true;

            TSLabelingInputTailor tailor = new TSLabelingInputTailor(inputData);
            tailor.setGraphManager(graphManager);
            tailor.setAsCurrentOperation();            
            tailor.setPerformLabeling(true);

            // node labels
            if (!layoutConfig.isFixedNodeLabels)
            {
                LayoutManagerConfig.LabelingSettings.NodeLabelSettings settings = layoutConfig.labelingSettings.nodeLabelSettings;
                foreach (TSNodeLabel label in DxTextShapesToTsNodeLabels.Values)
                {
                    tailor.setOrientation(label, settings.orientation);
                    tailor.setRegion(label, settings.region);
                    tailor.setLocation(label, settings.location);
                    tailor.setFixed(label, false);
                }
            }

            // edge labels
            if (!layoutConfig.isFixedEdgeLabels)
            {
                LayoutManagerConfig.LabelingSettings.EdgeLabelSettings settings = layoutConfig.labelingSettings.edgeLabelSettings;
                foreach (TextShape tShape in DxTextShapesToTsEdgeLabels.Keys)
                {
                    TSEdgeLabel label = DxTextShapesToTsEdgeLabels[tShape];
                    tailor.setRegion(label, settings.region);
                    tailor.setFixed(label, false);

                    // Fix labeling according to the cardinality value in DX                    
                    if (settings.association == LayoutManagerConfig.LabelingSettings.EdgeLabelSettings.AssociationStatus.Dynamic)
                    {
                        // In dynamic mode a source association is passed as 0, a destination
                        // association as 2, and any other as 1.
                        switch (tShape.Association)
                        {
                            case DxAPI.DxAPITextShapeAssociation.AssocSource:
                                tailor.setAssociation(label, 0);
                                break;
                            case DxAPI.DxAPITextShapeAssociation.AssocDest:
                                tailor.setAssociation(label, 2);
                                break;
                            default:
                                tailor.setAssociation(label, 1);
                                break;
                        }
                    }
                    else
                        tailor.setAssociation(label, settings.association);
                }
            }

            return true;
        }

        #endregion

        #region Routing

        #region Apply Routing

        /// <summary>
        /// Spreading runs before routing so routed links start from the spread endpoints; no
        /// routing mode leaves the link geometry as spreading left it.
        /// </summary>
        private void ApplyTSRoutingToDrawing()
        {
            if (layoutConfig.spreadLinks)
            {
                SpreadLinks();
            }

            if (layoutConfig.routeLinks != LayoutManagerConfig.LinkRouting.None)
            {
                RouteLinksInDrawing();
            }
        }

        // Spread links around the connected node
        private void SpreadLinks()
        {
            bool bReroute = (layoutConfig.routeLinks == LayoutManagerConfig.LinkRouting.None);
            bool bResetLabels = !layoutConfig.isActiveService(Service.Labeling) || layoutConfig.isFixedEdgeLabels;

            foreach (LinkShape link in DxLinkShapesToTsEdges.Keys)
            {
                TSDEdge edge = GetTsEdgeFromDxLinkShape(link);
                SpreadLink(link, edge, bReroute, bResetLabels);
            }
        }

        // Change the links endpoints so they will not intersect one another.
        // This is done by setting the links points on the perimeters of the nodes.
        // if a node is too small, then it will be ignored.
        private void SpreadLink(LinkShape link, TSDEdge edge, bool bReroute, bool bResetLabels)
        {
            // Spread links if the nodes are not container (layout constraint) nodes
            TSConstPoint ptSrc = edge.getSourcePoint();
            TSPoint ptTSSrc = new TSPoint(ptSrc);
            TransformPoint(ptSrc, ptTSSrc);

            TSConstPoint ptTarget = edge.getTargetPoint();
            TSPoint ptTSTarget = new TSPoint(ptTarget);
            TransformPoint(ptTarget, ptTSTarget);

            Shape padSrc = link.GetEndPointShapeAnsector1();
            if (!(padSrc is ContainerShape) && !padSrc.IsRotated)
            {
                PointF ptPadSrc = new PointF((float)ptTSSrc.getX(), (float)ptTSSrc.getY());
                
                // Move off the midst of the node to let space for other links
                // Routing calculates the connector point
                if (layoutConfig.routeLinks != LayoutManagerConfig.LinkRouting.Orthogonal)
                {
                    ptPadSrc = CalcPtOnReducedNodeSize(padSrc, ptPadSrc);
                }

                link.SetStartPt(ptPadSrc, bReroute, bResetLabels);
            }        

            Shape padTarget = link.GetEndPointShapeAnsector2();
            if (!(padTarget is ContainerShape) && !padTarget.IsRotated)
            {
                PointF ptPadTarget = new PointF((float)ptTSTarget.getX(), (float)ptTSTarget.getY());;

                // Move off the midst of the node to let space for other links
                // Routing calculates the connector point
                if (layoutConfig.routeLinks != LayoutManagerConfig.LinkRouting.Orthogonal)
                {
                    ptPadTarget = CalcPtOnReducedNodeSize(padTarget, ptPadTarget);
                }

                link.SetEndPt(ptPadTarget, bReroute, bResetLabels);
            }
        }

        // Calcualte a ptPass's new location according to the reduced node size. This is used to stretch links.
        private PointF CalcPtOnReducedNodeSize(Shape shape, PointF pt)
        {
            PointF ptCenter = shape.GetBoundsCenter(false);
            RectangleF bounds = shape.GetBounds(false);
            RectangleF origBounds = bounds;

            bounds.Width = bounds.Width * 0.95f;
            bounds.Height = bounds.Height * 0.95f;
            bounds.X = ptCenter.X - bounds.Width / 2;
            bounds.Y = ptCenter.Y - bounds.Height / 2;

            pt.X = bounds.Left + Math.Abs(pt.X - origBounds.Left) * (bounds.Width / origBounds.Width);
            pt.Y = bounds.Top + Math.Abs(pt.Y - origBounds.Top) * (bounds.Height / origBounds.Height);

            return pt;
        }

        // Apply the bendpoints
        private void RouteLinksInDrawing()
        {
            foreach (LinkShape link in DxLinkShapesToTsEdges.Keys)
            {
                TSDEdge tsEdge = GetTsEdgeFromDxLinkShape(link);

                List<PointF> TSOutputBends = GetBendPoints(link, tsEdge);

                switch (layoutConfig.routeLinks)
                {
                    case LayoutManagerConfig.LinkRouting.Straight:

                        // Set link style to straight
                        link.LinkStyle = DxAPILinkConnType.Airline;
                        break;

                    case LayoutManagerConfig.LinkRouting.Curves:
                        // Set link style to straight
                        link.LinkStyle = DxAPILinkConnType.Airline;
                        link.Route(TSOutputBends);

                        break;

                    case LayoutManagerConfig.LinkRouting.Orthogonal:
                        link.RouteOrthogonally(TSOutputBends);
                        break;
                }
            }
        }

        // Return a list of PointF which are bend TS points.
        private List<PointF> GetBendPoints(LinkShape link, TSDEdge edge)
        {
            // Get the bends from TS
            List ptEdgeBends = edge.bendPoints();
            int nBends = ptEdgeBends.size();
            List<PointF> retList = new List<PointF>(nBends);

            for (int i = 0; i < nBends; i++)
            {
                TSConstPoint point = (TSConstPoint)ptEdgeBends.get(i);
                TSPoint newPoint = new TSPoint();
                TransformPoint(point, newPoint);

                PointF p = new PointF((float)newPoint.getX(), (float)newPoint.getY());
                retList.Add(p);
            }

            return retList;
        }

        #endregion Apply Routing

        // Link points should be on the input graph
        private bool HasFixedConnectionPts(Shape shape)
        {
            if ((shape is ContainerShape ) || shape.IsRotated)
                return true;

            // Connection points will be spread around the node by default
            if (!layoutConfig.spreadLinks)
                return true;

            // Connection points maintain their original locations when
            // only labeling service is performed
            if (layoutConfig.isOnlyService(Service.Labeling))
                return true;

            return false;
        }

        /// <summary>
        /// Routes all mapped edges with node sizes and positions fixed, so only link paths change;
        /// a TSServiceException returns false and Run stops.
        /// </summary>
        private bool CallRoutingService(Drawing drw)
        {
            try
            {
                // Set tailor
                TSRoutingInputTailor tailor = new TSRoutingInputTailor(inputData);
                tailor.setGraphManager(graphManager);
                tailor.setAsCurrentOperation();

                // Set list of edges to be routed
                java.util.List edgeList = new ArrayList();
                GetEdgeList(edgeList);
                tailor.setEdgeList(edgeList);

                // When links were spread, nodes are shrunk before routing to carry the spreading
                // locations into the routing input.
                if (layoutConfig.spreadLinks)
                {
                    // Reduce nodes size in order to carry the spreading locations from layout
                    ReduceNodeSizes();
                }

                // Fixed sizes and positions of nodes
                tailor.setFixedSizes(true);
                tailor.setFixedPositions(true);

                // Initialize data container
                TSServiceOutputData outputData = new TSServiceOutputData();

                // Run the service and retrieve the results
                layoutProxy.run(inputData, outputData);
                (new TSApplyLayoutResults()).apply(inputData, outputData);
            }
            catch(TSServiceException e)
            {
                return false;
            }       
            return true;
        }

        // Reduce node sizes in order to carry the spreading from TS graph linking
        private void ReduceNodeSizes()
        {
            foreach (Shape shape in DxShapesToTsNodes.Keys)
            {
                TSDNode node = GetTsNodeFromDxShape(shape);
                if (node != null)
                {
                    // Get the node position
                    TSPoint newPoint = new TSPoint(node.getCenter());
                    RectangleF rcNode = shape.GetBounds(false);
                    PointF ptCenter = shape.GetBoundsCenter(false);

                    TSSize szShape = new TSSize((rcNode.Width * 0.95f), (rcNode.Height * 0.95f));
                    node.setSize(szShape);
                    if (nodeBoundsIncludeLabels)
                    {
                        PointF ptOldShapeCenter = shape.GetBoundsCenter(true);
                        newPoint.setX(newPoint.getX() + (ptCenter.X - ptOldShapeCenter.X));
                        newPoint.setY(newPoint.getY() - (ptCenter.Y - ptOldShapeCenter.Y));
                    }
                    node.setCenter(newPoint);
                }
            }
        }
        #endregion
    }
}
