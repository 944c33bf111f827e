/*
 * Sends a configuration set to the service, either creating a new set or updating an existing one.
 * Upload gets a token, then picks Create when the request has no ConfigSetID and Update otherwise.
 * Both build a client, a request and a messaging header, and run the call through
 * ProgressInvokerEx so the user sees progress and can cancel. The acknowledgement is mapped into a
 * ConfigSetResponseParam, and FillReturnValue joins its messages into ErrorMsg. Exceptions are
 * traced and swallowed, so callers get null, a response carrying only CommunicationError, or a
 * filled response.
 */
using System;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using BeldeTia.Contract;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using BeldeTia.Helpers;
using System.Configuration;
using BeldeTia.Services;

namespace BeldeTia
{
	public class UploadServiceOAGI
	{
		private static BeldeTia.ConfigSetResponseParam Create(string token, BeldeTia.ConfigSetRequestParam param, ConfigItem[] payLoad)
		{
			BeldeTia.ConfigSetResponseParam ret = null;

			try
			{
				BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortTypeClient client = BeldeTia.CCWEngineOAGI.GenerateCreateConfigClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy);

				// The using block disposes the client when the call and the mapping finish,
				// including on an early return.
				using (client)
				{
					BeldeTia.OAGI1.ProcessConfigurationType requestMsg = OAGIRequestHelper.GenerateRequest(param, payLoad, RequestType.CONGIG_SET, null, null);
					CommunicationError err = null;

					BeldeTia.OAGI1.Messaging msg = OAGIRequestHelper.CreateMessaging("NGCcreateConfigurationsetService.cisco.com");

					ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.InvokeMethod meth = new ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.InvokeMethod(client.b2bngcCreateConfigset);

					BeldeTia.OAGI1.AcknowledgeConfigurationType r1 = ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.Invoke(param.Logger, param.CallbackMethod, client, ref msg, requestMsg, meth, ref err);

					// A transport failure or a cancellation returns a response whose only content
					// is the CommunicationError.
					if (err != null)
					{
						ret = new BeldeTia.ConfigSetResponseParam();
						ret.CommunicationError = err;

						return ret;
					}
					else
					{
						// A null acknowledgement without an error gives the caller null, the same
						// as a missing token.
						if (r1 == null)
						{
							return null;
						}
						else
						{
							ret = new ConfigSetResponseParam();

							try
							{
								// Any missing node in this chain is swallowed and leaves
								// ConfigSetID and AccessKey unset, while messages are still
								// collected below.
								ret.ConfigSetID = r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.ID.Value;
								ret.AccessKey = r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.AccessKey;
							}
							catch
							{
							}

							FillReturnValue(ret, r1, null);
						}
					}
				}

			}
			catch (Exception e)
			{
				Trace.WriteLine(e.StackTrace);
			}

			// After an exception this returns whatever ret held: null if the failure came before
			// the response was built, otherwise a partly filled response.
			return ret;
		}

		private static BeldeTia.ConfigSetResponseParam Update(string token, BeldeTia.ConfigSetRequestParam param, ConfigItem[] payLoad)
		{
			BeldeTia.ConfigSetResponseParam ret = null;

			try
			{
				BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient client = BeldeTia.CCWEngineOAGI.GenerateUpdateConfigClient(param, param.Logger, token, param.UserName, param.Password, param.ApplicationWebProxy);

				using (client)
				{
					BeldeTia.OAGI1.ProcessConfigurationType requestMsg = OAGIRequestHelper.GenerateRequest(param, payLoad, RequestType.CONGIG_SET, null, null);

					CommunicationError err = null;

					BeldeTia.OAGI1.Messaging msg = OAGIRequestHelper.CreateMessaging("NGCupdateConfigurationsetService.cisco.com");

					ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.InvokeMethod meth = new ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.InvokeMethod(client.b2bngcUpdateConfigset);

					BeldeTia.OAGI1.AcknowledgeConfigurationType r1 = ProgressInvokerEx<BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortType, BeldeTia.OAGI1.Messaging, BeldeTia.OAGI1.ProcessConfigurationType, BeldeTia.OAGI1.AcknowledgeConfigurationType>.Invoke(param.Logger, param.CallbackMethod, client, ref msg, requestMsg, meth, ref err);

					if (err != null)
					{
						ret = new BeldeTia.ConfigSetResponseParam();
						ret.CommunicationError = err;

						return ret;
					}
					else
					{
						if (r1 == null)
						{
							return null;
						}
						else
						{
							ret = new ConfigSetResponseParam();

							try
							{
								// The request's ID is copied into the response only when the first
								// reason of the first configuration reference's first status is
								// "Valid".
								if (r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationReference[0].Status[0].Reason[0].Value == "Valid")
								{
									ret.ConfigSetID = param.ConfigSetID;

									// ret was just created, so AccessKey is always empty here. The
									// key is fetched from the stored set with a second service
									// call, and a missing key leaves it unset.
									if ( String.IsNullOrEmpty( ret.AccessKey ) )
									{
										ConfigSetResponseParam storedConfigParams = Services.GetConfigSetService.GetConfigSetLight( param, token );

										if ( (storedConfigParams != null) && (String.IsNullOrEmpty( storedConfigParams.AccessKey ) == false))
										{
											ret.AccessKey = storedConfigParams.AccessKey;
										}
									}
								}
							}
							catch
							{
							}

							FillReturnValue(ret, r1, null);
						}
					}
				}

			}
			catch (Exception e)
			{
				Trace.WriteLine(e.StackTrace);
			}

			return ret;
		}

