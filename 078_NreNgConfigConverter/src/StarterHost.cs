/*
 * Hosts the configuration service from Converter over a local named pipe. Start builds and opens
 * the host once under a lock, and repeated calls do nothing while a host exists.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace NreNgConfigConverter
{
    public static class StarterHost
    {
        /// <summary>
        /// Non-null while a host is being built or is open; reset to null after a failure.
        /// </summary>
        static ServiceHost serviceHost = null;
        static object lockObject = new object();
        public static void Start()
        {
            lock (lockObject)
            {
                try
                {
                    if (serviceHost == null)
                    {
                        // The service object is passed as an instance, which WCF requires to be
                        // paired with InstanceContextMode.Single, set below before Open.
                        serviceHost = new ServiceHost(Converter.GetConfigurationService(),
                         new Uri("net.pipe://127.0.0.1/"));

                        // Size limits are raised to Int32.MaxValue so large messages are not
                        // rejected, and the close timeout is ten minutes.
                        serviceHost.AddServiceEndpoint(typeof(IConfigurationService),
                             new NetNamedPipeBinding()
                             {
                                 MaxBufferSize = Int32.MaxValue,
                                 MaxBufferPoolSize = Int32.MaxValue,
                                 MaxReceivedMessageSize = Int32.MaxValue,
                                 CloseTimeout = new TimeSpan(0, 10, 0),
                             },
                        "SolbetiaConfigurationService"); ;
                        serviceHost.Description.Behaviors.Find<ServiceBehaviorAttribute>().InstanceContextMode = InstanceContextMode.Single;

                        serviceHost.Open();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are traced; the host is aborted and cleared so a later call can try again.
                    Trace.WriteLine(ex.ToString());
                    if (serviceHost != null)
                    {
                        serviceHost.Abort();
                        serviceHost = null;
                    }
                }
            }
            
        }
    }
}
