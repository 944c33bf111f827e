/*
 * Fetches a user profile from UserProfileOAGI using credentials built by HelperBase and maps it
 * into a CCWUserProfileResponse. An optional delegate translates each price list ID into the
 * NFXPLID value.
 */
using BeldeTia;
using BeldeTia.Contract;
using Solbetia.Foundation.CommunicationServiceContract;
using System;
using System.Collections.Generic;

namespace Solbetia.CCWCrossContractTranslatorBase
{
    public class ProfileServiceBase
    {
        public static CCWUserProfileResponse GetCCWProfile(IConfigSetParamProviderBase paramProvider, CCWUserProfileRequest request, Func<int, int> getPLIDMethod)
        {
            CCWUserProfileResponse response = new CCWUserProfileResponse();
            var ccwParam = paramProvider.GetParams();
            // If the provider has no params, an empty response is returned and no remote call is
            // made.
            if (ccwParam == null)
                return response;
            var userProfileResponse = BeldeTia.Services.UserProfileOAGI.GetUserProfile(HelperBase.GenerateConfigSetParam(request, ccwParam));
            // The identity fields are copied before the price-list check, so a profile that has no
            // price lists still returns its CCOID and names.
            response.CCOID = userProfileResponse?.CCOID;
            response.FirstName = userProfileResponse?.FirstName;
            response.LastName = userProfileResponse?.LastName;
            if (userProfileResponse == null || userProfileResponse.PriceLists == null)
            {
                // TokenViolated is copied only when a profile came back with an Error; a null
                // profile leaves it at its default.
                if (userProfileResponse != null && userProfileResponse.Error != null)
                {
                    response.TokenViolated = userProfileResponse.Error.TokenViolated;
                }
                return response;
            }
            response.PriceLists = new List<PriceListInfoType>();
            // With a null getPLIDMethod, every entry gets NFXPLID 0; otherwise each CCW PLID is
            // passed through the delegate.
            foreach (var ccwPriceList in userProfileResponse.PriceLists)
            {
                response.PriceLists.Add(new PriceListInfoType()
                {
                    PLID = ccwPriceList.PLID,
                    Currency = ccwPriceList.Currency,
                    Description = ccwPriceList.Description,
                    Name = ccwPriceList.Name,
                    ShortDescription = ccwPriceList.ShortDescription,
                    NFXPLID = getPLIDMethod != null? getPLIDMethod(ccwPriceList.PLID):0,
                    IsDefault = ccwPriceList.IsDefault
                });
            }

            return response;
        }


    }
}
