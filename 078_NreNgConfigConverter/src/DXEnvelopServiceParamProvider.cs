/*
 * Feeds the envelope service by reading shared settings on each access. Getters build new
 * application, logger and price provider objects and return the default connection string, exclude
 * vendor ID and request params. They report null for the cache, credentials and external filter.
 * Every setter discards its value.
 */
using BeldeTia;
using NreAPI;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using Solbetia.CiscoCORE.Translator.Implementation;
using System;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.Foundation.CCWConfigurator;

using BribeTia;
using static NreNgConfigConverter.Converter;

namespace NreNgConfigConverter
{
    public class DXEnvelopServiceParamProvider :
        IEnvelopServiceParamProvider
    {


        #region Implementation of IEnvelopServiceParamProvider

        public IApplicationProvider AppProvider
        {
            // A new instance comes back on each read, so callers never share one provider object.
            get { return new ApplicationProviderImpl(); }
            set { }
        }

        public ICache Cache
        {
            get { return default(ICache); }
            set { }
        }

        public ICiscoCridentialsProvider CiscoCridentialsProvider
        {
            get { return default(ICiscoCridentialsProvider); }
            set { }
        }

        public string ConnectionString
        {
            get { return DBLibManager.GetDefaultConnectionString(); }
            set { }
        }

        public int excludeVendorID
        {
            get
            {
                return ApplicationUtils.GetExcludeVendorId();
            }
            set { }
        }

        public IExternalItemFilter ExternalItemFilter
        {
            get { return default(IExternalItemFilter); }
            set { }
        }

        public ILogger Logger
        {
            get { return new LoggerImpl(); }
            set { }
        }

        public IPriceProvider PriceProvider
        {
            get { return new PriceProviderImpl(); }
            set { }
        }


        /// <summary>
        /// These are the same default params that CORECommunicatorSetter reads.
        /// </summary>
        public ConfigSetRequestParam GetParams()
        {
            return ParamsExplorer.GetDefaultConfigSetRequestParam();
        }
        /// <summary>
        /// Token span is fixed at 30 minutes whatever is assigned.
        /// </summary>
        public TimeSpan TokenSpan { get { return TimeSpan.FromMinutes(30); } set { } }
        #endregion
    }
}
