namespace ELTERIX.GARNOVEX.Foundation.ValidationRules
{
    public class ValidationInputData : BaseValidationData
    {

///<summary>
/// Is this info or error rule
///</summary>
        private bool isInformation;

        public bool IsInformation
        {
            get;
            set;
        }

        ///<summary>
        /// The rule parameters
        ///</summary>
        private string[] parameters;

        public string[]  Parameters
        {
            get { return parameters;}
            set { parameters = value;}
        }

        //without level, just parameters, wording and device
        // for now it is always this constructor
        public ValidationInputData(ValidateableSKU ruledDevice, string wording, string param, bool oneLevelDescendants)
            : base(ruledDevice, wording, oneLevelDescendants)
        {
            // Rule parameters arrive as one ';'-separated string.
            Parameters = param.Split(new char[] { ';' });
            IsInformation = false;
        }
    }
}
