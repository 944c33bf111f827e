// Stand-in for WPF's System.Windows.Visibility (PresentationCore) under Mono: the same values.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows
{
    public enum Visibility : byte { Visible = 0, Hidden = 1, Collapsed = 2 }
}
