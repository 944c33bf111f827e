/*
 * Holds the options for an upload call, with defaults set in the constructor. XAASCommunicator
 * prefers the assigned Communicator when it supports XAAS, and otherwise picks one from
 * ConfigSetRequestParam and caches it. Estimate verification starts on unless IsMT() is true or a
 * marker file sits beside the running assembly.
 */
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BeldeTia;

namespace CCWMediator
{
	public partial class UploadServiceInputParam
	{
		/// <summary>
		/// Fallback cache for XAASCommunicator, kept even if ConfigSetRequestParam changes later.
		/// </summary>
		private ICommunicator paramCommunicator;

		public ConfigSetRequestParam ConfigSetRequestParam { get; set; }

		public OperationLogger Logger { get; set; }

		public UpdateConfigCoreItemDataCallTypeEnum UpdateConfigCoreItemDataCall { get; set; }

		public CCWUploadSystemType UploadSystemType { get; set; }

		public Solbetia.CiscoCORE.Translator.Communicator.Communicator Communicator { get; set; }

		public bool CallVCS { get; set; }

		public bool UseTransientDiscount { get; set; }

		public ElterixSupportLocationsType SupportLocations { get; set; }

		public Dictionary<string, int> SynckKeyToUpdateQtyFactor { get; set; }

		public bool SyncWithCCW { get; set; }

		public bool VerfyEstimate { get; set; }

		public bool LookForRFRepacement { get; set; }

		public bool ConsolidateIdenticalConfiguration { get; set; }

		public ICommunicator XAASCommunicator
		{
			get
			{
				if (Communicator != null && Communicator.SupportXAAS())
				{
					return Communicator;
				}
				// A null choice is not cached, so the next read tries again.
				if (paramCommunicator == null)
				{
					paramCommunicator = COREInvoker.ChooseOnlineConfigurator(ConfigSetRequestParam);
				}
				return paramCommunicator;
			}
		}

		private static bool DisableVerifyEstimate()
		{
			try
			{
				// Any exception while building the path counts as no file, which leaves
				// verification on.
				return File.Exists(string.Format("{0}\\DisableVerifyEstimate.txt", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName));
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// LookForRFRepacement, SynckKeyToUpdateQtyFactor and Communicator keep their default false
		/// or null.
		/// </summary>
		public UploadServiceInputParam()
		{
			Logger = null;
			UpdateConfigCoreItemDataCall = UpdateConfigCoreItemDataCallTypeEnum.NO_CALL;
			UploadSystemType = CCWUploadSystemType.CONFIG_SET_TYPE;
			CallVCS = true;
			UseTransientDiscount = false;
			SupportLocations = ElterixSupportLocationsType.LOCATION_NOT_SUPPORTED;
			SyncWithCCW = false;
			VerfyEstimate = !NreAPI.ApplicationUtils.IsMT() && !DisableVerifyEstimate();
			ConsolidateIdenticalConfiguration = false;
		}
	}
}
