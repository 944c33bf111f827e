/*
 * Holds the two endpoint addresses and a password as a serializable settings object. The
 * parameterless constructor leaves all three properties null, and the three-argument one fills
 * them, putting the password into ProjectXpertPassword.
 */
using System;

namespace Solbetia.DX.DAL.Utils
{
    [Serializable]
    public class ConfigInfo
    {
        public ConfigInfo()
        { }
        public ConfigInfo(string promotionXpertEndPointAdress, string projectXpertEndpointAddress, string password)
        {
            this.PromotionXpertEndPointAdress = promotionXpertEndPointAdress;
            this.ProjectXpertEndpointAddress = projectXpertEndpointAddress;
            this.ProjectXpertPassword = password;
        }

        public string ProjectXpertEndpointAddress { get; set; }
        public string ProjectXpertPassword { get; set; }
        public string PromotionXpertEndPointAdress { get; set; }
    }
}
