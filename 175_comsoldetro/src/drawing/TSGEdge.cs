/*
 * Gives a graph edge geometry in two coordinate spaces: local coordinates supplied by subclasses,
 * and coordinates mapped through the graph returned by getTransformGraph. Subclasses implement the
 * local endpoints and bounds. Every non-local getter reads the matching local value and, when a
 * transform graph exists, passes it through that graph's expandedTransform methods.
 * getProjectionPoint goes the other way: it maps a point into local space, projects it there, then
 * maps the results back out. The explicit TSAbstractGraphObject members only forward to the
 * inherited graph-object methods.
 */
using com.soldetro.drawing.geometry;
using com.soldetro.graph;
using com.soldetro.util;
using IKVM.Attributes;
using java.lang;

namespace com.soldetro.drawing
{
    [System.Serializable]
    [SourceFile(null)]
    [Implements(new string[] { "com.soldetro.drawing.TSGeometricObject" })]
    public abstract class TSGEdge : TSEdge, TSGeometricObject, TSAbstractGraphObject
    {
        private const long serialVersion = 1L;

        public TSGEdge()
        {
            System.GC.KeepAlive(this);
        }

        // Subclasses supply the two local endpoints; every other endpoint, point-on-edge and
        // projection query in this class is built from them.
        public abstract TSConstPoint getLocalSourcePoint();

        public abstract TSConstPoint getLocalTargetPoint();

        // Subclasses supply the local bounds; the local left, right, top and bottom getters, and
        // through them the transformed ones, read this rectangle.
        [HideFromReflection]
        public abstract TSConstRect getBounds();

        [HideFromReflection]
        public abstract TSConstRect getLocalBounds();

        [HideFromReflection]
        public abstract bool intersects(TSConstRect p0);

        [HideFromReflection]
        public abstract bool locallyIntersects(TSConstRect p0);

        [HideFromReflection]
        public abstract bool intersects(double p0, double p1, double p2, double p3);

        [HideFromReflection]
        public abstract bool locallyIntersects(double p0, double p1, double p2, double p3);

        [HideFromReflection]
        public abstract double distanceTo(double p0, double p1, double p2, double p3);

        [HideFromReflection]
        public abstract double localDistanceTo(double p0, double p1, double p2, double p3);

        protected internal static void Reserved()
        {
        }

        // Chooses the graph whose transform applies to the edge. An intergraph edge takes the
        // common owner graph that the owner graph's manager reports for it, and the manager must
        // be a TSDGraphManager or the cast throws. Any other edge uses its own owner graph.
        public override PrinoVan getTransformGraph()
        {
            if (isIntergraphEdge())
            {
                TSDGraphManager tsdgraphManager = (TSDGraphManager)getOwnerGraph().getOwnerGraphManager();
                return tsdgraphManager.getCommonOwnerGraph(this);
            }
            return getOwnerGraph();
        }

        public virtual double getBottom()
        {
            // Callers cast the transform graph to TSDGraph, so a graph of another type throws
            // here. A null graph or an anchor graph leaves the local value unchanged.
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && !tsdgraph.isAnchorGraph())
            {
                return tsdgraph.expandedTransformY(getLocalBottom());
            }
            return getLocalBottom();
        }

