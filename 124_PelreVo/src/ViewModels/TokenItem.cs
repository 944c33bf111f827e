namespace PelreVo.ViewModels
{
    /// <summary>
    /// TokenItem
    /// </summary>
    /// <seealso cref="ViewModelBase" />
    public class TokenItem : ViewModelBase
    {
        /// <summary>
        /// Name/value pair; both setters follow the same notify-on-change rule.
        /// </summary>
        private string _ItemName;
        private string _ItemValue;

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        /// <value>
        /// The name of the item.
        /// </value>
        public string ItemName
        {
            get
            {
                return this._ItemName;
            }

            set
            {
                // Setting the same string again raises no PropertyChanged, so bound views refresh
                // only on a real change.
                if (value != this._ItemName)
                {
                    this._ItemName = value;
                    // The lambda names the property without a string literal.
                    this.RaisePropertyChanged(() => this.ItemName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of the item.
        /// </summary>
        /// <value>
        /// The value of the item.
        /// </value>
        public string ItemValue
        {
            get
            {
                return this._ItemValue;
            }

            set
            {
                if (value != this._ItemValue)
                {
                    this._ItemValue = value;
                    this.RaisePropertyChanged(() => this.ItemValue);
                }
            }
        }
    }
}
