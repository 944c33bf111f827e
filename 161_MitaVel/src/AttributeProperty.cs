namespace MitaVel
{
    /// <summary>
    /// Display settings for one attribute column; ResultIndex -1 means it has no position yet.
    /// </summary>
    public class AttributeProperty
    {

        /// <param name="Attribute">AttributeProperty</param>
        public AttributeProperty(AttributeProperty Attribute)
        {
            Name = Attribute.Name;
            DisplayName = Attribute.DisplayName;
            Show = Attribute.Show;
            Editable = Attribute.Editable;
            AutoReplace = Attribute.AutoReplace;
            ResultIndex = Attribute.ResultIndex;
        }
        /// <param name="name">Attribute's name in the database</param>
        /// <param name="displayName">Attribute's display name to be used in the UI</param>
        /// <param name="show">should this attribute be shown in the UI?</param>
        public AttributeProperty(string name = null, string displayName = null, bool show = true, bool editable = false, bool? autoReplace = false, int index = -1)
        {
            Name = name;
            // When no display name is given, the database name is used.
            DisplayName = displayName == null ? name : displayName;
            Show = show;
            Editable = editable;
            AutoReplace = autoReplace;
            ResultIndex = index;
        }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public bool Editable { get; set; }
        public bool Show { get; set; }
        public bool? AutoReplace { get; set; }
        public int ResultIndex { get; set; }
    }


}
