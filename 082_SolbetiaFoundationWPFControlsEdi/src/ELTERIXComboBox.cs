/*
 * Extends the DevExpress combo box family with empty subclasses and two behaviours. The edit
 * settings pass an explicitly set Focusable on to the editor they configure. The popup list
 * creates ELTERIXComboBoxItem containers for its items.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Popups;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using System.Windows;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    public class ELTERIXComboBox:ComboBoxEdit
    {
        static ELTERIXComboBox()
        {
           
        }
        public ELTERIXComboBox()
        { 
        }
    }
    public class ELTERIXComboBoxEditSettings : ComboBoxEditSettings
    {
        public ELTERIXComboBoxEditSettings()
        {
        }
        protected override void AssignToEditCore(IBaseEdit edit)
        {
            base.AssignToEditCore(edit);
            // Focusable is copied only when its value source is not Default. Settings where
            // Focusable was never set therefore leave the editor's own Focusable unchanged.
            if (DependencyPropertyHelper.GetValueSource(this, ContentElement.FocusableProperty).BaseValueSource != BaseValueSource.Default)
            {
                this.SetValueFromSettings(ContentElement.FocusableProperty, () => edit.Focusable = this.Focusable);
            }
        }
    }
      
    public class ELTERIXComboBoxItem:ComboBoxEditItem
    {

    }
    public class ELTERIXComboBoxPopupList:PopupListBox
    {
        /// <summary>
        /// Each popup item is wrapped in an ELTERIXComboBoxItem.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ELTERIXComboBoxItem();
        }
    }
}
