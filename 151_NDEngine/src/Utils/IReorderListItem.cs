/*
 * Declares an enum of extra system output kinds, and an interface for list items that load from a
 * model, save back to it, and raise an event when done.
 */
using System;

namespace NDEngine.Utils
{
    public enum ExtraSystemOutputType
    {
        None,
        Batfish,
        NoConnectivity
    }

    public interface IReorderListItem
    {
        void LoadFromModel();
        Boolean SaveToModel();
        void OnSaveCommand();

        event EventHandler ItemDone;
        Boolean IsNewItem { get; }

        String TextToDisplay { get; }

        Boolean HasErrors { get; }
    }
}
