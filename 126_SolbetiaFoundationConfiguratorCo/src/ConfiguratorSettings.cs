using System;
using System.Data.Common;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A simple data holder class to consolidate all the settings information 
    /// for various modules of the Solbetia Configurator project. This class may be serialized and live cycled
    /// between the client application that invokes the ConfiguratorEngine and the main Engine itself.
    /// </summary>
    [DataContract]
    public class ConfiguratorSettings
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfiguratorSettings"/> class.
        /// </summary>
        /// <param name="catalogConnectionStringBuilder">A DbConnectionStringBuilder for the Catalog system.</param>
        /// <param name="logger">The logger.</param>
        /// <exception cref="ArgumentNullException"><c>catalogConnectionStringBuilder</c> is <c>null</c>.</exception>
        public ConfiguratorSettings(
            DbConnectionStringBuilder catalogConnectionStringBuilder,
            Solbetia.Foundation.Logger.Interfaces.ILogger logger = null)
        {
            // The connection string builder is required; the logger may be null.
            if (catalogConnectionStringBuilder == null)
                throw new ArgumentNullException("catalogConnectionStringBuilder");

            this.CatalogConnectionStringBuilder = catalogConnectionStringBuilder;
          
            // A null logger is kept as is, so code that reads Logger must allow for null.
            this.Logger = logger;
         
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the catalog connection string builder.
        /// </summary>
        /// <value>The catalog connection string builder.</value>
        [DataMember]
        public DbConnectionStringBuilder CatalogConnectionStringBuilder { get; set; }

        /// <summary>
        /// Gets or sets an ILogger instance.
        /// </summary>
        [DataMember]
        public Solbetia.Foundation.Logger.Interfaces.ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets the flag indicating whether ConfiguratorEngine should load and return all the ContentSlot objects during Calculate.
        /// </summary>
        [DataMember]
        public bool ShouldGetSlots { get; set; }

        #endregion
    }
}
