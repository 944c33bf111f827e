/*
 * Declares the QueryType enum and three event delegate types; only SelectedChangedEventHandler
 * here carries an extra bool, bReplace.
 */
namespace SoldaLin.Find
{
    public enum QueryType
    {
        System = 0,
        User = 1
    }

    public delegate void SelectedChangedEventHandler(object sender, bool bReplace);

    public delegate void ReplacedEventHandler(object sender);

    public delegate void RestorToDefaultEventHandler(object sender);

}
