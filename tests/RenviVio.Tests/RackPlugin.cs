using System.ComponentModel.Composition;
using System.Windows.Controls;
using Solbetia.CompositionHost;
using Solbetia.Foundation.WPF.Core.Composite;

namespace RenviVio.Tests
{
    /// <summary>The window the host hands to the plug-in as its parent container.</summary>
    public class HostPane
    {
        public string Title { get; set; }
    }

    /// <summary>A plug-in's model of a rack-mounted device: two of its attributes.</summary>
    public interface IRackModel
    {
        [DeviceAttribute("Owner")]
        string Owner { get; set; }

        [DeviceAttribute("Rack units")]
        int RackUnits { get; set; }
    }

    /// <summary>A shared service of the plug-in folder, found by the container's catalog.</summary>
    [Export]
    public class RackSpace
    {
        public int Free(int used)
        {
            return 42 - used;
        }
    }

    public class RackViewModel : ViewModelBase
    {
        [Import]
        public HostPane Pane { get; set; }

        [Import]
        public RackSpace Space { get; set; }

        public IRackModel Rack
        {
            get { return (IRackModel)Model; }
        }

        public int FreeUnits
        {
            get { return Space.Free(Rack.RackUnits); }
        }
    }

    public class RackView : ContentControl
    {
        [Import]
        public HostPane Pane { get; set; }
    }
}
