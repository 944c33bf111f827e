// The host's transaction around an entry it calls: an entry that answers False leaves undoing to the
// host (134's Invoker.Proceed when the user rejects an import with errors), and the host undoes what
// the entry attached to the project (the devices after those it had), so the project is as before.
using System;
using System.Linq;

namespace Host
{
    internal static class EntryTransaction
    {
        internal static void UndoIfRefused(HostProject project, int lastIndex, object result)
        {
            if (!false.Equals(result)) return;
            foreach (HostDevice d in project.Devices.Where(d => d.Index > lastIndex && d.Parent != null && d.Parent.Index <= lastIndex).ToList())
            {
                Console.WriteLine("  undone: " + d.Name + " (" + d.Entry.CatalogNumber + ") in " + d.Parent.Name);
                d.Remove();
            }
        }
    }
}
