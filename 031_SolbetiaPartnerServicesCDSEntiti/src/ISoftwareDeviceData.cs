/*
 * Read-only software entry made of a single SWEoXId string with Type and Version strings.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface ISoftwareDeviceData
    {
        string SWEoXId
        {
            get;
        }

        string Type
        {
            get;
        }

        string Version
        {
            get;
        }
    }
}
