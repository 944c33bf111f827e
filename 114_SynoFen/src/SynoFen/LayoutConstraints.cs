/*
 * Wraps a drawing's layout constraints in objects that can be written to and read from an XML
 * string, and pushed into a SynoFenInputTailor before a layout runs. LayoutConstraintFactory reads
 * a drawing's constraints and builds the matching LayoutConstraint subclass from each constraint's
 * subtype and shapes. It then restores the style and per-type attributes through loadFromXml, and
 * it can also create new drawing constraints from a shape selection, storing their attrsToXml
 * output. Each subclass's internalAddToTailor converts its shapes or links to layout nodes or
 * edges through the LayoutManager and asks the tailor to create the library constraint.
 * LayoutConstraint keeps that constraint and forwards style, validity, fulfilment and support
 * queries to it. Queries made before addToTailor, or after a conversion returned null, find no
 * library constraint.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Collections.Generic;
using DxAPI;
using com.soldetro.drawing;
using com.soldetro.drawing.geometry;
using com.soldetro.service.layout;
using java.lang;
using SynoFen.Properties;
using ArrayList = java.util.ArrayList;

namespace SynoFen
{
    /// <summary>
    /// Base for every wrapper: it holds the style, the priority, the lookup key and, after
    /// addToTailor, the library constraint the tailor returned. Subclasses supply
    /// internalAddToTailor to create that constraint and tsClassName to name its type for
    /// isSupported.
    /// </summary>
    public abstract class LayoutConstraint : HasPriorityConstraint
    {
        public int Style
        {
            get { return m_style; }
            set { m_style = value; }
        }
        public int Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        /// <summary>
        /// Stays -1 until a caller or loadFromXml sets it; it is written into the XML and applied
        /// to the library constraint in addToTailor.
        /// </summary>
        protected int m_style = -1;

        /// <summary>
        /// Copied from the drawing constraint's LookupKey by
        /// LayoutConstraintFactory.CreateLayoutConstraint.
        /// </summary>
        public string LookupKey { get; set; }

        /// <summary>
        /// Implementations convert their shapes or links and assign synoFenConstraint from the
        /// tailor; returning without assigning leaves it null.
        /// </summary>
        abstract protected void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager);
        /// <summary>
        /// Full .NET type name of the library constraint class, which isSupported looks up by name
        /// while no library constraint exists yet.
        /// </summary>
        abstract protected string tsClassName {get; }

        private int m_priority;

        /// <summary>
        /// Null until internalAddToTailor succeeds; every forwarding method below checks it first.
        /// </summary>
        private SynoFenConstraint m_synoFenConstraint;

        /// <summary>
        /// Call order matters: the subclass creates the library constraint first, and only then can
        /// the style be applied to it and its validity checked. When creation is skipped, the style
        /// step is passed over and checkValidity returns false.
        /// </summary>
        public void addToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            internalAddToTailor(tailor,manager);

            // Set any remaining attributes.
            if (this.synoFenConstraint != null)
            {
                this.synoFenConstraint.setStyle(Style);
            }

            // Check the validity of the constraint.
            this.checkValidity();
        }

        /// <summary>
        /// Reports false while no library constraint exists, otherwise defers to the library
        /// constraint.
        /// </summary>
        public bool checkValidity()
        {
            if (this.synoFenConstraint == null)
            {
                return false;
            }
            return this.synoFenConstraint.checkValidity();
        }

        /// <summary>
        /// Returns false before addToTailor or after a skipped creation, so an unapplied constraint
        /// is never reported as fulfilled.
        /// </summary>
        public bool isFulfilled()
        {
            if (this.synoFenConstraint == null)
            {
                return false;
            }
            return this.synoFenConstraint.isFulfilled();
        }

        /// <summary>
        /// Before addToTailor the check is made against the library class found by name through
        /// Class.forName; afterwards it is made against the created instance.
        /// </summary>
        public bool isSupported(int layoutStyle)
        {
            if (this.synoFenConstraint == null)
            {
                return SynoFenConstraints.isSupported(Class.forName(this.tsClassName), layoutStyle);
            }
            return SynoFenConstraints.isSupported(this.synoFenConstraint, layoutStyle);
        }

        /// <summary>
        /// Returns false for an empty string and for any exception, including malformed XML or a
        /// missing or non-numeric style attribute thrown from the overload below. A null string
        /// throws on Length inside the try, so it also returns false.
        /// </summary>
        public virtual bool loadFromXml(string strXML)
        {
            try
            {
                if (strXML.Length == 0)
                {
                    return false;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);

                return loadFromXml(xmlDoc);
            }
            catch (System.Exception ) { return false; }
        }

        /// <summary>
        /// Reads only the style attribute of the root element, whatever that element is named;
        /// subclass overrides call this first and then read their own child element.
        /// </summary>
        protected virtual bool loadFromXml(XmlDocument xmlDoc)
        {
            // Get the root element of the document.
            XmlElement constraintRoot = xmlDoc.DocumentElement;
            if (constraintRoot == null)
            {
                return false;
            }

            // Get the style.
            XmlAttribute val = constraintRoot.Attributes["style"];
            Style = int.Parse(val.Value);

            return true;
        }

        /// <summary>
        /// Serializes into a fresh document and copies its InnerXml into strXML only on success; on
        /// failure strXML keeps the caller's value.
        /// </summary>
        public virtual bool attrsToXml(ref string strXML)
        {
            XmlDocument constraintDoc = new XmlDocument();
            bool good = false;
            if (attrsToXml(constraintDoc))
            {
                strXML = constraintDoc.InnerXml;
                good = true;
            }

            return good;
        }

        /// <summary>
        /// Creates the root element named by the LAYOUT_CONSTRAINT_TAG resource and gives it the
        /// style, for example style="-1" for an unset style; subclass overrides append their own
        /// child under this root. Any exception yields false, and the root is then not appended.
        /// </summary>
        protected virtual bool attrsToXml(XmlDocument xmlDoc)
        {
            try
            {
                XmlElement constraint = xmlDoc.CreateElement(SynoFen.Properties.Resources.LAYOUT_CONSTRAINT_TAG);
                constraint.SetAttribute("style", Style.ToString());

                xmlDoc.AppendChild(constraint);
                return true;
            }
            catch (System.Exception ) { }

            return false;
        }

        /// <summary>
        /// Protected; in this code only the subclasses' internalAddToTailor assign it.
        /// </summary>
        protected SynoFenConstraint synoFenConstraint
        {
            get { return m_synoFenConstraint; }
            set { m_synoFenConstraint = value; }
        }
    }

    /// <summary>
    /// Base for constraints over one ordered list of shapes, which internalAddToTailor converts to
    /// a node list through LayoutManager.ShapeListToNodeList.
    /// </summary>
    public abstract class ShapeListConstraint : LayoutConstraint
    {
        public void addShape(Shape shape)
        {
            shapeList.Add(shape);
        }
        /// <summary>
        /// List.Insert throws ArgumentOutOfRangeException when index is outside 0..Count.
        /// </summary>
        private void addShape(int index, Shape shape)
        {
            shapeList.Insert(index, shape);
        }

        public bool containsShape(Shape shape)
        {
            return shapeList.Contains(shape);
        }
        /// <summary>
        /// Returns the live list, not a copy, so a caller's changes change the constraint.
        /// </summary>
        public List<Shape> getShapeList()
        {
            return shapeList;
        }

        public bool isEmpty()
        {
            return shapeList.Count == 0;
        }

        public void removeShape(Shape shape)
        {
            shapeList.Remove(shape);
        }

        /// <summary>
        /// Created lazily, so the add, remove and query methods work on a freshly built constraint.
        /// The setter stores the caller's list reference itself, so constructors that take a list
        /// share it with the caller; assigning null makes the next get create an empty list.
        /// </summary>
        protected List<Shape> shapeList
        {
            get
            {
                if (m_shapeList == null)
                {
                    m_shapeList = new List<Shape>();
                }
                return m_shapeList;
            }
            set { m_shapeList = value; }
        }

        private List<Shape> m_shapeList;
    }

    /// <summary>
    /// Passes its node list and priority to the tailor's closed-group factory; only the style is
    /// serialized.
    /// </summary>
    public class ClosedGroupConstraint : ShapeListConstraint
    {
        public ClosedGroupConstraint()
        {
        }

        public ClosedGroupConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList =manager.ShapeListToNodeList(getShapeList());

            // A null node list leaves synoFenConstraint null, so validity and fulfilment then
            // report false.
            if (nodeList == null)
                return;

            synoFenConstraint = tailor.addClosedGroupConstraint(nodeList,Priority);
        }
        protected override string tsClassName
        {
            get { return typeof(TSClosedGroupConstraint).ToString(); }
        }
    }

    /// <summary>
    /// Same flow as the closed group, through the tailor's open-group factory.
    /// </summary>
    public class OpenGroupConstraint : ShapeListConstraint
    {
        public OpenGroupConstraint()
        {
        }

        public OpenGroupConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            synoFenConstraint = tailor.addOpenGroupConstraint(nodeList, Priority);
        }

        protected override string tsClassName
        {
            get { return typeof(TSOpenGroupConstraint).ToString(); }
        }
    }

    /// <summary>
    /// Same node-list flow as the other group constraints, but the priority is applied in a
    /// separate step.
    /// </summary>
    public class SeparateGroupConstraint : ShapeListConstraint
    {
        public SeparateGroupConstraint()
        {
        }

        public SeparateGroupConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            // The tailor's separate-group factory takes no priority, so the priority is set
            // afterwards, and only when a constraint came back.
            synoFenConstraint = tailor.addSeparateGroupConstraint(nodeList);
            if(synoFenConstraint != null)
            synoFenConstraint.setPriority (Priority);
        }

        protected override string tsClassName
        {
            get { return typeof(TSSeparateGroupConstraint).ToString(); }
        }
    }

    /// <summary>
    /// Adds an orientation and an alignment value to the shape list, both 0 unless set. Both travel
    /// in the XML as attributes of a child element under the root.
    /// </summary>
    public class AlignmentConstraint : ShapeListConstraint, HasOrientationConstraint, HasAlignmentConstraint
    {
        public const int DEFAULT_ORIENTATION = 0;
        public const int DEFAULT_ALIGNMENT = 0;

        public AlignmentConstraint()
        {
        }

        public AlignmentConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            synoFenConstraint = tailor.addAlignmentConstraint(nodeList, Orientation, Alignment, Priority);
        }

        /// <summary>
        /// Parses the base style first, then the first element named by ALIGNMENT_TAG anywhere
        /// under the root. If that element or either attribute is missing, the resulting exception
        /// returns false, though Style and Alignment may already have been changed by then.
        /// </summary>
        public override bool loadFromXml(string strXML)
        {
            try
            {
                if (strXML.Length == 0)
                {
                    return false;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);

                // A false from the base read stops here, before any alignment attribute is
                // touched.
                if (!loadFromXml(xmlDoc))
                {
                    return false;
                }

                XmlNode alignmentConstraint = xmlDoc.DocumentElement.GetElementsByTagName(Resources.ALIGNMENT_TAG).Item(0);
                XmlAttribute val = alignmentConstraint.Attributes[Resources.ALIGNMENT];
                Alignment = int.Parse(val.Value);

                val = alignmentConstraint.Attributes[Resources.ORIENTATION];
                Orientation = int.Parse(val.Value);
                return true;
            }
            catch (System.Exception ) { return false; }
        }

        /// <summary>
        /// Builds on the base document: the alignment element goes under the root the base created,
        /// and strXML is set only when every step succeeds.
        /// </summary>
        public override bool attrsToXml(ref string strXML)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!attrsToXml(xmlDoc))
                {
                    return false;
                }

                XmlElement xmlRoot = xmlDoc.DocumentElement;
                XmlElement constraint = xmlDoc.CreateElement(Resources.ALIGNMENT_TAG);

                constraint.SetAttribute(Resources.ALIGNMENT, Alignment.ToString());
                constraint.SetAttribute(Resources.ORIENTATION, Orientation.ToString());

                xmlRoot.AppendChild(constraint);
                strXML = xmlDoc.InnerXml;
                return true;
            }
            catch (System.Exception ) { return false; }
        }

        public int Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        public int Alignment
        {
            get { return m_alignment; }
            set { m_alignment = value; }
        }
       
        protected override string tsClassName
        {
            get { return typeof(TSAlignmentConstraint).ToString(); }
        }


        private int m_orientation;
        private int m_alignment;
    }

    /// <summary>
    /// Passes orientation, distance and priority with the node list. This class does not override
    /// the XML methods, so only the style is serialized; Distance and Orientation come from the
    /// properties.
    /// </summary>
    public class BandFloatingRegionConstraint : ShapeListConstraint, HasDistanceConstraint, HasOrientationConstraint
    {
        public BandFloatingRegionConstraint()
        {
        }

        public BandFloatingRegionConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            synoFenConstraint = tailor.addBandFloatingRegionConstraint(nodeList, Orientation, Distance, Priority);
        }

        public double Distance
        {
            get { return m_distance; }
            set { m_distance = value; }
        }


        public int Orientation
        {
            get { return m_orientation; }
            set { m_orientation = value; }
        }

        protected override string tsClassName
        {
            get { return typeof(TSBandFloatingRegionConstraint).ToString(); }
        }


        private double m_distance;
        private int m_orientation;
    }

    /// <summary>
    /// Centre X and Y and Radius are held as given. Only the centre passes through the manager's
    /// transformation; the radius goes to the tailor unchanged, and only the style is serialized.
    /// </summary>
    public class CircleFixedRegionConstraint : ShapeListConstraint, HasRadiusConstraint, HasXConstraint, HasYConstraint
    {
        public CircleFixedRegionConstraint()
        {
        }

        public CircleFixedRegionConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            // Convert into PrinoVan coordinates.
            TSPoint libPt = new TSPoint(X, Y);
            // libPt starts at the untransformed centre and is handed to TransformPoint with a
            // constant copy of that centre; its coordinates after the call are what the tailor
            // receives.
            manager.TransformPoint(new TSConstPoint(X, Y),libPt);
            synoFenConstraint = tailor.addCircleFixedRegionConstraint(nodeList, libPt.getX(), libPt.getY(), Radius,Priority);
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public double Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }


        protected override string tsClassName
        {
            get { return typeof(TSCircleFixedRegionConstraint).ToString(); }
        }


        private double m_X;
        private double m_Y;
        private double m_radius;
    }

    /// <summary>
    /// Ties a list of shapes to one link, whose edge is looked up through the manager.
    /// </summary>
    public class RouteConstraint : ShapeListConstraint, HasSingleLinkConstraint
    {
        public RouteConstraint()
        {
        }

        public RouteConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            TSDEdge edge = manager.GetTsEdgeFromDxLinkShape(link);

            // Either lookup coming back null leaves synoFenConstraint null.
            if ((edge == null) || (nodeList == null))
                return;

            synoFenConstraint = tailor.addRouteConstraint(nodeList, edge, Priority);
        }

        public LinkShape getLink()
        {
            return link;
        }

        public void setLink(LinkShape val)
        {
            link = val;
        }

        protected LinkShape link
        {
            get { return m_link; }
            set { m_link = value; }
        }

        protected override string tsClassName
        {
            get { return typeof(TSRouteConstraint).ToString(); }
        }


        private LinkShape m_link;
    }

    /// <summary>
    /// Direction starts at 3 and Spacing at 0 until set. Both go straight to the tailor and, with
    /// no XML overrides here, are not serialized.
    /// </summary>
    public class SequenceConstraint : ShapeListConstraint, HasDirectionConstraint, HasSpacingConstraint
    {
        public SequenceConstraint()
        {
        }

        public SequenceConstraint(List<Shape> shapes)
        {
            shapeList = shapes;
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList nodeList = manager.ShapeListToNodeList(getShapeList());

            if (nodeList == null)
                return;

            synoFenConstraint = tailor.addSequenceConstraint(nodeList, Direction, Spacing, Priority);
        }

        public int Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public double Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }

        protected override string tsClassName
        {
            get { return typeof(TSSequenceConstraint).ToString(); }
        }

        private int m_direction = 3;
        private double m_spacing;
    }

    /// <summary>
    /// Counterpart of ShapeListConstraint for links, with the same lazy list creation and
    /// shared-reference setter; subclasses convert it through
    /// LayoutManager.LinkShapeListToEdgeList.
    /// </summary>
    public abstract class LinkListConstraint : LayoutConstraint
    {
        public void addLink(LinkShape link)
        {
            linkList.Add(link);
        }

        public bool containsLink(LinkShape link)
        {
            return linkList.Contains(link);
        }

        /// <summary>
        /// Returns the live list, not a copy.
        /// </summary>
        public List<LinkShape> getLinkList()
        {
            return linkList;
        }

        public bool isEmpty()
        {
            return linkList.Count == 0;
        }

        public void removeLink(LinkShape link)
        {
            linkList.Remove(link);
        }

        protected List<LinkShape> linkList
        {
            get
            {
                if (m_linkList == null)
                {
                    m_linkList = new List<LinkShape>();
                }
                return m_linkList;
            }
            set { m_linkList = value; }
        }

        private List<LinkShape> m_linkList;
    }

    /// <summary>
    /// The only constructor takes a link list and stores it by reference; a null list becomes an
    /// empty one on first access.
    /// </summary>
    public class BundleConstraint : LinkListConstraint
    {
        public BundleConstraint(List<LinkShape> links)
        {
            linkList = links;
        }

        override protected void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList edgeList = manager.LinkShapeListToEdgeList(getLinkList());

            if (edgeList == null)
                return;

            synoFenConstraint = tailor.addBundleConstraint(edgeList,(int) Priority);
        }

        protected override string tsClassName
        {
            get { return typeof(TSBundleConstraint).ToString(); }
        }

    }

    /// <summary>
    /// Pins one shape to a point. Each constructor leaves part unset: built from coordinates it has
    /// no shape, and built from a shape its X and Y stay 0 until loadFromXml reads them.
    /// </summary>
    public class PointFixedRegionConstraint : LayoutConstraint, HasXConstraint, HasYConstraint, HasSingleShapeConstraint
    {
        public PointFixedRegionConstraint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public PointFixedRegionConstraint(Shape shape)
        {
            setShape(shape);
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            // When no node is found for the shape, synoFenConstraint stays null.
            TSDNode node = manager.GetTsNodeFromDxShape(getShape());

            if (node == null)
                return;

            TSPoint libPt = new TSPoint(X, Y);
            // The same transformation as the circle constraint: the tailor gets the converted
            // coordinates, not X and Y as stored.
            manager.TransformPoint(new TSConstPoint(X, Y), libPt);
            synoFenConstraint = tailor.addPointFixedRegionConstraint(node, libPt.getX(), libPt.getY(), Priority);
        }


        public Shape getShape()
        {
            return shape;
        }

        public void setShape(Shape val)
        {
            shape = val;
        }

        /// <summary>
        /// Reads the style through the base, then reads X and Y from the first fixed-point element.
        /// The numbers are read culture-independently, accepting either a decimal point or a decimal
        /// comma.
        /// </summary>
        public override bool loadFromXml(string strXML)
        {
            try
            {
                if (strXML.Length == 0)
                {
                    return false;
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(strXML);

                if (!loadFromXml(xmlDoc))
                {
                    return false;
                }

                XmlNode pointConstraint = xmlDoc.DocumentElement.GetElementsByTagName(Resources.FIXED_POINT_TAG).Item(0);
                XmlAttribute val = pointConstraint.Attributes[Resources.X];
                // Commas become points before parsing, so "12,5" reads as 12.5. A value holding
                // both separators, such as "1,234.5", becomes "1.234.5", fails to parse and makes
                // the method return false.
                X =  double.Parse(val.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);

                val   =  pointConstraint.Attributes[Resources.Y];
                Y = double.Parse(val.Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
                return true;
            }
            catch (System.Exception ) { return false; }
        }

        /// <summary>
        /// Writes X and Y with the invariant culture, so 12.5 is stored as "12.5" and reads back
        /// unchanged through loadFromXml.
        /// </summary>
        public override bool attrsToXml(ref string strXML)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                if (!attrsToXml(xmlDoc))
                {
                    return false;
                }

                XmlElement xmlRoot = xmlDoc.DocumentElement;
                XmlElement constraint = xmlDoc.CreateElement(Resources.FIXED_POINT_TAG);

                constraint.SetAttribute(Resources.X, X.ToString(CultureInfo.InvariantCulture));
                constraint.SetAttribute(Resources.Y, Y.ToString(CultureInfo.InvariantCulture));

                xmlRoot.AppendChild(constraint);
                strXML = xmlDoc.InnerXml;
                return true;
            }
            catch (System.Exception ) { return false; }
        }

        protected Shape shape
        {
            get { return m_shape; }
            set { m_shape = value; }
        }

        public double X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        protected override string tsClassName
        {
            get { return typeof(TSPointFixedRegionConstraint).ToString(); }
        }


        private Shape m_shape;
        private double m_X;
        private double m_Y;
    }

    /// <summary>
    /// Holds two independent, lazily created shape lists. The index-based inserts throw
    /// ArgumentOutOfRangeException outside 0..Count of the target list.
    /// </summary>
    public abstract class TwoShapeListsConstraint : LayoutConstraint
    {

        public void addShapeToFirstList(int index, Shape shape)
        {
            firstShapeList.Insert(index, shape);
        }
        public void addShapeToFirstList(Shape shape)
        {
            firstShapeList.Add(shape);
        }
        public void addShapeToSecondList(int index, Shape shape)
        {
            secondShapeList.Insert(index, shape);
        }
        public void addShapeToSecondList(Shape shape)
        {
            secondShapeList.Add(shape);
        }

        public bool containsShapeInFirstList(Shape shape)
        {
            return firstShapeList.Contains(shape);
        }

        public bool containsShapeInSecondList(Shape shape)
        {
            return secondShapeList.Contains(shape);
        }

        /// <summary>
        /// Both list getters return the live lists, not copies.
        /// </summary>
        public List<Shape> getFirstShapeList()
        {
            return firstShapeList;
        }

        public List<Shape> getSecondShapeList()
        {
            return secondShapeList;
        }

        public bool isFirstListEmpty()
        {
            return firstShapeList.Count == 0;
        }

        public bool isSecondListEmpty()
        {
            return secondShapeList.Count == 0;
        }

        public void removeShapeFromFirstList(Shape shape)
        {
            firstShapeList.Remove(shape);
        }

        public void removeShapeFromSecondList(Shape shape)
        {
            secondShapeList.Remove(shape);
        }

        protected List<Shape> firstShapeList
        {
            get
            {
                if (m_firstShapeList == null)
                {
                    m_firstShapeList = new List<Shape>();
                }
                return m_firstShapeList;
            }
            set { m_firstShapeList = value; }
        }

        protected List<Shape> secondShapeList
        {
            get
            {
                if (m_secondShapeList == null)
                {
                    m_secondShapeList = new List<Shape>();
                }
                return m_secondShapeList;
            }
            set { m_secondShapeList = value; }
        }

        private List<Shape> m_firstShapeList;
        private List<Shape> m_secondShapeList;
    }

    /// <summary>
    /// Constrains the nodes of the first list against those of the second, with Direction (3 unless
    /// set) and Spacing. Both lists must convert or no library constraint is created, and only the
    /// style is serialized.
    /// </summary>
    public class SeparationConstraint : TwoShapeListsConstraint, HasDirectionConstraint, HasSpacingConstraint
    {
        public SeparationConstraint()
        {
        }

        protected override void internalAddToTailor(SynoFenInputTailor tailor, SynoFen.LayoutManager manager)
        {
            ArrayList firstNodeList = manager.ShapeListToNodeList(getFirstShapeList());
            ArrayList secondNodeList = manager.ShapeListToNodeList(getSecondShapeList());

            if ((firstNodeList == null) || (secondNodeList == null))
                return;

            synoFenConstraint = tailor.addSeparationConstraint(firstNodeList, secondNodeList, Direction, Spacing, Priority);
        }

        public int Direction
        {
            get  { return m_direction; }
            set { m_direction = value; }
        }

        public double Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }

        protected override string tsClassName
        {
            get { return typeof(TSSeparationConstraint).ToString(); }
        }
        private int m_direction = 3;
        private double m_spacing;
    }

    /// <summary>
    /// Static bridge between a drawing's stored constraints and the wrapper classes, used to read
    /// them, to create them from a selection and to check a selection.
    /// </summary>
    public class LayoutConstraintFactory
    {
        /// <summary>
        /// Returns null for a null drawing or when the drawing gives no list. Otherwise the list
        /// omits each constraint CreateLayoutConstraint could not convert, so it may be empty.
        /// </summary>
        public static List<LayoutConstraint> GetLayoutConstraints(Drawing drw)
        {
            if (drw == null)
                return null;

            List<LayoutConstraint> constraints = new List<LayoutConstraint>();

            List<Constraint> layoutDxConstraints = drw.GetLayoutConstraints();
            if (layoutDxConstraints == null)
                return null;

            foreach (Constraint cons in layoutDxConstraints)
            {
                LayoutConstraint layoutCons = CreateLayoutConstraint(cons);
                if (layoutCons != null)
                {
                    constraints.Add(layoutCons);
                }
            }

            return constraints;
        }

        /// <summary>
        /// Casts without a range check; a number with no matching case takes the default branch of
        /// the main overload.
        /// </summary>
        public static bool AddLayoutConstraint(int type, string sptrDrwKey)
        {
            return AddLayoutConstraint((DxAPILayoutConstraintType)type, sptrDrwKey);
        }

        /// <summary>
        /// Resolves the drawing by key and works on a copy of the active layer's selection, so the
        /// main overload filters the copy, not the drawing's list.
        /// </summary>
        public static bool AddLayoutConstraint(DxAPILayoutConstraintType type, string sptrDrwKey)
        {
            Drawing drw = Drawing.GetDrawing(sptrDrwKey);
            if (drw == null)
                return false;
            List<Shape> shapesSel = drw.GetSelectedShapes(drw.ActiveLayer);
            List<Shape> shapes = new List<Shape>();
            foreach (Shape shape in shapesSel)
            {
                shapes.Add(shape);
            }
            return AddLayoutConstraint(type, drw, shapes);
        }

        public static bool AddLayoutConstraint(int type, Drawing drw, List<Shape> shapes)
        {
            return AddLayoutConstraint((DxAPILayoutConstraintType)type, drw, shapes);
        }

        /// <summary>
        /// Uses only shapes whose CanBeLayoutConstrainted is true and needs at least one. Example:
        /// three selected shapes, two of which qualify, with type Alignment give one drawing
        /// constraint over those two. Its XML carries style -1, alignment 0 and orientation 0.
        /// </summary>
        public static bool AddLayoutConstraint(DxAPILayoutConstraintType type, Drawing drw, List<Shape> shapes)
        {
            if (drw == null || shapes == null)
                return false;

            List<Shape> shapesToBeConstrainted = new List<Shape>();

            foreach (Shape shape in shapes)
            {
                if (shape.CanBeLayoutConstrainted)
                {
                    shapesToBeConstrainted.Add(shape);
                }
            }

            if (shapesToBeConstrainted.Count < 1)
            {
                return false;
            }
            // good stays true when no wrapper is built, so a type without a case in the switch
            // still adds a drawing constraint, with empty XML, and reports success.
            bool good = true;
            LayoutConstraint cons = null;
            string xml = "";

            // Create the constraint.
            // Some constraints need some special processing.
            switch (type)
            {
                case DxAPILayoutConstraintType.OpenGroup:
                    cons = new SynoFen.OpenGroupConstraint();
                    break;
                case DxAPILayoutConstraintType.ClosedGroup:
                    cons = new SynoFen.ClosedGroupConstraint();
                    break;
                case DxAPILayoutConstraintType.SeparateGroup:
                    cons = new SynoFen.SeparateGroupConstraint();
                    break;
                case DxAPILayoutConstraintType.Alignment:
                    cons = new SynoFen.AlignmentConstraint();
                    break;
                // Each qualifying shape gets its own drawing constraint at that shape's centre.
                // good is overwritten per shape, so the result reflects the last shape's
                // serialization.
                case DxAPILayoutConstraintType.FixedPoint:
                    // Create a constraint for each shape.
                    foreach (Shape shape in shapesToBeConstrainted)
                    {
                        // Reset because a failed attrsToXml leaves xml unchanged, which would
                        // otherwise carry the previous shape's XML forward.
                        xml = "";
                        cons = new PointFixedRegionConstraint(shape.CenterF.X, shape.CenterF.Y);
                        if (cons != null)
                        { good = cons.attrsToXml(ref xml); }
                        drw.AddLayoutConstraint(type, shape).SetXML(xml, true);
                    }
                    // For multiple constraints, early exit out of the function.
                    return good;
                default:
                    break;
            }

            // Usually create the constraint here.
            if (cons != null)
            {good = cons.attrsToXml(ref xml); }
            // All qualifying shapes share this one drawing constraint.
            drw.AddLayoutConstraint(type, shapesToBeConstrainted).SetXML(xml, true);
            return good;
        }

        public static bool IsLegalConstraint(int type, string sptrDrwKey)
        {
            return IsLegalConstraint((DxAPILayoutConstraintType)type, sptrDrwKey);
        }

        /// <summary>
        /// Reads the active layer's selection directly, without the copy AddLayoutConstraint makes.
        /// </summary>
        public static bool IsLegalConstraint(DxAPILayoutConstraintType type, string sptrDrwKey)
        {
            Drawing drw = Drawing.GetDrawing(sptrDrwKey);
            if (drw == null)
                return false;

            List<Shape> shapes = drw.GetSelectedShapes(drw.ActiveLayer);
            return IsLegalConstraint(type, drw, shapes);
        }

        public static bool IsLegalConstraint(int type, Drawing drw, List<Shape> shapes)
        {
            return IsLegalConstraint((DxAPILayoutConstraintType)type, drw, shapes);
        }

        /// <summary>
        /// The type is not consulted. The answer is true once any shape can be constrained, and
        /// false for a null drawing, a null or empty list, or when no shape qualifies.
        /// </summary>
        public static bool IsLegalConstraint(DxAPILayoutConstraintType type, Drawing drw, List<Shape> shapes)
        {
            if (drw == null || shapes == null)
                return false;

            if (shapes.Count == 0)
                return false;

            foreach (Shape shape in shapes)
            {
                if (shape.CanBeLayoutConstrainted)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Builds a wrapper only for Layout constraints whose subtype is ClosedGroup, OpenGroup,
        /// SeparateGroup, Alignment or FixedPoint; any other subtype or type, or null input,
        /// returns null.
        /// </summary>
        public static LayoutConstraint CreateLayoutConstraint(Constraint constraint)
        {
            if (constraint == null)
                return null;

            if (constraint.Type !=  DxAPIConstraintType.Layout)
                return null;

            LayoutConstraint synoFenCons = null;

            DxAPILayoutConstraintType type = constraint.LayoutSubType;

            switch (type)
            {
                case DxAPILayoutConstraintType.ClosedGroup:
                    // Each list-based wrapper keeps constraint.Shapes by reference.
                    synoFenCons = new ClosedGroupConstraint(constraint.Shapes);
                    break;
                case DxAPILayoutConstraintType.OpenGroup:
                    synoFenCons = new OpenGroupConstraint(constraint.Shapes);
                    break;
                case DxAPILayoutConstraintType.SeparateGroup:
                    synoFenCons = new SeparateGroupConstraint(constraint.Shapes);
                    break;
                case DxAPILayoutConstraintType.Alignment:
                    synoFenCons = new AlignmentConstraint(constraint.Shapes);
                    break;
                case DxAPILayoutConstraintType.FixedPoint:
                    // Keeps the last shape enumerated; with no shapes it stays null and the
                    // wrapper has no shape.
                    Shape shape = null;
                    foreach (Shape s in constraint.Shapes)
                    {
                        shape = s;
                    }
                    synoFenCons = new PointFixedRegionConstraint(shape);
                    synoFenCons.LookupKey = constraint.LookupKey;
                    break;
                default:
                    break;
            }

            // Common attributes and xml parsing.
            if (synoFenCons != null)
            {
                // Priority and lookup key are copied for every subtype. The result of loadFromXml
                // is not checked: when the stored XML can't be read, the wrapper is still returned
                // with its defaults or whatever was read before the failure.
                synoFenCons.Priority = constraint.Priority;
                synoFenCons.loadFromXml(constraint.XML);
                synoFenCons.LookupKey = constraint.LookupKey;
            }

            return synoFenCons;
        }
    }
}
