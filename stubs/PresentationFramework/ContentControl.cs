// Stand-in for WPF's FrameworkElement, Control, ContentControl and Window (PresentationFramework) under Mono:
// a view keeps its data context and content and draws nothing, so that code which makes views and sets their
// data context (165's MVVM controls) or reflects over a window type (110's dialog service) runs in the tests.
namespace System.Windows
{
    public partial class FrameworkElement
    {
        public object DataContext { get; set; }
    }

    public partial class Window : Controls.ContentControl
    {
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }
}
