/*
 * Empty class with no base type and no members declared.
 */
namespace Solbetia.WpfControls.Base.Themekeys
{
    public class ElterixEditorListBoxThemeKey
    {
    }
}
