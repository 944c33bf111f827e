namespace ELTERIX.GARNOVEX.Foundation.Constants
{
    /// <summary>What ComboBox.SetItems did with the items it was given.</summary>
    public enum ItemSetType
    {
        /// <summary>No items: the field holds the empty value and is locked.</summary>
        Clear,
        /// <summary>One item, set as the value directly; the field is locked.</summary>
        AutoFilled,
        /// <summary>The items were listed for the user to choose from.</summary>
        Filled
    }
}
