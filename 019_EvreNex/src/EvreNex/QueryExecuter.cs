namespace ElterixAPI
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has no members.
    /// </summary>
    public class QueryExecuter
    {
    }
}
