/*
 * Backs a support request form. Each field the user fills in is a dependency property marked
 * DataMember, and a set of list properties supplies the fixed choices for the form's combo boxes.
 * Every list getter builds a fresh ObservableCollection on each read, so changes made to a
 * returned list are lost on the next read and two reads never share an instance. The text fields
 * are plain strings with nothing tying them to the lists, so a value a list does not offer is
 * still accepted.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
using System.Runtime.Serialization;

namespace Solbetia.WpfControls.Model.SupportConfiguration
{
    /// <summary>
    /// GetValue and SetValue are inherited through BaseDevice. The registrations below name
    /// SupportModel itself as the owner type.
    /// </summary>
    public class SupportModel : BaseDevice
    {
        #region Auto-Properties

        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> SupportProductList
        {
            get
            {
                // Five product names, in display order; the order written here is the order a
                // combo box bound to this list shows them.
                ObservableCollection<string> emailRolesList = new ObservableCollection<string>()
                {
                     "DesignXpert",  
                     "Solbetia Discovery",
                     "Collector Engine",
                    "Updater",
                     "Project Repository"
                };
                // Returned as IEnumerable<string>, so callers see only enumeration unless they
                // cast back to the collection type.
                return emailRolesList;
            }
        }

        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> ModuleConcernList
        {
            // Rebuilt on each read, like every list getter in this class.
            get
            {
                // Support topics in display order: a few general entries come first and the rest
                // are mostly alphabetical. An entry added anywhere in the initializer appears at
                // that position.
                ObservableCollection<string> emailRolesList = new ObservableCollection<string>()
                {
                     "DesignXpert",
                     "SalesXpertPlus",
                     "ChannelXpert",
                     "Other",
                     "DesignDoc",
                     "Diagnostics",
                     "Discovery (NND)",
                     "Download Failed",
                     "Editing Tools",
                    "Error - Netedit MFC",
                     "Failed to Connect To Server",
                     "Favorites",
                     "Find",
                     "Graphics",
                    "GUI",
                     "Help/Docs",
                     "Import",
                     "Import Error",
                     "Installation",
                     "Licensing",
                    "Linking Issues",
                     "Merge",
                     "MS Office",
                     "Network Assessment",
                     "Ordering - configsets",
                    "OS",
                     "Password",
                     "Performance",
                     "Preferences",
                     "Price Lists",
                    "Proxy/Firewall",
                     "Registration",
                     "Reports - Custom",
                     "Reports - Pivot Tables",
                     "Reports - Private Content",
                    "Reports - Public and Templates",
                     "Ribbon",
                     "Salesforce.com Adapter",
                     "Serial Number Issue",
                     "Server SW",
                     "SharePoint Adapter",
                    "UCS",
                     "Unable to Generate Report",
                     "Unknown",                     
                     "itch-c",
                    "User Query",
                     "Validation",
                     "Visio",
                     "Web Site",
                    "XML Export"                   
                };
                // A new collection on each read, so a binding that reads the property again gets a
                // separate list with the same entries.
                return emailRolesList;
            }
        }
        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> SeverityList
        {
            get
            {
                // Four severity levels, most severe first; the number after "Sev" rises as
                // severity falls.
                ObservableCollection<string> emailRolesList = new ObservableCollection<string>(){
                     "Sev1-Critical",
                     "Sev2-Severe",
                     "Sev3-Moderate", 
                     "Sev4-Minor"
                };
                return emailRolesList;
            }
        }
        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> WorkstationTypeList
        {
            get
            {
                // Four workstation kinds, in the order shown to the user.
                ObservableCollection<string> emailRolesList = new ObservableCollection<string>()
                {
                     "PC",  
                     "Virtual Machine",
                     "Laptop",                
                    "Tablet"
                };
                // The property has no setter, so changing the choices means editing this
                // initializer.
                return emailRolesList;
            }
        }
        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> OsTypeList
        {
            get
            {
                // Operating system labels in display order, starting with "Unknown". Spellings and
                // separators vary between entries, so code that matches a chosen value must use
                // the exact text listed here.
                ObservableCollection<string> emailRolesList = new ObservableCollection<string>()
                {
                    "Unknown",
                    "MAC Fusion",
                    "MAC OS and Windows 7",
                    "MAC/Fusion/Windows7",
                    "MsWindowsXpVersion2002Sp3",
                    "Vista",
                     "Vista 32bit SP1",  
                     "Vista 32bit SP2",
                     "Vista 64 bit SP1",                
                    "Vista 64 bit SP2",
                    "Vista Home",
                    "Win 7 32bit",
                    "Win 7 - 64 bit",
                    "Windows 8 - 32 bit",
                    "Windows 8 - 64 bit",
                    "Win 10 32bit",
                    "Win 10 - 64 bit",
                    "Win XP SP1",
                    "Win XP SP2",
                    "Win XP SP3",
                    "WIN XP Pro",
                    "Windows XP Japanese version",
                     "Windows XP SP3 (Parallels on Mac)",
                     "Windows XP SP3 (VM Fusion)",
                     "Windows XP SP3 (VMWare Fusion)"
                };
                return emailRolesList;
            }
        }
        /// <summary>
        /// create ObservableCollection type for Support Combobox controller
        /// </summary>
        public IEnumerable<string> MsOfficeTypeList
        {
            get
            {
               // Version labels: the years from 2010 on are split into 32-bit and 64-bit entries,
               // and the first two years carry no bitness.
               ObservableCollection<string> emailRolesList = new ObservableCollection<string>()
                {
                     "2003",  
                     "2007",
                     "2010 - 32bit",
                     "2010 - 64bit",
                    "2013 - 32bit",
                    "2013 - 64bit",
                    "2016 - 32bit",
                    "2016 - 64bit"
                };
                // Built and returned on every read like the other lists, so each call allocates a
                // new collection.
                return emailRolesList;
            }
        }        
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportName
        {
            // Each contact field from here on is an independent string, and none is combined or
            // validated in this class.
            get { return (string)GetValue(SupportNameProperty); }
            set { SetValue(SupportNameProperty, value); }
        }
        public static readonly DependencyProperty SupportNameProperty = DependencyProperty.Register("SupportName", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportSurName
        {
            get { return (string)GetValue(SupportSurNameProperty); }
            set { SetValue(SupportSurNameProperty, value); }
        }
        public static readonly DependencyProperty SupportSurNameProperty = DependencyProperty.Register("SupportSurName", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportMail
        {
            // No format check happens here, so any string, empty or null included, is stored as
            // given.
            get { return (string)GetValue(SupportMailProperty); }
            set { SetValue(SupportMailProperty, value); }
        }
        public static readonly DependencyProperty SupportMailProperty = DependencyProperty.Register("SupportMail", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportPhone
        {
            get { return (string)GetValue(SupportPhoneProperty); }
            set { SetValue(SupportPhoneProperty, value); }
        }
        public static readonly DependencyProperty SupportPhoneProperty = DependencyProperty.Register("SupportPhone", typeof(string), typeof(SupportModel));
        /// <summary>
        /// Company name preference setting support form
        /// </summary>
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportCompany
        {
            get { return (string)GetValue(SupportCompanyProperty); }
            set { SetValue(SupportCompanyProperty, value); }
        }
        public static readonly DependencyProperty SupportCompanyProperty = DependencyProperty.Register("SupportCompany", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportSubject
        {
            // Free text, with no length limit in this class.
            get { return (string)GetValue(SupportSubjectProperty); }
            set { SetValue(SupportSubjectProperty, value); }
        }
        public static readonly DependencyProperty SupportSubjectProperty = DependencyProperty.Register("SupportSubject", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportProduct
        {
            // Stored independently of SupportProductList, so changing that list's entries does not
            // change a value already held here.
            get { return (string)GetValue(SupportProductProperty); }
            set { SetValue(SupportProductProperty, value); }
        }
        public static readonly DependencyProperty SupportProductProperty = DependencyProperty.Register("SupportProduct", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string ModuleConcern
        {
            // A plain string with no link to ModuleConcernList, so renaming an entry there leaves
            // values already set here unchanged.
            get { return (string)GetValue(ModuleConcernProperty); }
            set { SetValue(ModuleConcernProperty, value); }
        }
        public static readonly DependencyProperty ModuleConcernProperty = DependencyProperty.Register("ModuleConcern", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string Severity
        {
            get { return (string)GetValue(SeverityProperty); }
            set { SetValue(SeverityProperty, value); }
        }
        public static readonly DependencyProperty SeverityProperty = DependencyProperty.Register("Severity", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string WorkstationType
        {
            // The getter and setter go through SupportWorkstationTypeProperty, so renaming that
            // field means changing both accessors.
            get { return (string)GetValue(SupportWorkstationTypeProperty); }
            set { SetValue(SupportWorkstationTypeProperty, value); }
        }
        /// <summary>
        /// The property is registered as "WorkstationType", the same name as the CLR wrapper, so
        /// bindings by property path resolve to the dependency property.
        /// </summary>
        public static readonly DependencyProperty SupportWorkstationTypeProperty = DependencyProperty.Register("WorkstationType", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportOsType
        {
            // Nothing checks that this matches an OsTypeList entry; any string is accepted, null
            // included.
            get { return (string)GetValue(SupportOsTypeProperty); }
            set { SetValue(SupportOsTypeProperty, value); }
        }
        public static readonly DependencyProperty SupportOsTypeProperty = DependencyProperty.Register("SupportOsType", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportOfficeType
        {
            // Holds text independent of MsOfficeTypeList and stays null until set.
            get { return (string)GetValue(SupportOfficeTypeProperty); }
            set { SetValue(SupportOfficeTypeProperty, value); }
        }
        public static readonly DependencyProperty SupportOfficeTypeProperty = DependencyProperty.Register("SupportOfficeType", typeof(string), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public bool SupportLogging
        {
            // A bool registered without metadata, so it reads false until set.
            get { return (bool)GetValue(SupportLoggingProperty); }
            set { SetValue(SupportLoggingProperty, value); }
        }
        public static readonly DependencyProperty SupportLoggingProperty = DependencyProperty.Register("SupportLogging", typeof(bool), typeof(SupportModel));
        [Accessibility(AccessibilityEnum.Accessible)]
        [DataMember]
        public string SupportFilePath
        {
            // A plain string; nothing here checks that the path exists or is well formed.
            get { return (string)GetValue(SupportFilePathProperty); }
            set { SetValue(SupportFilePathProperty, value); }
        }
        public static readonly DependencyProperty SupportFilePathProperty = DependencyProperty.Register("SupportFilePath", typeof(string), typeof(SupportModel));
        #endregion Auto-Properties
    }
}
