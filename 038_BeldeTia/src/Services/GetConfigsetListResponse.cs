/*
 * Turns a list-configuration-sets reply into a list of ConfigsetListResponseItem, one per returned
 * configuration. Parsing stops quietly on errors: the list keeps whatever was added, and each item
 * keeps whatever fields were read before a failure.
 */
namespace BeldeTia.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    public sealed class GetConfigsetListResponse : List<ConfigsetListResponseItem>
    {
        public CommunicationError Err { get; set; }
        public string ErrMsg { get; set; }

        public bool TokenViolated { get; set; }

        public void Parse(BeldeTia.OAGI1.ShowConfigurationSetType showConfigurationSetType)
        {
            if (showConfigurationSetType == null)
            {
                return;
            }
            try
            {
                // Items are added only when the first reason is exactly "Success", compared
                // case-sensitively. Any other status leaves the list empty.
                if (showConfigurationSetType.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value.Equals(@"Success"))
                {
                    var list = showConfigurationSetType.DataArea.Configuration.Count();
                    foreach (var c in showConfigurationSetType.DataArea.Configuration)
                    {
                        this.Add(new ConfigsetListResponseItem(c));
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }
        }
    }
    public sealed class ConfigsetListResponseItem
    {
        public string ConfigurationSetID { get; set; }
        public string ConfigurationSetName { get; set; }
        public ConfigSetStatus ConfigurationSetStatus { get; set; }
        public DateTime CreateDateTime { get; set; }
        public DateTime LastModificationDateTime { get; set; }
        public string PriceList { get; set; }
        public string PriceListDescription { get; set; }
        public string CreatedBy { get; set; }

        public ConfigsetListResponseItem()
        {

        }

        /// <summary>
        /// Fields are read in order, and the first exception stops the rest; for example, a bad
        /// date leaves ConfigurationSetStatus, CreatedBy and PriceList unset.
        /// </summary>
        public ConfigsetListResponseItem(BeldeTia.OAGI1.ConfigurationType configurationType)
        {
            try
            {
                ConfigurationSetID = configurationType.ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.ID.Value;
                ConfigurationSetName = configurationType.ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.ConfigurationSetName.Value;
                // DateTime.Parse uses the current culture when no format is given.
                LastModificationDateTime = DateTime.Parse( configurationType.ConfigurationHeader.LastModificationDateTime);
                // Enum.Parse is case-sensitive here and throws when the status code matches no
                // ConfigSetStatus name.
                ConfigurationSetStatus = (ConfigSetStatus)Enum.Parse(typeof(ConfigSetStatus), configurationType.ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationReference[0].StatusCode.Value);
                CreatedBy = configurationType.ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationSet.ConfigurationSetManagement[0].PartyIDs[0].Value;
                PriceList = configurationType.ConfigurationHeader.PricingInformation[0].PriceList.ID[0].Value;

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.StackTrace);
            }

        }

    }
}
