/*
 * Defines string keys for symmetric-layout settings, each scoped by its middle segment to the
 * graph, an edge or a node.
 */
namespace com.soldetro.service.layout
{
	using SourceFile = IKVM.Attributes.SourceFileAttribute;
    [SourceFile("TSSymmetricLayoutConstants.java")]
	public class TSSymmetricLayoutConstants : java.lang.Object
	{
		public TSSymmetricLayoutConstants()
		{
		}
        public const string NODE_SPACING = "layout:symmetric:graph:nodeSpacing";

        public const string RANDOM_SEED = "layout:symmetric:graph:randomSeed";

        /// <summary>
        /// The key text ends in desiredLengthMultiplier, unlike the constant's name.
        /// </summary>
        public const string EDGE_DESIRED_LENGTH = "layout:symmetric:edge:desiredLengthMultiplier";

        public const string NODE_CONSTRAINED = "layout:symmetric:node:constrained";

        public const string QUALITY = "layout:symmetric:graph:quality";
	}
}
