/*
 * Declares the find scopes and the delegates that report results, rerun a result tab by id and
 * toggle the display of result attributes.
 */
using System;

namespace SoldaLin.Find
{
    public enum FindType
    {
        FindInLibrary,
        FindInProject,
        FindInFavorites,
        SavedFind,
        OptionParts,
    };

    public delegate void FindResultsEventHandler(object sender, FindResultsEventArgs e);
    public delegate void FindResultsRerunEventHandler(object sender, int nResultTabId);
    public delegate void DisplayResultAttributes(Object sender, bool On);
}
