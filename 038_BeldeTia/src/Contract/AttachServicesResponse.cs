/*
 * Response shapes for attaching services: an optional communication error plus a list of
 * config-item groups.
 */
using System.Collections.Generic;

namespace BeldeTia.Contract
{
    public class AttachServicesItem
    {
        public ConfigItem[] Items { get; set; }
    }
    public class AttachServicesResponse
    {
        public CommunicationError Error { get; set; }
        public List<AttachServicesItem> Items { get; set; }
    }
}
