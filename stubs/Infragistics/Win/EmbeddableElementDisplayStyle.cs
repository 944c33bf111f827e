// Stand-in for Infragistics.Win.EmbeddableElementDisplayStyle (Infragistics Windows Forms): the look of an editor.
namespace Infragistics.Win
{
    public enum EmbeddableElementDisplayStyle
    {
        Default,
        Standard,
        Office2000,
        OfficeXP,
        Office2003,
        VisualStudio2005,
        Office2007,
        WindowsVista
    }
}
