/*
 * An internal implementation of IModule that holds a module's identifiers and contract as
 * auto-properties. Modules is an IEnumerable<IModule>, so modules can nest into whatever tree the
 * caller assigns.
 */
using System.Collections;
using System.Collections.Generic;
using Solbetia.PartnerServices.CDS.Entities;
using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    class Module : IModule
    {
        #region IModule Members

        public string SnmpName
        {
            get;
            set;
        }

        public string ProductFamilyName
        {
            get;
            set;
        }

        public string SerialNumber
        {
            get;
            set;
        }

        public string SerialNoConfidenceLevel
        {
            get;
            set;
        }

        /// <summary>
        /// The name Contruct must match IModule exactly, because the interface is implemented
        /// implicitly.
        /// </summary>
        public IContract Contruct
        {
            get;
            set;
        }

        public IEnumerable<string> ProductID
        {
            get;
            set;
        }

        public IEnumerable<IModule> Modules
        {
            get;
            set;
        }

        #endregion
    }
}
