// Stand-in for the WPF members a dialog wrapper touches while it makes its window (188's wrappers over 052's
// windows) under Mono: loading a window's markup does nothing (no markup is read, so its resources stay empty),
// a window keeps its title, and the interop helper keeps the owner handle it is given. Nothing is shown.
using System.Collections.Generic;

namespace System.Windows
{
    public partial class FrameworkElement
    {
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();
    }

    public partial class Window
    {
        public string Title { get; set; }

        public void Close()
        {
        }
    }

    public class ResourceDictionary
    {
        private readonly Dictionary<object, object> items = new Dictionary<object, object>();

        public object this[object key]
        {
            get { object value; return items.TryGetValue(key, out value) ? value : null; }
            set { items[key] = value; }
        }
    }

    public class Application
    {
        public static void LoadComponent(object component, Uri resourceLocator)
        {
        }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
    }

    public class Grid : Panel
    {
    }
}

namespace System.Windows.Interop
{
    public class WindowInteropHelper
    {
        public WindowInteropHelper(Window window)
        {
        }

        public IntPtr Owner { get; set; }

        /// <summary>No window is made here, so there is no handle.</summary>
        public IntPtr Handle { get { return IntPtr.Zero; } }
    }
}
