/*
 * Carries an array of ConfigItem results together with the call's CommunicationError.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using System.Collections.Generic;

namespace BeldeTia.Services
{
    public class VCSResponse
    {
        public ConfigItem[] List { get; set; }
        public CommunicationError Error { get; set; }
    }

}
