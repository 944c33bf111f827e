using System;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Editors;

namespace Solbetia.Client.Controls
{
    #region Example
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is 
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Solbetia.Client.Controls;assembly=Solbetia.Client.Controls"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:ELTERIXListBox/>
    ///
    /// </summary>
    #endregion 2. Example
    public enum SelectionStyle { ListBox, CheckBox, RadioButton, Unknonw };

    public class ELTERIXListBox : ListBoxEdit
    {
        static ELTERIXListBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ELTERIXListBox), new FrameworkPropertyMetadata(typeof(ELTERIXListBox)));
            // Defaults to ListBox and binds two-way by default, so a bound source also gets the
            // value written back when StyleSettings changes.
            SelectionStyleProperty = DependencyProperty.Register("SelectionStyle", typeof(SelectionStyle),
                                                                  typeof(ELTERIXListBox),
                                                                  new FrameworkPropertyMetadata(SelectionStyle.ListBox, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback(OnSelectionStyleChanged)));
            // Overriding StyleSettings metadata adds a change callback so SelectionStyle follows
            // style changes made directly.
            StyleSettingsProperty.OverrideMetadata(typeof(ELTERIXListBox), new FrameworkPropertyMetadata(new PropertyChangedCallback(OnStyleSettingsChanged)));
        }

        public static readonly DependencyProperty SelectionStyleProperty;
        public SelectionStyle SelectionStyle
        {
            get { return (SelectionStyle)GetValue(SelectionStyleProperty); }
            set { SetValue(SelectionStyleProperty, value); }
        }

        /// <summary>
        /// Set while either callback writes the other property, so SelectionStyle and StyleSettings
        /// do not update each other endlessly.
        /// </summary>
        private bool _updatingStyleSetting;
        private static void OnSelectionStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXListBox listBox = d as ELTERIXListBox;
            if (!listBox._updatingStyleSetting)
            {
                try
                {
                    listBox._updatingStyleSetting = true;
                    var newValue = (SelectionStyle)e.NewValue;
                    switch (newValue)
                    {
                        case SelectionStyle.ListBox:
                            // Each case builds a fresh settings object, replacing any settings
                            // assigned earlier.
                            listBox.StyleSettings = new ListBoxEditStyleSettings();
                            break;
                        case SelectionStyle.CheckBox:
                            listBox.StyleSettings = new CheckedListBoxEditStyleSettings();
                            break;
                        case SelectionStyle.RadioButton:
                            listBox.StyleSettings = new RadioListBoxEditStyleSettings();
                            break;
                        case SelectionStyle.Unknonw:
                            // Unknonw exists only to report a style with no matching value;
                            // setting it directly throws here, but the guard is still reset in
                            // finally.
                            throw new ArgumentException("SelectionStyle.Unknown value cannot be set manually.");
                    }
                }
                finally
                {
                    listBox._updatingStyleSetting = false;
                }
            }
        }

        private static void OnStyleSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXListBox listBox = d as ELTERIXListBox;
            if (!listBox._updatingStyleSetting)
            {
                try
                {
                    listBox._updatingStyleSetting = true;

                    var newStyle = e.NewValue as ListBoxEditStyleSettings;
                    // The checked and radio types are tested before the plain type, and the plain
                    // case uses an exact type match, so other subclasses of
                    // ListBoxEditStyleSettings map to Unknonw.
                    if (newStyle is CheckedListBoxEditStyleSettings)
                    {
                        listBox.SelectionStyle = SelectionStyle.CheckBox;
                    }
                    else if (newStyle is RadioListBoxEditStyleSettings)
                    {
                        listBox.SelectionStyle = SelectionStyle.RadioButton;
                    }
                    else if (newStyle != null && newStyle.GetType() == typeof(ListBoxEditStyleSettings))
                    {
                        listBox.SelectionStyle = SelectionStyle.ListBox;
                    }
                    else
                    {
                        // Writing Unknonw here does not throw because the guard is set, so the
                        // setter's callback returns at once.
                        listBox.SelectionStyle = SelectionStyle.Unknonw;
                    }
                }
                finally
                {
                    listBox._updatingStyleSetting = false;
                }
            }
        }
    }
}
