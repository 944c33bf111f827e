/*
 * TextSettingsExtension subclass with an empty body; everything it does is inherited.
 */
using DevExpress.Xpf.Editors.Settings.Extension;

namespace Solbetia.WpfControls.Base.Editors
{
    public class ElterixTextSettings : TextSettingsExtension
    {

    }
}
