using com.soldetro.util.events;

namespace com.soldetro.service.events
{
    /// <summary>
    /// This class holds the data associated with the
    /// service input change event.
    /// </summary>
    [System.Serializable]
    public class TSServiceInputChangeEventData : TSSingleEventData {
        //-----------------------------------------------
        // Constructor
        //-----------------------------------------------
        public TSServiceInputChangeEventData (object source, string optionName,
                                              TSServiceInputData inputData,
                                              object oldValue, object newValue)
            : base(source, oldValue, newValue)
        {
            // The option name and input data are stored beside the old and new values kept by the
            // base class.
            this.optionName = optionName;
            this.inputData = inputData;
        }/*TSServiceInputChangeEventData*/

        //-----------------------------------------------
        // Public Methods
        //-----------------------------------------------
        /// <summary>
        /// Gets the object on which this change
        /// took place.
        /// </summary>
        /// <returns>The source of this event.</returns>
        public virtual object getOptionContext (){
            // The option context is the event source given to the constructor.
            return getSource();
        }/*getOptionContext*/


        /// <summary>
        /// Gets the name of the changed option.
        /// </summary>
        /// <returns>The option name.</returns>
        public virtual string getOptionName (){
            return optionName;
        }/*getOptionName*/


        /// <summary>
        /// Returns the input data object the changed option belongs to, as passed in at
        /// construction.
        /// </summary>
        public virtual TSServiceInputData getInputData (){
            return inputData;
        }/*getInputData*/


        private const long serialVersionUID = 5984472862554172444L;

        private string optionName;
        private TSServiceInputData inputData;
    }/*TSServiceInputChangeEventData*/
}
