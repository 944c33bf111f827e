/*
 * Holds one special-find attribute condition as five strings, filled by SpecialFindXMLParser from
 * XML.
 */
namespace MitaVel.Find
{
    public class SpecialFindObject
    {
        public SpecialFindObject() { }
        
        public string LogicOper { get; set; }
        public string DXName { get; set; }
        public string Operator { get; set; }        
        public string Value { get; set; }
        public string Unit { get; set; }
    }
}
