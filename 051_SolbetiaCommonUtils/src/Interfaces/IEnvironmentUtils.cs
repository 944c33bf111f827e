/*
 * Contract for resolving the path of a system special folder.
 */
using System;

namespace Solbetia.Common.Utils.Interfaces
{
    public interface IEnvironmentUtils
    {
        string GetFolderPath(Environment.SpecialFolder folder);
    }
}