        public virtual double getLeft()
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && !tsdgraph.isAnchorGraph())
            {
                return tsdgraph.expandedTransformX(getLocalLeft());
            }
            return getLocalLeft();
        }

        public virtual double getRight()
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && !tsdgraph.isAnchorGraph())
            {
                return tsdgraph.expandedTransformX(getLocalRight());
            }
            return getLocalRight();
        }

        public virtual double getSourceX()
        {
            return getSourcePoint().getX();
        }

        public virtual double getSourceY()
        {
            return getSourcePoint().getY();
        }

        public virtual double getTargetX()
        {
            return getTargetPoint().getX();
        }

        public virtual double getTargetY()
        {
            return getTargetPoint().getY();
        }

        public virtual double getTop()
        {
            // Reads the local value before fetching the graph; the result matches getBottom,
            // getLeft and getRight, with an anchor graph again leaving the value local.
            double localTop = getLocalTop();
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null && !tsdgraph.isAnchorGraph())
            {
                localTop = tsdgraph.expandedTransformY(localTop);
            }
            return localTop;
        }

        public virtual TSConstPoint getSourcePoint()
        {
            // Unlike the bound getters, the point getters transform whenever the graph is
            // non-null, including an anchor graph. The local point is copied into a new TSPoint so
            // the transform mutates the copy in place.
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null)
            {
                TSPoint tspoint = new TSPoint(getLocalSourcePoint());
                tsdgraph.expandedTransformPoint(tspoint);
                return tspoint;
            }
            return getLocalSourcePoint();
        }

        public virtual TSConstPoint getTargetPoint()
        {
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null)
            {
                TSPoint tspoint = new TSPoint(getLocalTargetPoint());
                tsdgraph.expandedTransformPoint(tspoint);
                return tspoint;
            }
            return getLocalTargetPoint();
        }

        public virtual double getLocalSourceX()
        {
            return getLocalSourcePoint().getX();
        }

        public virtual double getLocalSourceY()
        {
            return getLocalSourcePoint().getY();
        }

        public virtual double getLocalTargetX()
        {
            return getLocalTargetPoint().getX();
        }

        public virtual double getLocalTargetY()
        {
            return getLocalTargetPoint().getY();
        }

        public virtual double getLocalBottom()
        {
            return getLocalBounds().getBottom();
        }

        public virtual double getLocalLeft()
        {
            return getLocalBounds().getLeft();
        }

        // Top minus bottom, so top is the larger y value: local top 30 and bottom 10 give a height
        // of 20.
        public virtual double getLocalHeight()
        {
            return getLocalTop() - getLocalBottom();
        }

        // Linear interpolation from source (d = 0) to target (d = 1), with d clamped to that
        // range. Source (0,0), target (10,20) and d = 0.25 give (2.5, 5), while d = -3 returns the
        // source point itself.
        public virtual TSConstPoint getLocalPointOnEdge(double d)
        {
            if (d <= 0.0)
            {
                return getLocalSourcePoint();
            }
            if (d >= 1.0)
            {
                return getLocalTargetPoint();
            }
            TSConstPoint localSourcePoint = getLocalSourcePoint();
            TSConstPoint localTargetPoint = getLocalTargetPoint();
            double x = localSourcePoint.getX();
            double targetX = localTargetPoint.getX();
            double y = localSourcePoint.getY();
            double targetY = localTargetPoint.getY();
            return new TSConstPoint(x + d * (targetX - x), y + d * (targetY - y));
        }

        // Projects tscp onto the straight segment from source to target, writes the nearest point
        // on that segment into tsp, and returns its distance from the source along the segment.
        // Source (0,0), target (10,0) and point (4,3) give a ratio of 40 / 100 = 0.4, so tsp
        // becomes (4,0) and the result is 0.4 × 10 = 4.
        public virtual double getLocalProjectionPoint(TSConstPoint tscp, TSPoint tsp)
        {
            TSConstPoint localSourcePoint = getLocalSourcePoint();
            TSConstPoint localTargetPoint = getLocalTargetPoint();
            double sourceX = localSourcePoint.getX();
            double sourceY = localSourcePoint.getY();
            double targetX = localTargetPoint.getX();
            double targetY = localTargetPoint.getY();
            double dx = targetX - sourceX;
            double dy = targetY - sourceY;
            double vx = tscp.getX() - sourceX;
            double vy = tscp.getY() - sourceY;
            double num9 = dx * dx + dy * dy;
            // A zero-length edge leaves the ratio at 0 instead of dividing by zero, so tsp becomes
            // the source point and the result is 0.
            if (num9 != 0.0)
            {
                num9 = (vx * dx + vy * dy) / num9;
            }
            // Ratios outside 0..1 are clamped, so points beyond either end project onto that
            // endpoint. The clamped ratio also scales the returned distance.
            if (num9 <= 0.0)
            {
                num9 = 0.0;
                tsp.setLocation(sourceX, sourceY);
            }
            else if (num9 >= 1.0)
            {
                num9 = 1.0;
                tsp.setLocation(targetX, targetY);
            }
            else
            {
                tsp.setLocation(sourceX + num9 * dx, sourceY + num9 * dy);
            }
            return num9 * Math.sqrt(dx * dx + dy * dy);
        }

        public virtual double getLocalRight()
        {
            return getLocalBounds().getRight();
        }

        public virtual double getLocalTop()
        {
            return getLocalBounds().getTop();
        }

        public virtual double getLocalWidth()
        {
            return getLocalRight() - getLocalLeft();
        }

        // Interpolates in local space first and then transforms the point, so the fraction d is
        // measured along the local segment.
        public virtual TSConstPoint getPointOnEdge(double d)
        {
            TSPoint tspoint = new TSPoint(getLocalPointOnEdge(d));
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null)
            {
                tsdgraph.expandedTransformPoint(tspoint);
            }
            return tspoint;
        }

        // tscp is copied before it is inverse-transformed into local space, so the caller's point
        // is not modified.
        public virtual double getProjectionPoint(TSConstPoint tscp, TSPoint tsp)
        {
            TSPoint tspoint = new TSPoint(tscp);
            TSDGraph tsdgraph = (TSDGraph)getTransformGraph();
            if (tsdgraph != null)
            {
                tsdgraph.inverseExpandedTransformPoint(tspoint);
            }
            double num = getLocalProjectionPoint(tspoint, tsp);
            // The local distance is carried as a square size so the graph can scale it; only the
            // transformed width is returned as the distance along the edge.
            TSSize tssize = new TSSize(num, num);
            if (tsdgraph != null)
            {
                tsdgraph.expandedTransformSize(tssize);
                // tsp was filled in local coordinates by the projection, so it is transformed back
                // into the same space as tscp.
                tsdgraph.expandedTransformPoint(tsp);
            }
            return tssize.getWidth();
        }

        public virtual double getXOnEdge(double d)
        {
            return getPointOnEdge(d).getX();
        }

        public virtual double getLocalXOnEdge(double d)
        {
            return getLocalPointOnEdge(d).getX();
        }

        public virtual double getYOnEdge(double d)
        {
            return getPointOnEdge(d).getY();
        }

        public virtual double getLocalYOnEdge(double d)
        {
            return getLocalPointOnEdge(d).getY();
        }

        // Width and height are taken from the left, right, top and bottom getters, so they use
        // the same transformed coordinates.
        public virtual double getWidth()
        {
            return getRight() - getLeft();
        }

        public virtual double getHeight()
        {
            return getTop() - getBottom();
        }

        protected internal override string getAttributeString()
        {
            // Adds the local bounds on a new, tab-indented line after the base attributes.
            return base.getAttributeString() + TSSystem.eol + "\tbounds = " + getLocalBounds();
        }

        // This class always reports level 1.
        public override int levelNumber()
        {
            return 1;
        }

        // The explicit TSAbstractGraphObject members, hidden from Java, each forward to the
        // inherited public method of the same name.
        [HideFromJava]
        void TSAbstractGraphObject.emptyTopology()
        {
            emptyTopology();
        }

        [HideFromJava]
        long TSAbstractGraphObject.getID()
        {
            return getID();
        }

        [HideFromJava]
        bool TSAbstractGraphObject.isOwned()
        {
            return isOwned();
        }

        [HideFromJava]
        PrinoVan TSAbstractGraphObject.getOwnerGraph()
        {
            return getOwnerGraph();
        }

        [HideFromJava]
        PrinoVanObject TSAbstractGraphObject.getOwner()
        {
            return getOwner();
        }

        [HideFromJava]
        PrinoVanManager TSAbstractGraphObject.getOwnerGraphManager()
        {
            return getOwnerGraphManager();
        }

        [HideFromJava]
        object TSAbstractGraphObject.getName()
        {
            return getName();
        }

        [HideFromJava]
        object TSAbstractGraphObject.getTag()
        {
            return getTag();
        }

        [HideFromJava]
        void TSAbstractGraphObject.setName(object obj)
        {
            setName(obj);
        }

        [HideFromJava]
        void TSAbstractGraphObject.setTag(object obj)
        {
            setTag(obj);
        }

        [HideFromJava]
        string TSAbstractGraphObject.getText()
        {
            return getText();
        }

        [HideFromJava]
        object TSAbstractGraphObject.getUserObject()
        {
            return getUserObject();
        }

        [HideFromJava]
        void TSAbstractGraphObject.setUserObject(object obj)
        {
            setUserObject(obj);
        }

        [HideFromJava]
        bool TSAbstractGraphObject.isVisible()
        {
            return isVisible();
        }

        [HideFromJava]
        void TSAbstractGraphObject.setVisible(bool flag)
        {
            setVisible(flag);
        }

        // Deserialization constructor; it passes the stored state to the base class and restores
        // nothing of its own.
        [HideFromJava]
        protected TSGEdge(System.Runtime.Serialization.SerializationInfo serialization_info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(serialization_info, ctxt)
        {
        }
    }
}
