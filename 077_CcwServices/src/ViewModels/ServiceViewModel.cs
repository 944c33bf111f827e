/*
 * Holds five text fields of a service entry as bindable properties. Each setter stores the value
 * and raises PropertyChanged through ViewModelBase only when the value changes. ToString joins all
 * five fields into one line.
 */
namespace CcwServices.ViewModels
{
    public class ServiceViewModel : ViewModelBase
    {
        string _program;
        string _hardware;
        string _onSiteField;
        string _softwareUpgrade;
        string _duration;


        public ServiceViewModel ()
        {

        }

        public string Program
        {
            get { return _program; }
            set
            {
                // Strings are compared by value with ordinal equality. Assigning the same text
                // again raises no event, while null and empty count as different values.
                if (_program != value)
                {
                    _program = value;
                    // The lambda resolves to the name "Program", so a rename through tooling keeps
                    // the notification in step.
                    RaisePropertyChanged(() => Program);
                }
            }
        }

        public string Hardware
        {
            get { return _hardware; }
            set
            {
                if (_hardware != value)
                {
                    _hardware = value;
                    RaisePropertyChanged(() => Hardware);
                }
            }
        }


        public string OnSiteField
        {
            get { return _onSiteField; }
            set
            {
                if (_onSiteField != value)
                {
                    _onSiteField = value;
                    RaisePropertyChanged(() => OnSiteField);
                }
            }
        }


        public string SoftwareUpgrade
        {
            get { return _softwareUpgrade; }
            set
            {
                if (_softwareUpgrade != value)
                {
                    _softwareUpgrade = value;
                    RaisePropertyChanged(() => SoftwareUpgrade);
                }
            }
        }


        public string Duration
        {
            get { return _duration; }
            set
            {
                if (_duration != value)
                {
                    _duration = value;
                    RaisePropertyChanged(() => Duration);
                }
            }
        }

        /// <summary>
        /// Interpolation prints null fields as nothing. For example, with only Program set to "A",
        /// the text starts "Program = A,Hardware= , OnSiteField= ".
        /// </summary>
        public override string ToString()
        {
            return ($"Program = {Program},Hardware= {Hardware}, OnSiteField= {OnSiteField}, SoftwareUpgrade= {SoftwareUpgrade},Duration ={Duration}");
        }
    }
}
