using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Threading.Tasks;

namespace Solbetia.Foundation.CCWConfigurator
{
    /// <summary>
    /// Interface that you implement to provide the standard validation request or your own (for cloud product, for instance)
    /// </summary>
    public interface IValidationProvider
    {
        /// <summary>
        /// Sends a standard Validation Request to CCW and handle the resulting Disposition codes for the configuration envelop
        /// </summary>
        /// <param name="envelop">The Configuration Envelop that represents the configuration to be sent in the Validation request</param>
        /// <returns>The validated Configuration Envelop</returns>
        ConfigurationEnvelop Validate(ConfigurationEnvelop envelop);

        /// <summary>
        /// Send a request to CCW for the Cisco One Upgrade for a particular envelop that is passed into the method
        /// </summary>
        /// <param name="service">The CCW Configuration Service that you need to initialize</param>
        /// <param name="envelop">The Configuration Envelop that represents the configuration to be sent in the Cisco One Upgrade request</param>
        /// <returns>The upgraded Configuration Envelop for Cisco One</returns>
        ConfigurationEnvelop TranslateToCiscoOne(CCWConfigurationService service, ConfigurationEnvelop envelop);

        /// <summary>
        /// Asychronous version of the Cisco One Upgrade request - calling OnCiscoOneCandidateReady when the requests completes with the translated xml data
        /// </summary>
        /// <param name="service">The CCW Configuration Service that you need to initialize</param>
        /// <param name="envelop">The Configuration Envelop that represents the configuration to be sent in the Cisco One Upgrade request</param>
        /// <param name="method">Method to be called upon request completion</param>
        void AsyncGetCiscoOneCandidate(CCWConfigurationService service, ConfigurationEnvelop envelop, Func<string, bool> method);

        /// <summary>
        /// The task version of the asychronous Cisco One request
        /// </summary>
        /// <param name="service">The CCW Configuration Service that you need to initialize</param>
        /// <param name="envelop">The Configuration Envelop that represents the configuration to be sent in the Cisco One Upgrade request</param>
        /// <returns>Task object</returns>
        Task<string> AsyncGetCiscoOneCandidate(CCWConfigurationService service, ConfigurationEnvelop envelop);

        /// <summary>
        /// Used to provode your own http communicator for requests for the whole engine (by default the BeldeTia will be used)
        /// </summary>
        void OverideCommunicator(IBeldeTia communicator);
    }
}
