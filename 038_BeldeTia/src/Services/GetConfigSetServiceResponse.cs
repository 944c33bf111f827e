/*
 * Holds a fetched configuration set as a linked list of ConfigItem lines, with header metadata
 * such as price list, status and quote details as properties. Parse fills the lines and price list
 * from a service acknowledgement. Setting ErrorMessage is the only way ContainError becomes true.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BeldeTia.Services
{
    public class GetConfigSetServiceResponse : LinkedList<ConfigItem>
    {
        private string errorMessage;
        private bool containError;
        private bool isEstimate;

        public string ErrorMessage
        {
            set
            {
                // Any assignment, even null, marks the response as containing an error.
                containError = true;
                errorMessage = value;
            }
            get { return errorMessage; }
        }

        public bool ContainError
        {
            get { return containError; }
        }

        public bool IsEstimate
        {
            get
            {
                return isEstimate;
            }

            set
            {
                isEstimate = value;
            }
        }

        public bool IsQuote { get; set; }

        public string ID { get; set; }

        public string Name { get; set; }

        public string AccessKey { get; set; }

        public PriceListInfo PriceListInfo { get; set; }

        public CCWLocation InstallLocation { get; set; }

        public string RequestBuffer { get; set; }

        public string ResponseBuffer { get; set; }

        public bool IsTokenVilation { get; set; }

        public DateTime? LastModificationDateTime { get; set; }

        public DateTime? DocumentDateTime { get; set; }

        public string CreatedBy { get; set; }

        public string LastModifiedBy { get; set; }

        public ConfigSetStatus ConfigurationSetStatus { get; set; }

        public EnityFailureStatusType EnityFailureStatus { get; set; }

        public string QuoteOwner { get; set; }

        public string DealID { get; set; }
        public string EndCustomerName { get; set; }

        public DateTime? NetPriceProtectionDate { get; set; }

        public string QuoteStatus { get; set; }

        public GetConfigSetServiceResponse()
        {
            containError = false;
            // Starts with an Unknown failure status so that a response nobody has filled in does
            // not report a specific failure.
            EnityFailureStatus = EnityFailureStatusType.Unknown;
        }

        /// <summary>
        /// Appends to the existing list rather than replacing it, so calling Parse twice duplicates
        /// lines.
        /// </summary>
        public void Parse(AcknowledgeConfigurationType acknowledgeConfigurationType)
        {
            // Only the first Configuration is read; the check assumes that element exists, because
            // an empty Configuration array throws here, outside the try.
            if (acknowledgeConfigurationType.DataArea != null && acknowledgeConfigurationType.DataArea.Configuration != null && acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationLine != null)
            {
                foreach (var cur in acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationLine)
                {
                    // Lines without a LineNumber are skipped.
                    if (cur.LineNumber != null)
                        AddLast(new ConfigItem(cur));
                }
            }
            try
            {
                // If any part of the price list path is missing or the ID is not an integer, the
                // exception comes before the assignment, so PriceListInfo keeps its previous
                // value.
                PriceListInfo = new PriceListInfo() { PLID = int.Parse(acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationHeader.PricingInformation[0].PriceList.ID[0].Value)
                    , Description = acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationHeader.PricingInformation[0].PriceList.Description[0].Value };
            }
            catch
            {
                return;
            }
        }
    }

}
