namespace RenveRix.common
{
    /// <summary>
    /// A class the connects a project attribute to list column.
    /// The project attribute has a value ( current value thus it is "pair" ) hence this pair also has a value
    /// </summary>
    public class ProjectAttrToListColumnPair
    {
        /// <summary>
        /// No validation is done, so a null value is kept as null and is not turned into an empty
        /// string.
        /// </summary>
        public ProjectAttrToListColumnPair(string displayName,  ListColumnMetadata.MetadataSourceType source, string val)
        {
            // This holds the column's display name, not its internal name, so any lookup against a
            // list must match on the label.
            ColumnDisplayName = displayName;
            SourceType = source;
            Value = val;
        }

        public string ColumnDisplayName { get; set; }

        public RenveRix.common.ListColumnMetadata.MetadataSourceType SourceType { get; set; }

        public string Value { get; set; }
    }
}
