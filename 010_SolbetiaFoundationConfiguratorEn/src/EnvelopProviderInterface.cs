/*
 * Declares the contracts an envelope service is wired with: a parameter provider, extending
 * IConfigSetParamProvider, that carries a token lifetime, a connection string, a logger, a cache
 * and pluggable collaborators for prices, application settings, item filtering and credentials. It
 * also declares further provider interfaces, several of which are the types of those properties.
 * Implementations are attached through settable properties, and none of these declarations carries
 * behavior of its own.
 */
using System;

using System.Collections.Generic;


using Solbetia.Foundation.CommunicationServiceContract;

using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

using BeldeTia;

using Solbetia.CiscoCORE.Translator.Implementation;



namespace Solbetia.Foundation.Configurator.EnvelopProviders

{
    /// <summary>
    /// Every member has both get and set, so any holder of this provider can replace a collaborator
    /// after construction.
    /// </summary>
    public interface IEnvelopServiceParamProvider : IConfigSetParamProvider

    {  

        TimeSpan TokenSpan { get; set; }

        string ConnectionString { get; set; }

        int excludeVendorID { get; set; }

        Solbetia.Foundation.CCWConfigurator.ILogger Logger { get; set; }

        IPriceProvider PriceProvider { get; set; }

        IApplicationProvider AppProvider { get; set; }

        ICache Cache { get; set; }

        IExternalItemFilter ExternalItemFilter { get; set; }



        ICiscoCridentialsProvider CiscoCridentialsProvider { get; set; }

        

    }

    public interface IApplicationProvider

    {

        bool IsAutoApplyServiceForValidationChecked { get; }

        int ValidationErrorLevels { get; }

        BeldeTia.Contract.UserProfileResponse Response { get; }

        bool IsMTMode { get; }

        BeldeTia.Contract.GetServiceDetailsResult ServiceDetailsIfLoaded { get; }

        bool ServiceFilesSupported { get; }

        /// <summary>
        /// Reports through its bool result and writes the factory name and connection string back
        /// through ref parameters, so callers must pass variables that are already assigned.
        /// </summary>
        bool GetServicesDBParams(ref string dbFactory, ref string dbConnetionString);

        IExternalServiceDataProvider ExternalServiceDataProvider { get; }

        bool DisableSpares { get; }

        void LogSQLs(string module, string sql, int time);

        bool AvoidEOL();

    }   



    public interface IPriceProvider

    {

        decimal GetPrice(string productName);

    }



    public interface ICiscoCridentialsProvider

    {

        UserCridentials GetCridentials(string STK);

    }



    public interface IExternalItemFilter

    {

        /// <summary>
        /// Filters on product ids alone, unlike IExtendedItemFilterEx, which also receives a
        /// ConfigurationFilterInfo.
        /// </summary>
        IEnumerable<Int32> AreProductIdsSupported(IEnumerable<Int32> productIds);

    }   



    public interface IExtendedItemFilterEx

    {

        IEnumerable<Int32> AreProductIdsSupported(ConfigurationFilterInfo filter, IEnumerable<Int32> productIds);

    }





    

    public interface IExternalServiceDataProvider

    {        

        System.Data.DataTable GetOptions(string productName);

        System.Data.DataTable GetServiceLevels(string prodName);

        string GetDescription(string serviceName);

    }



    public interface IUserBasedExternalServiceProvider

    {

      List<ExtendedOptionalGroup> GetOptionalGroups(ConfigurationEnvelop envelope, ConsolidatedTreeItem treeItem);

      /// <summary>
      /// Returns a ConfigurationEnvelop instead of void, so callers should continue with the
      /// returned envelope.
      /// </summary>
      ConfigurationEnvelop SetDurationForService(Foundation.CCWConfigurator.CCWXMLActionParser parser, ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity, ConfigurationServiceContract.DateRangeInfo dateRange, bool bForceDateRange);

    }



}
