/*
 * Fetches the user profile for a config-set request through UserProfileService and turns its price
 * lists into PriceListInfo records. GetPriceListXML rejects a profile that is missing or has no
 * channel type, maps each list including its code as ShortDescription, and returns the result of
 * storing the records in the XML file at filePath. GetPriceListToArray skips the channel-type
 * check and the code field and returns the records directly.
 */
using CiscoIPToCPTranslatorProxy.Communication;
using BeldeTia;
using BeldeTia.Contract;
using System;
using System.Collections.Generic;
using System.Xml.XPath;

namespace CiscoIPToCPTranslatorProxy
{
    public class GetPriceLists
    {
        /// <summary>
        /// Gets the Price List from the config set requeust and the stores it in xml
        /// </summary>
        /// <param name="configSetRequestParam">Request for config set</param>
        /// <param name="filePath">Path of the xml file</param>
        /// <returns>bool</returns>
        public static bool GetPriceListXML(ConfigSetRequestParam configSetRequestParam,string filePath)
        {
            UserProfileService service = new UserProfileService();
            List<PriceListInfo> priceListInfo = new List<PriceListInfo>();
            var retPriceLists = service.GetService(configSetRequestParam);            

            // validation
            if (retPriceLists == null || retPriceLists.UserProfileResponse == null)
            {
                return false;
            }
            // A profile whose channel type is not set is rejected before anything is written to
            // the file.
            if (retPriceLists.UserProfileResponse.channelTypeSpecified == false)
            {
                return false;
            }

            List<PriceListInfo> listAdd = new List<PriceListInfo>();

            if (retPriceLists != null && retPriceLists.UserProfileResponse != null && retPriceLists.UserProfileResponse.priceList != null && retPriceLists.UserProfileResponse.priceList.Length != 0)
            {
                // Convert.ToInt32 throws if a price list id is not numeric, so one malformed id
                // ends the whole call.
                for (int i = 0; i < retPriceLists.UserProfileResponse.priceList.Length; i++)
                {
                    listAdd.Add(new PriceListInfo()
                    {
                        Name = retPriceLists.UserProfileResponse.priceList[i].priceListName,
                        Description = retPriceLists.UserProfileResponse.priceList[i].priceListDesc,
                        PLID = Convert.ToInt32(retPriceLists.UserProfileResponse.priceList[i].id),
                        ShortDescription = retPriceLists.UserProfileResponse.priceList[i].priceListCode
                    });
                }
            }
            // An empty list is still passed to the store, so a profile without price lists still
            // reaches StorePriceListInXMLFile.
            return listAdd.StorePriceListInXMLFile(filePath);
        }

        public static PriceListInfo[] GetPriceListToArray(ConfigSetRequestParam configSetRequestParam)
        {
            UserProfileService service = new UserProfileService();
            List<PriceListInfo> priceListInfo = new List<PriceListInfo>();
            var retPriceLists = service.GetService(configSetRequestParam);


            List<PriceListInfo> listAdd = new List<PriceListInfo>();

            if (retPriceLists != null && retPriceLists.UserProfileResponse != null && retPriceLists.UserProfileResponse.priceList != null && retPriceLists.UserProfileResponse.priceList.Length != 0)
            {
                for (int i = 0; i < retPriceLists.UserProfileResponse.priceList.Length; i++)
                {
                    listAdd.Add(new PriceListInfo()
                    {
                        Name = retPriceLists.UserProfileResponse.priceList[i].priceListName,
                        Description = retPriceLists.UserProfileResponse.priceList[i].priceListDesc,
                        PLID=Convert.ToInt32(retPriceLists.UserProfileResponse.priceList[i].id)

                    });
                }
            }

            // When the service returns nothing or no price lists, the result is an empty array,
            // never null.
            return listAdd.ToArray();
        }

    }
}