		/// <summary>
		/// Joins each string onto ErrorMsg with a newline: {"a","b"} on an empty ErrorMsg gives
		/// "a\nb". A null array leaves ErrorMsg unchanged.
		/// </summary>
		static private void FillErrorsForResponse(string[] errors, BeldeTia.ConfigSetResponseParam ret)
		{
			if (errors != null)
			{
				foreach (string str in errors)
				{
					if (string.IsNullOrEmpty(ret.ErrorMsg))
						ret.ErrorMsg = str;
					else
						ret.ErrorMsg = string.Format("{0}\n{1}", ret.ErrorMsg, str);
				}
			}
		}

		static private BeldeTia.OAGI1.ConfigurationMessagesType [] GetErrorList(BeldeTia.OAGI1.AcknowledgeConfigurationType r1)
		{
			// Messages on the first configuration line come before header messages, and null is
			// returned when neither exists. If that first line lacks UserArea or its extensions,
			// the lookup throws, and FillReturnValue catches it.
			if (
				(r1.DataArea.Configuration[0].ConfigurationLine != null && r1.DataArea.Configuration[0].ConfigurationLine[0].UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages != null)
				)
			{
				return r1.DataArea.Configuration[0].ConfigurationLine[0].UserArea.CiscoExtensions.CiscoLine.ConfigurationMessages;
			}
			else if ( (r1.DataArea.Configuration[0].ConfigurationHeader != null) && 
				(r1.DataArea.Configuration[0].ConfigurationHeader.UserArea != null) &&
				(r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions != null) &&
				(r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader != null) && 
				(r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages != null))
			{
				return r1.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages;
			}

			return null;
		}

		static private void FillReturnValue(BeldeTia.ConfigSetResponseParam ret, BeldeTia.OAGI1.AcknowledgeConfigurationType r1, string retBuff)
		{
			try
			{
				// Messages are appended with CRLF after any existing ErrorMsg. If reading them
				// throws, ErrorMsg is replaced by XMLParseErrorMsg of retBuff, which both callers
				// here pass as null.
				BeldeTia.OAGI1.ConfigurationMessagesType [] errList = GetErrorList(r1);

				if (errList != null)
				{
					foreach (BeldeTia.OAGI1.ConfigurationMessagesType cfm in errList)
					{
						if (string.IsNullOrEmpty(ret.ErrorMsg))
							ret.ErrorMsg = cfm.Description.Value;
						else
							ret.ErrorMsg = string.Format("{0}\r\n{1}", ret.ErrorMsg, cfm.Description.Value);
					}
				}
			}
			catch
			{
				ret.ErrorMsg = OAGIRequestHelper.XMLParseErrorMsg(retBuff);
			}
		}

		public static BeldeTia.ConfigSetResponseParam Upload(BeldeTia.ConfigSetRequestParam param, ConfigItem [] payLoad)
		{
			BeldeTia.ConfigSetResponseParam ret = null;

			string token = BeldeTia.CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);

			// With no token, neither Create nor Update is called and null is returned.
			if (!string.IsNullOrEmpty(token))
			{
				// A null or empty ConfigSetID selects Create; any other value is sent as an update
				// of that set.
				if ( string.IsNullOrEmpty(param.ConfigSetID))
				{
					ret = Create(token, param, payLoad);
				}
				else
				{
					ret = Update(token, param, payLoad);
				}
			}

			return ret;
		}

	}

}
