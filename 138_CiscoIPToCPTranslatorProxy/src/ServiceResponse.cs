/*
 * A linked list of legacy config items that also carries an optional communication error.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using BeldeTia.Helpers;

namespace CiscoIPToCPTranslatorProxy
{
    public class ServiceResponse : LinkedList<LegacyConfigItem>
    {
        public BeldeTia.CommunicationError Err { get; set; }
    }
}
