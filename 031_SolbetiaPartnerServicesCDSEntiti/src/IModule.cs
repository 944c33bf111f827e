/*
 * Read-only hardware module that can nest: Modules holds further IModule items, so the modules
 * form a tree and a full traversal must recurse. Each module also exposes an IContract and
 * possibly several product IDs.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IModule
    {
        string SnmpName
        {
            get;
        }

        string ProductFamilyName
        {
            get;
        }

        string SerialNumber
        {
            get;
        }

        string SerialNoConfidenceLevel
        {
            get;
        }

        IContract Contruct
        {
            get;
        }

        IEnumerable<string> ProductID
        {
            get;
        }

        IEnumerable<IModule> Modules
        {
            get;
        }
    }
}
