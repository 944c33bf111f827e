/*
 * Integer codes for layout types, link routing, alignment, orientation, direction and label
 * placement, plus a border scale factor and an equality tolerance for doubles. Numbers recur
 * across groups and even within one, so a value has meaning only together with the setting it is
 * stored in.
 */
namespace SynoFen
{
    public class TSConstants
    {
        // Layout styles
        public const int SYMMETRIC_LAYOUT_TYPE = 0;
        /// <summary>
        /// Layout type codes run 0 to 3 with symmetric at 0, unlike the bit values in
        /// TSConstraintsConstants, where symmetric is 8.
        /// </summary>
        public const int CIRCULAR_LAYOUT_TYPE = 1;
        public const int HIERARCHICAL_LAYOUT_TYPE = 2;
        public const int ORTHOGONAL_LAYOUT_TYPE = 3;

        // Layout scale factor (to leave some room at the borders):
        public const float SCALE_FACTOR = 0.95f;
        // Tolerance of equality for double values
        public const double TOLERANCE = 0.001;

        // Link Routing types

        public const int ROUTE_LINKS_NONE         = 0;
        public const int ROUTE_LINKS_STRAIGHT_LINE= 1;
        public const int ROUTE_LINKS_POLYLINE     = 2;
        public const int ROUTE_LINKS_ORTHOGONAL   = 3;

        
        /// <summary>
        /// Horizontal and vertical alignment share values: 1 is left or top, 2 is right or bottom,
        /// and 0 is centre for both.
        /// </summary>
        public const int LEFT_ALIGNED             =1;
	    public const int RIGHT_ALIGNED            =2;
	    public const int TOP_ALIGNED              =1;
	    public const int BOTTOM_ALIGNED           =2;
	    public const int CENTER_ALIGNED           =0;

	    public const int ORIENTATION_HORIZONTAL   =1;
	    public const int ORIENTATION_VERTICAL     =0;
	    
        /// <summary>
        /// Direction codes are not in declaration order: left-to-right 0, bottom-to-top 1,
        /// right-to-left 2, top-to-bottom 3.
        /// </summary>
        public const int DIRECTION_LEFT_TO_RIGHT  =0;
	    public const int DIRECTION_RIGHT_TO_LEFT  =2;
	    public const int DIRECTION_TOP_TO_BOTTOM  =3;
	    public const int DIRECTION_BOTTOM_TO_TOP  =1;

	

	    //Node Label location constants
	    public const int NODE_LABEL_REGION_ANY     =4;
        /// <summary>
        /// Region and location are separate numbering schemes. For example, 4 means any region but
        /// left location, and 3 means right region but any location.
        /// </summary>
        public const int NODE_LABEL_REGION_ABOVE   =0;
	    public const int NODE_LABEL_REGION_BELOW   =1;
	    public const int NODE_LABEL_REGION_CENTER  =5;
	    public const int NODE_LABEL_REGION_LEFT    =2;
	    public const int NODE_LABEL_REGION_RIGHT   =3;
        public const int NODE_LABEL_LOCATION_ANY   =3;
	    public const int NODE_LABEL_LOCATION_BOTTOM=2;
	    public const int NODE_LABEL_LOCATION_CENTER=1;
	    public const int NODE_LABEL_LOCATION_LEFT  =4;
	    public const int NODE_LABEL_LOCATION_RIGHT =5;
	    public const int NODE_LABEL_LOCATION_TOP   =0;

	    public const int NODE_LABEL_ORIENTATION_INSIDE=0;
	    public const int NODE_LABEL_ORIENTATION_OUTSIDE=1;

	    //Edge Label region constants
	    public const int EDGE_LABEL_REGION_ANY     =4;
	    /// <summary>
	    /// Edge label regions reuse the node region numbers, with OVER at 5 where nodes have
	    /// CENTER. Associations run source 0, center 1, target 2, any 3.
	    /// </summary>
	    public const int EDGE_LABEL_REGION_BELOW   =1;
	    public const int EDGE_LABEL_REGION_ABOVE   =0;
	    public const int EDGE_LABEL_REGION_LEFT    =2;
	    public const int EDGE_LABEL_REGION_OVER    =5;
	    public const int EDGE_LABEL_REGION_RIGHT   =3;
	    public const int EDGE_LABEL_ASSOCIATION_ANY=3;
	    public const int EDGE_LABEL_ASSOCIATION_CENTER=1;
	    public const int EDGE_LABEL_ASSOCIATION_SOURCE=0;
	    public const int EDGE_LABEL_ASSOCIATION_TARGET=2;


    };
}
