using System;

using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.Foundation.WPF.Controls.Editors
{
    /// <summary>
    /// Keeps SelectionStyle and StyleSettings in step; a change to either one updates the other.
    /// </summary>
    public class ELTERIXListBox:ListBoxEdit
    {

        static ELTERIXListBox()
        {
            
            // SelectionStyle starts as ListBox and binds two-way by default.
            SelectionStyleProperty = DependencyProperty.Register("SelectionStyle", typeof(SelectionStyle), typeof(ELTERIXListBox), new FrameworkPropertyMetadata(SelectionStyle.ListBox, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectionStyleChanged));
            // Hooks StyleSettings changes so that SelectionStyle can be derived from the settings
            // type.
            BaseEdit.StyleSettingsProperty.OverrideMetadata(typeof(ELTERIXListBox), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStyleSettingsChanged)));
        }

        public SelectionStyle SelectionStyle
        {
            get
            {
                return (SelectionStyle)GetValue(SelectionStyleProperty);
            }
            set
            {
                SetValue(SelectionStyleProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionStyleProperty;
        /// <summary>
        /// Set while one of the two callbacks writes the other property, so that the second
        /// callback returns early instead of writing back in a loop.
        /// </summary>
        private bool _updatingStyleSetting=false;
        private static void OnSelectionStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXListBox listBox = d as ELTERIXListBox;
            if (listBox._updatingStyleSetting)
                return;
            try
            {
                listBox._updatingStyleSetting = true;
                SelectionStyle selectionStyle = (SelectionStyle)e.NewValue;
                switch (selectionStyle)
                {
                    case SelectionStyle.ListBox:
                        listBox.StyleSettings = new ListBoxEditStyleSettings();
                        break;
                    case SelectionStyle.CheckBox:
                        listBox.StyleSettings = new CheckedListBoxEditStyleSettings();
                        break;
                    case SelectionStyle.RadioButton:
                        listBox.StyleSettings = new RadioListBoxEditStyleSettings();
                        break;
                    // Unknonw only comes from StyleSettings of an unrecognised type or null;
                    // setting it directly throws, and the finally block still clears the guard
                    // flag.
                    case SelectionStyle.Unknonw:
                        throw new ArgumentException("SelectionStyle.Unknown value cannot be set manually.");
                }
            }
            finally
            {
                listBox._updatingStyleSetting = false;
            }

        }

        private static void OnStyleSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXListBox listBox = d as ELTERIXListBox;
            if (listBox._updatingStyleSetting)
                return;
            try
            {
                listBox._updatingStyleSetting = true;
                // Order matters: the Checked and Radio settings types are tested before the exact
                // ListBoxEditStyleSettings type, so a derived settings class maps to its own
                // style. Null or any other type maps to Unknonw.
                ListBoxEditStyleSettings styleSettings = e.NewValue as ListBoxEditStyleSettings;
                if (styleSettings is CheckedListBoxEditStyleSettings)
                    listBox.SelectionStyle = SelectionStyle.CheckBox;
                else if (styleSettings is RadioListBoxEditStyleSettings)
                    listBox.SelectionStyle = SelectionStyle.RadioButton;
                else if (styleSettings != null && styleSettings.GetType() == typeof(ListBoxEditStyleSettings))
                    listBox.SelectionStyle = SelectionStyle.ListBox;
                else
                    listBox.SelectionStyle = SelectionStyle.Unknonw;
            }
            finally
            {
                listBox._updatingStyleSetting = false;
            }
        }

    }
    /// <summary>
    /// Selection modes for ELTERIXListBox. Each mode except Unknonw maps to one DevExpress
    /// StyleSettings type.
    /// </summary>
    public enum SelectionStyle
    {
        ///<summary>Items are rendered as standard Windows list items, initially lined up in one long column under each other. The end-user can select only one item at a time.</summary>
        ListBox,
        ///<summary>
        ///Items are rendered as a set of CheckEdit controls. The end-user can select multiple items in the ListBox.
        ///</summary>                 
        CheckBox,
        ///<summary>
        ///Items are rendered as a set of RadioButton controls. The end-user can select just one item at a time.
        ///</summary>
        RadioButton,
        /// <summary>
        /// Reported when StyleSettings is null or of an unrecognised type; assigning it directly
        /// throws ArgumentException.
        /// </summary>
        Unknonw
    }
}
