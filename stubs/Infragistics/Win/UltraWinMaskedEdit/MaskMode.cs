// Stand-in for Infragistics.Win.UltraWinMaskedEdit.MaskMode (Infragistics Windows Forms): which characters of a
// masked text are given: the raw input only, with the mask's literals, with its prompt characters, or both.
namespace Infragistics.Win.UltraWinMaskedEdit
{
    public enum MaskMode
    {
        Raw,
        IncludeLiterals,
        IncludePromptChars,
        IncludeBoth
    }
}
