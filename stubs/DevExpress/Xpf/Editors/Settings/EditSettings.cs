// Stands in for DevExpress.Xpf.Editors.Settings (BaseEditSettings and the settings of the text and combo box
// editors) and the XAML extension TextSettingsExtension: settings describe an in-place editor of a grid column and
// are assigned to an editor when one is made.
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : FrameworkContentElement
    {
        /// <summary>Copies these settings onto an editor.</summary>
        public void AssignToEdit(IBaseEdit edit)
        {
            AssignToEditCore(edit);
        }

        protected virtual void AssignToEditCore(IBaseEdit edit)
        {
        }

        /// <summary>Runs the setter that copies one settings value onto the editor.</summary>
        protected void SetValueFromSettings(DependencyProperty property, Action setter)
        {
            setter();
        }
    }

    public class TextEditSettings : BaseEditSettings
    {
    }

    public class ButtonEditSettings : TextEditSettings
    {
    }

    public class PopupBaseEditSettings : ButtonEditSettings
    {
    }

    public partial class LookUpEditSettingsBase : PopupBaseEditSettings
    {
    }

    public class ComboBoxEditSettings : LookUpEditSettingsBase
    {
    }
}

namespace DevExpress.Xpf.Editors.Settings.Extension
{
    public class TextSettingsExtension : MarkupExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new TextEditSettings();
        }
    }
}
