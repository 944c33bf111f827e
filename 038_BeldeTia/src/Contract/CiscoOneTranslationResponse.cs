/*
 * Translation response carrying the resulting config items and an optional communication error.
 */
using System.Collections.Generic;

namespace BeldeTia.Contract
{
    public class CiscoOneTranslationResponse 
    {
        public IEnumerable<ConfigItem> Items { get; set; }
        public CommunicationError Error { get; set;}
    }
}
