/*
 * Maps a bound behavior-type enum value to a WPF visibility, so parts of a view can show or hide
 * depending on an item's behavior. The base class holds one target type: it collapses the element
 * when the bound value matches that type and shows it otherwise. Each small subclass fixes the
 * target type in a parameterless constructor, so it can be declared in XAML without arguments.
 * Most subclasses derive from VisbilityByBehaviorConverter; only
 * NumericTextBoxNonVisbilityByBehaviorConverter uses the collapsing base.
 */
namespace PelreVo.Converters
{
    public class NonVisbilityByBehaviorConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Protected, so the compared type can only come from a subclass constructor, and the base
        /// cannot be created directly from XAML.
        /// </summary>
        protected NonVisbilityByBehaviorConverter(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType curType)
        {
            this.curType = curType;
    }

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This is an unboxing cast, so a null value or a boxed object of another type throws
            // here instead of giving Visible. For example, with curType set to NumericTextBox, a
            // bound NumericTextBox gives Collapsed and a bound CheckBox gives Visible.
            if ((Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType)value == curType)
            {
                return System.Windows.Visibility.Collapsed;
            }
            
            return System.Windows.Visibility.Visible;
        }
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null for any input, so no behavior value is recovered from a visibility.
            return null;
        }

        /// <summary>
        /// Set once by the constructor and only read by Convert.
        /// </summary>
        private Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType curType;
    }


    public class NumericTextBoxVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public NumericTextBoxVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.NumericTextBox)
        {
        }
    }

    public class NumericTextBoxNonVisbilityByBehaviorConverter : NonVisbilityByBehaviorConverter
    {
        public NumericTextBoxNonVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.NumericTextBox)
        {
        }
    }

    public class CheckBoxVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public CheckBoxVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.CheckBox)
        {
        }
    }

    public class RadioButtonVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public RadioButtonVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.RadioButton)
        {
        }
    }

    public class SingleSelectVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public SingleSelectVisbilityByBehaviorConverter():base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.SingleSelect)
        {           
        }        
    }

    public class MultiSelectSingleInstVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public MultiSelectSingleInstVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.MultiSelectSingleInst)
        {
        }
    }
    public class SingleSelectQtyVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public SingleSelectQtyVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.SingleSelectQty)
        {
        }
    }
    public class MultiSelectQtySingleInstVisbilityByBehaviorConverter : VisbilityByBehaviorConverter
    {
        public MultiSelectQtySingleInstVisbilityByBehaviorConverter() : base(Solbetia.Foundation.Configurator.ConfigurationServiceContract.BehaviorType.MultiSelectQtySingleInst)
        {
        }
    }
}
