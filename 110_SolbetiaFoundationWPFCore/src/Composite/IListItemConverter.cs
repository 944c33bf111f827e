using System;

namespace Solbetia.Foundation.WPF.Core.Composite 
{
    /// <summary>
    /// Defines two way lists converter.
    /// </summary>
    public interface IListItemConverter 
    {
        /// <summary>
        /// Converts the given item in master list to specified type.
        /// </summary>
        /// <param name="masterListItem">The master list item.</param>
        /// <returns>List item of type specified.</returns>
        object Convert(object masterListItem);
        /// <summary>
        /// Converts back the item to master list item type.
        /// </summary>
        /// <param name="targetListItem">The target list item.</param>
        /// <returns>Master item type item.</returns>
        object ConvertBack(object targetListItem);
    }
}
