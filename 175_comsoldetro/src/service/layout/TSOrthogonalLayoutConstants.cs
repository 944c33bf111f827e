/*
 * Defines string keys for orthogonal-layout settings. Each key follows the pattern
 * layout:orthogonal:<scope>:<setting>, where the scope is graph for most keys and graphManager for
 * the multi-edge bundling key. The class holds no state, so the constants are used directly by
 * name.
 */
namespace com.soldetro.service.layout
{
	using SourceFile = IKVM.Attributes.SourceFileAttribute;
    [SourceFile("TSOrthogonalLayoutConstants.java")]
	public class TSOrthogonalLayoutConstants : java.lang.Object
	{
		public TSOrthogonalLayoutConstants()
		{
		}
        /// <summary>
        /// Marked obsolete together with STRICT_ASPECT_RATIO, so using either key produces a
        /// compiler warning.
        /// </summary>
        [System.Obsolete]
        public const string ASPECT_RATIO = "layout:orthogonal:graph:aspectRatio";

        [System.Obsolete]
        public const string STRICT_ASPECT_RATIO = "layout:orthogonal:graph:strictAspectRatio";

        public const string STRICT_DRAWING_FITTING = "layout:orthogonal:graph:strictDrawingFitting";

        public const string HORIZONTAL_SPACING_BETWEEN_NODES = "layout:orthogonal:graph:horizontalSpacingBetweenNodes";

        public const string VERTICAL_SPACING_BETWEEN_NODES = "layout:orthogonal:graph:verticalSpacingBetweenNodes";

        public const string HORIZONTAL_SPACING_BETWEEN_EDGES = "layout:orthogonal:graph:horizontalSpacingBetweenEdges";

        public const string VERTICAL_SPACING_BETWEEN_EDGES = "layout:orthogonal:graph:verticalSpacingBetweenEdges";

        public const string KEEP_NODE_SIZES = "layout:orthogonal:graph:keepNodeSizes";

        public const string STRICT_INCREMENTAL = "layout:orthogonal:graph:strictIncremental";

        public const string USE_COMB_LABELING = "layout:orthogonal:graph:useCombLabeling";

        public const string QUALITY = "layout:orthogonal:graph:quality";

        /// <summary>
        /// Unlike the other keys here, this one is scoped to graphManager rather than graph.
        /// </summary>
        public const string BUNDLE_OPPOSITE_MULTIEDGES = "layout:orthogonal:graphManager:bundleOppositeMultiEdges";
	}
}
