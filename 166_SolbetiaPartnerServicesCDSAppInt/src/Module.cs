/*
 * Models a nestable module. Modules holds further IModule objects and so forms a tree whose depth
 * is not limited here. ProductID keeps several strings, and Contruct holds one IContract.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.AppInterface
{
    class Module : DTO.IModule
    {
    public string                 SnmpName                  { get; set; }
    public string                 ProductFamilyName         { get; set; }
    public string                 SerialNumber              { get; set; }
    public string                 SerialNoConfidenceLevel   { get; set; }
    public DTO.IContract          Contruct                  { get; set; }
    public IEnumerable<string>    ProductID                 { get; set; }
    public IEnumerable<DTO.IModule> Modules                  { get; set; }

    }
}
