/*
 * Returns the path of a system special folder through an interface that callers can substitute.
 */
using System;
using Solbetia.Common.Utils.Interfaces;

namespace Solbetia.Common.Utils
{
    public class EnvironmentUtils : IEnvironmentUtils
    {
        public string GetFolderPath(Environment.SpecialFolder folder)
        {
            return Environment.GetFolderPath(folder);
        }
    }
}
