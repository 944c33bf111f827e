/*
 * Holds a static string-to-int dictionary q, null until something assigns it.
 */
using System.Collections.Generic;

class iph80a
{
    internal static Dictionary<string, int> q;
}
