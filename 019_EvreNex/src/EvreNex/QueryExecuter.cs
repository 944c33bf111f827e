namespace EvreNex
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has no members.
    /// </summary>
    public class QueryExecuter
    {
    }
}
