/*
 * Verifies an uploaded estimate by comparing the uploaded config items with what a later acquire
 * call returns, and adapts a logger to the IOperationLogger interface. VerfyEstimate first copies
 * the raw request and response buffers of both calls. It then either stops early or fills
 * UncoveredSKUs through CompareMajorLines. Status and ToolTipText are both derived from that
 * dictionary on each read, so they always agree with it. WSLoggerImpl forwards log entries to an
 * OperationLogger after converting them.
 */
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Helpers;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CCWCrossContractTranslator;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ElterixAPI;
using System.IO;
using System.Reflection;

namespace CCWMediator
{
    /// <summary>
    /// UncoveredSKUs stays null when verification was skipped or failed, and null is the state that
    /// Status reports as ErrorInGetEstimate.
    /// </summary>
    public class VerifyUploadInfo
    {
        public Dictionary<string, int> UncoveredSKUs { get; set; }
        public VerifyEstimateTypeStatus Status
        {
            get
            {
                // An empty but non-null dictionary means every line matched and maps to Valid.
                if (UncoveredSKUs == null)
                {
                    return VerifyEstimateTypeStatus.ErrorInGetEstimate;
                }
                else if (UncoveredSKUs.Any())
                {
                    return VerifyEstimateTypeStatus.HasNonMatched;
                }
                return VerifyEstimateTypeStatus.Valid;
            }
        }
        public string UploadRequestBuffer { get; set; }
        public string UploadResponseBuffer { get; set; }
        public string DownloadRequestBuffer { get; set; }
        public string DownloadResponseBuffer { get; set; }
        public string ID { get; set; }
        public string ToolTipText
        {
            get
            {
                if (UncoveredSKUs == null)
                {
                    return "Estimate has been created successfully, but verification has failed. Please try upload later.";
                }
                else if (UncoveredSKUs.Any())
                {
                    // Entries with a positive count are listed as not uploaded and take precedence
                    // over negative ones. For example, with {A: 2, B: -1} only "A (2)" appears.
                    IEnumerable<KeyValuePair<string, int>> UploadRemainingSKUs = UncoveredSKUs.Where(cur => cur.Value > 0);
                    string ttt = string.Empty;
                    if (UploadRemainingSKUs.Any())
                    {
                        var unUploadList = string.Join("\r\n", UploadRemainingSKUs.Select(cur => string.Format("{0} ({1})", cur.Key, cur.Value)));
                        ttt = "Items that were not uploaded:\r\n" + unUploadList;
                    }
                    else if (UncoveredSKUs.Where(cur => cur.Value < 0).Any())
                    {
                        // Negative counts are shown with the sign flipped, so B: -1 is displayed
                        // as "B (1)".
                        var unUploadList = string.Join("\r\n", UncoveredSKUs.Where(cur => cur.Value < 0).Select(cur => string.Format("{0} ({1})", cur.Key, cur.Value * -1)));
                        ttt = "Estimate contains unexpected items:\r\n" + unUploadList;
                    }
                    // If every count is zero, the dictionary is non-empty but the text is empty,
                    // while Status still reports HasNonMatched.
                    return ttt;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns true when a file with this name exists in the executing assembly's directory.
        /// Any exception while resolving that path is swallowed and treated as false.
        /// </summary>
        private static bool SimualateAcquireEstimateFailure()
        {
            try
            {
                FileInfo assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().Location);
                return File.Exists(string.Format(@"{0}\SimualateAcquireEstimateFailure.txt", assemblyFile.Directory.FullName));
            }
            catch (Exception)
            {

            }
            return false;
        }

        public static VerifyUploadInfo VerfyEstimate(ConfigItem[] payLoad, ConfigSetResponseParam createResp, BeldeTia.Services.GetConfigSetServiceResponse acquireResp)
        {
            // The buffers are copied before any check so that they are available even when
            // verification is skipped. A missing response leaves its fields null.
            VerifyUploadInfo vrfInfo = new VerifyUploadInfo() 
                                            { 
                                                UploadRequestBuffer = createResp?.RequestBuffer, 
                                                UploadResponseBuffer = createResp?.ResponseBuffer, 
                                                DownloadRequestBuffer= acquireResp?.RequestBuffer,
                                                DownloadResponseBuffer = acquireResp?.ResponseBuffer,
                                                ID = acquireResp?.ID
                                           };
            bool dwrEnableAcquireFailure = SimualateAcquireEstimateFailure();
            // Comparison is skipped when the marker file exists, when acquireResp is null, or when
            // it has no items and carries an error message. An empty response without an error
            // message is still compared.
            if (dwrEnableAcquireFailure || (acquireResp == null || (!acquireResp.Any() && !string.IsNullOrEmpty(acquireResp.ErrorMessage))))
            {
                return vrfInfo;
            }
            vrfInfo.UncoveredSKUs = BeldeTia.Contract.Extensions.CompareMajorLines(payLoad, acquireResp);
            return vrfInfo;
        }
    }

    public class WSLoggerImpl : IOperationLogger
    {
        /// <summary>
        /// Stays null when the constructor receives null, and then WriteOperationMessage does
        /// nothing.
        /// </summary>
        private OperationLogger logger = null;

        public WSLoggerImpl(OperationLogger logger)
        {
            if (logger != null)
            {
                this.logger = logger;
            }
        }

        public void WriteOperationMessage(BeldeTia.Helpers.LogInfo logInfo, EventLogEntryType severity = EventLogEntryType.Information)
        {
            if (logger != null)
            {
                // The incoming entry is copied field by field into the logger's own LogInfo type,
                // including the async flag and file extension.
                LogInfo logInfoProxy = new LogInfo(logInfo.Operation, logInfo.Direction, logInfo.Text);
                logInfoProxy.ForAsync = logInfo.ForAync;
                logInfoProxy.FileExtension = logInfo.FileExtension;

                logger.WriteOperationMessage(logInfoProxy, severity);
            }
        }
    }
}
