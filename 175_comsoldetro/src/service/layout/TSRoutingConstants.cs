namespace com.soldetro.service.layout
{
	using SourceFile = IKVM.Attributes.SourceFileAttribute;
    /// <summary>
    /// Option keys for routing; the all segment applies them to every routing style, scoped to
    /// graph manager or node.
    /// </summary>
    [SourceFile("TSRoutingConstants.java")]
	public class TSRoutingConstants : java.lang.Object
	{
		public TSRoutingConstants()
		{
		}
        public const string EDGE_LIST = "routing:all:graphManager:edgeList";

        public const string HORIZONTAL_SPACING_BETWEEN_NODES = "routing:all:graphManager:horizontalSpacingBetweenNodes";

        public const string VERTICAL_SPACING_BETWEEN_NODES = "routing:all:graphManager:verticalSpacingBetweenNodes";

        public const string HORIZONTAL_SPACING_BETWEEN_EDGES = "routing:all:graphManager:horizontalSpacingBetweenEdges";

        public const string VERTICAL_SPACING_BETWEEN_EDGES = "routing:all:graphManager:verticalSpacingBetweenEdges";

        /// <summary>
        /// This is a GraphManager property that specifies if node positions should be fixed or not.
        /// </summary>
        /// <seealso cref="FIXED_POSITION"/>
        public const string GLOBAL_FIXED_POSITION = "routing:all:graphManager:fixedPosition";

        /// <summary>
        /// This is a Node property that specifies if this node position should be fixed or not.
        /// </summary>
        /// <seealso cref="GLOBAL_FIXED_POSITION"/>
        public const string FIXED_POSITION = "routing:all:node:fixedPosition";

        /// <summary>
        /// This is a GraphManager property that specifies if node sizes should be fixed or not.
        /// </summary>
        /// <seealso cref="FIXED_SIZE"/>
        public const string GLOBAL_FIXED_SIZE = "routing:all:graphManager:fixedSize";

        /// <summary>
        /// This is a Node property that specifies if this node size should be fixed or not.
        /// </summary>
        /// <seealso cref="GLOBAL_FIXED_SIZE"/>
        public const string FIXED_SIZE = "routing:all:node:fixedSize";
	}
}
