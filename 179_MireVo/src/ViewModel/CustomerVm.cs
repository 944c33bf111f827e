/*
 * Holds the customer contact fields of the form and keeps IsValid up to date whenever one of the
 * required fields changes. Name, SurName and MailAddress are required, while phone, company and
 * reference number are optional and never affect IsValid. The email format is checked separately,
 * on demand, through IsEmailValid.
 */
using System.Text.RegularExpressions;

namespace MireVo.ViewModel
{
    public class CustomerVm : ViewModelBase
    {
        private string _name ;
        private string _surName;
        private string _mailAddress;
        private string _callBackPhone;
        private string _custReferenceNum;
        private string _company;
        /// <summary>
        /// Derived flag: recomputed by CheckValidation in the Name, SurName and MailAddress
        /// setters, and not persisted elsewhere.
        /// </summary>
        private bool _isValid;

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                // Validation runs before the change notice, so the IsValid change event fires
                // ahead of the Name event.
                CheckValidation();
                RaisePropertyChanged(() => Name);
            }
        }

        public string SurName
        {
            get
            {
                return _surName;
            }
            set
            {
                _surName = value;
                CheckValidation();
                RaisePropertyChanged(() => SurName);
            }
        }

        public string MailAddress
        {
            get
            {
                return _mailAddress;
            }
            set
            {
                _mailAddress = value;
                CheckValidation();
                RaisePropertyChanged(() => MailAddress);
            }
        }

        public string CallBackPhone
        {
            get
            {
                return _callBackPhone;
            }
            set
            {
                _callBackPhone = value;
                RaisePropertyChanged(() => CallBackPhone);
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public string CustReferenceNum
        {
            get
            {
                return _custReferenceNum;
            }
            set
            {
                _custReferenceNum = value;
                RaisePropertyChanged(() => CustReferenceNum);
            }
        }

        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }

        /// <summary>
        /// Empty or null addresses pass here, because presence is enforced by CheckValidation; only
        /// a non-empty address is matched against the pattern.
        /// </summary>
        public bool IsEmailValid()
        {
            Regex regex = new Regex(@"^[a-zA-Z][\w\.-]{2,28}[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
            return (string.IsNullOrEmpty(MailAddress) || regex.IsMatch(MailAddress));
        }


        private void CheckValidation()
        {
            // Only presence is tested, so a whitespace-only value counts as filled and an invalid
            // address can still make this true.
            IsValid = (!string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(SurName) && !string.IsNullOrEmpty(MailAddress));
        }
    }
}
