/*
 * A plain list of advisor grids with no members beyond List's own.
 */
using System.Collections.Generic;
using System.Reflection;

namespace NnetGEventSink
{
    [DefaultMember("Item")]
    public class DxAdvisorGrids : List<IDxAdvisorGrid>, IDxAdvisorGrids
    {
        public DxAdvisorGrids()
        {
        }
    }
}
