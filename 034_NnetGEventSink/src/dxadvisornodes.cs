/*
 * A list of advisor nodes that also tracks one selected node, starting at null.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NnetGEventSink
{
    [DefaultMember("Item")]
    public class DxAdvisorNodes : List<IDxAdvisorNode>, IDxAdvisorNodes
    {
        private IDxAdvisorNode m_pSelected;

        public DxAdvisorNodes()
        {
            m_pSelected = null;
        }

        /// <summary>
        /// Assigning this directly skips the checks that Select makes.
        /// </summary>
        public virtual IDxAdvisorNode Selected { get => m_pSelected; set => m_pSelected = value; }

        /// <summary>
        /// Selects the node's tab in the host's advisor; only then does Selected change to it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Select(IDxAdvisorNode newVal)
        {
            // Because of short-circuiting, the helper is not called for null or for a node outside
            // this list; Contains uses Equals, which DxAdvisorNode does not override, so those
            // nodes match by reference.
            if (newVal == null || !Contains(newVal) || !new QaAutomationHelper().SelectAdvisorTab(newVal.Name))
            {
                return false;
            }
            m_pSelected = newVal;
            return true;
        }
    }
}
