/*
 * RadioListBoxEditStyleSettings subclass with no added members and no overrides.
 */
using DevExpress.Xpf.Editors;

namespace Solbetia.WpfControls.Base.Editors
{
    public class ElterixRadioListBoxEditStyleSettings : RadioListBoxEditStyleSettings
    {
    }
}
