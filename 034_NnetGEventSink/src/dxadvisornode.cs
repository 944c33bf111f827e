/*
 * Holds a node's name and selection flag as they were passed in, plus a grids list; all three can
 * be replaced later through public setters.
 */
using System.Runtime.InteropServices;

namespace NnetGEventSink
{

    //@tag advisorNode
    public class DxAdvisorNode : IDxAdvisorNode
    {
        private string m_sName;
        private bool m_bSelected;
        /// <summary>
        /// The constructor leaves this null, so Grids stays null until a caller assigns it.
        /// </summary>
        private IDxAdvisorGrids m_pGrids;

        // @user_begindoc(advisornode)
        //@begindoc(advisornodes)
        public DxAdvisorNode(string Name, [MarshalAs(UnmanagedType.U1)] bool Selected)
        {
            m_sName = Name;
            m_bSelected = Selected;
        }

        public virtual string Name { get => m_sName; set => m_sName = value; }

        public virtual bool Selected
        {
            // The flag is marshalled as one byte, matching the interface declaration.
            [return: MarshalAs(UnmanagedType.U1)]
            get => m_bSelected;
            [param: MarshalAs(UnmanagedType.U1)]
            set => m_bSelected = value;
        }

        /// <summary>
        /// The tab's table fields, as read when the node was made.
        /// </summary>
        public virtual IDxAdvisorGrids Grids { get => m_pGrids; set => m_pGrids = value; }
        //@enddoc
        // @user_enddoc
    }
}
