using System;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace PelreVo.ViewModels
{
    /// <summary>
    /// RangedEntityViewModel
    /// </summary>
    /// <seealso cref="OptionsViewModel" />
    public class RangedEntityViewModel : OptionsViewModel
    {
        /// <summary>
        /// Kept as the concrete RangedEntity so the range bounds can be read.
        /// </summary>
        private RangedEntity entity;
        private ConfiguratorClientViewModel configuatorClientViewModel;
        private ExtendedOptionsGroupViewModel group;

        /// <summary>
        /// Initializes a new instance of the <see cref="RangedEntityViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="configuatorClientViewModel">The configuator client view model.</param>
        /// <param name="group">The group.</param>
        public RangedEntityViewModel(Solbetia.Foundation.Configurator.ConfigurationServiceContract.RangedEntity entity, ConfiguratorClientViewModel configuatorClientViewModel, ExtendedOptionsGroupViewModel group) : base(entity, configuatorClientViewModel, group)
        {
            this.entity = entity;
            this.configuatorClientViewModel = configuatorClientViewModel;
            this.group = group;
        }

        /// <summary>
        /// Gets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        public int Min => this.entity.MinRangeValue;

        /// <summary>
        /// Gets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        public int Max => this.entity.MaxRangeValue;

        /// <summary>
        /// Gets or sets the QTY string.
        /// </summary>
        /// <value>
        /// The QTY string.
        /// </value>
        public string QtyStr { get => this.entity.QtyStr;
           
            // Writes go through Qty while reads come from the entity's QtyStr. Null or unparsable
            // text such as "12a" is ignored and the previous quantity stays; " 42 " parses to 42.
            set
            {
                Int32 iValue;
                if (value != null && Int32.TryParse(value, out iValue))
                {
                    this.Qty = iValue;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="RangedEntityViewModel"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnabled => this.entity.IsEnabled;

        /// <summary>
        /// Gets the disclaimer.
        /// </summary>
        /// <value>
        /// The disclaimer.
        /// </value>
        public string Disclaimer
        {
            get
            {
                // A bound of zero or below hides the range: Min 0, Max 10 gives an empty string;
                // Min 1, Max 10 gives "Range : 1 to 10".
                if (this.Min <= 0 || this.Max <= 0)
                {
                    return string.Empty;
                }

                return string.Format("Range : {0} to {1}", this.Min, this.Max);
            }
        }
    }
}
