namespace SynoFen
{
	/// <summary>
	/// The named values of the settings that LayoutManagerConfig keeps as plain integers: layout
	/// types (the 0 to 3 numbering of layoutType), link routing styles (TSConstants.ROUTE_LINKS_*)
	/// and layout qualities (the engine's draft, medium and proof).
	/// </summary>
	public partial class LayoutManagerConfig
	{
		public const int LAYOUT_TYPE_SYMMETRIC = 0;
		public const int LAYOUT_TYPE_CIRCULAR = 1;
		public const int LAYOUT_TYPE_HIERARCHICAL = 2;
		public const int LAYOUT_TYPE_ORTHOGONAL = 3;

		public const int routeLinksNo = TSConstants.ROUTE_LINKS_NONE;
		public const int routeLinksStraightLines = TSConstants.ROUTE_LINKS_STRAIGHT_LINE;
		public const int routeLinksPolylines = TSConstants.ROUTE_LINKS_POLYLINE;
		public const int routeLinksOrthogonal = TSConstants.ROUTE_LINKS_ORTHOGONAL;

		public const int LAYOUT_QUALITY_DRAFT = 0;
		public const int LAYOUT_QUALITY_MEDIUM = 1;
		public const int LAYOUT_QUALITY_PROOF = 2;

		public static class LayoutType
		{
			public const int Symmetric = LAYOUT_TYPE_SYMMETRIC;
			public const int Circular = LAYOUT_TYPE_CIRCULAR;
			public const int Hierarchic = LAYOUT_TYPE_HIERARCHICAL;
			public const int Orthogonal = LAYOUT_TYPE_ORTHOGONAL;
		}

		/// <summary>Curves are drawn as polylines through the bends the layout gives.</summary>
		public static class LinkRouting
		{
			public const int None = routeLinksNo;
			public const int Straight = routeLinksStraightLines;
			public const int Curves = routeLinksPolylines;
			public const int Orthogonal = routeLinksOrthogonal;
		}

		public partial class LabelingSettings
		{
			public partial class EdgeLabelSettings
			{
				/// <summary>The association values of edge labels (TSConstants.EDGE_LABEL_ASSOCIATION_*).</summary>
				public static class AssociationStatus
				{
					/// <summary>"Auto": each label keeps the association of its text shape.</summary>
					public const int Dynamic = TSConstants.EDGE_LABEL_ASSOCIATION_ANY;
				}
			}
		}
	}

	/// <summary>The layout style numbers of the layout engine (SynoFenConstants.LAYOUT_STYLE_*), as ToSynoFenType gives them.</summary>
	public enum SynoFenType
	{
		hierarchicalLayout = com.soldetro.service.layout.SynoFenConstants.LAYOUT_STYLE_HIERARCHICAL,
		orthogonalLayout = com.soldetro.service.layout.SynoFenConstants.LAYOUT_STYLE_ORTHOGONAL,
		symmetricLayout = com.soldetro.service.layout.SynoFenConstants.LAYOUT_STYLE_SYMMETRIC,
		circularLayout = com.soldetro.service.layout.SynoFenConstants.LAYOUT_STYLE_CIRCULAR,
	}
}
