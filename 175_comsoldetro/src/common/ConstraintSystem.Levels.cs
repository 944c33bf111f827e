namespace com.soldetro.common
{
    using global::java.util;

    // Keeps the system up to date and gives out the segments of a level.
    public partial class ConstraintSystem
    {
        /// <summary>
        /// Brings the system up to date: vertex depths are refreshed and the levels rebuilt from
        /// the sorted constraints. The flag is set first, because the rebuild asks for an
        /// up-to-date system itself.
        /// </summary>
        private void Recompute()
        {
            upToDate = true;
            RefreshVertices();
            RebuildLevelMap();
        }

        /// <summary>
        /// A rule whose segments currently stand in the other order makes the system stale.
        /// </summary>
        private void RegisterInequalityPair(OrientedSegment first, OrientedSegment second)
        {
            if (upToDate && first.GetOrder() > second.GetOrder())
            {
                upToDate = false;
            }
        }

        public List GetLevelSegments(OrientedSegment level)
        {
            return (List)levelMap.get(level);
        }
    }
}
