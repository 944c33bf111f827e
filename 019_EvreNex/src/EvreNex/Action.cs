/*
 * Wraps a native action pointer as a managed object and supplies a creator that builds such
 * wrappers from raw pointers, so code holding only an IObjectCreator can produce Action instances.
 * Disposal calls ReleaseObject first. The base Dispose sits in a finally block, so it runs even if
 * the release throws.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class IActionCreator: IObjectCreator
    {

        public override unsafe object Create(void* pSorceObj)
        {
            return new Action(pSorceObj);
        }
    }

    public partial class Action: ElterixObject
    {
        /// <summary>
        /// Returned as-is by both GetActualObject and GetElterixAction, in place of the base class
        /// smart-pointer lookup.
        /// </summary>
        protected unsafe ElterixAction* m_pAction;

        public virtual IObjectCreator GetObjectCreator()
        {
            return new IActionCreator();
        }

        public override unsafe void* GetActualObject()
        {
            return m_pAction;
        }

        protected unsafe ElterixAction* GetElterixAction()
        {
            return m_pAction;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.ReleaseObject();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.ReleaseObject();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
