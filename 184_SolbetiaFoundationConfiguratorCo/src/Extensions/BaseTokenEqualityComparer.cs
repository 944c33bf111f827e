/*
 * Lets hash-based collections compare BaseToken values by their key/value contents, ignoring
 * order, through EqualsTo and GetHashCodeFrom.
 */
using System.Collections.Generic;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions
{
    public class BaseTokenEqualityComparer : IEqualityComparer<BaseToken>
    {
        public bool Equals(BaseToken x, BaseToken y)
        {
            return x.EqualsTo(y);
        }

        public int GetHashCode(BaseToken obj)
        {
            return obj.GetHashCodeFrom();
        }
    }
}
