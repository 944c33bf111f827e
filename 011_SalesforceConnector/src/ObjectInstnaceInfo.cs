/*
 * A plain value pair holding a record's Id and its type name.
 */
namespace SalesforceConnector
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public struct ObjectInstnaceInfo
    {
        public string Id;
        public string TypeName;
    }

}
