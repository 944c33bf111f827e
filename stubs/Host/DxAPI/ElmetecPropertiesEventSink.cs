// Stands in for the host's event sink of 080's properties pane (SoldaLinEventSink): the pane tells the
// host when it becomes the active pane (the host then routes Copy, Cut, Paste and Delete to it) or
// stops being so. The stand-in keeps the state and logs it. Compiled into DxAPI.
using Host;

namespace SoldaLinEventSink
{
    public class ElmetecPropertiesEventSink
    {
        /// <summary>True while the properties pane is the host's active pane.</summary>
        public bool Active { get; private set; }

        public void OnActivate(bool bActivate)
        {
            Active = bActivate;
            NativeHost.Log("Host: properties pane " + (bActivate ? "active" : "inactive"));
        }
    }
}
