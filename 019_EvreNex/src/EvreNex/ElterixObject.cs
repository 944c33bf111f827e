/*
 * Base wrapper for native objects reached through a smart pointer. The constructor clears
 * m_pSmartPtr and passes the source pointer to SetNXIBase. GetActualObject reads the underlying
 * object back through NXISmartPtr_GetObject. Derived wrappers may override GetActualObject and
 * Remove. Both dispose paths call ReleaseObject. InvokeGC and the cached Type fields are static
 * helpers shared by all wrappers.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public partial class ElterixObject: IDisposable
    {
        protected unsafe NXISmartPtr* m_pSmartPtr;
       

        /// <summary>
        /// m_pSmartPtr starts null before SetNXIBase runs, and GetActualObject returns null for as
        /// long as it stays null.
        /// </summary>
        public unsafe ElterixObject(void* pSorceObj): base()
        {
            m_pSmartPtr = null;
            this.SetNXIBase(pSorceObj);
        }

        private void DestroyObject()
        {
            this.ReleaseObject();
        }

        public virtual unsafe void* GetActualObject()
        {
            NXISmartPtr* s_pSmartPtr = this.m_pSmartPtr;   
            void* result;
            if (s_pSmartPtr == null)
            {
                result = null;
            }
            else
            {
                NXIBase* actualObject = Module1.NXISmartPtr_GetObject(s_pSmartPtr);
                // Keeps this wrapper reachable until the native call has returned, so it cannot be
                // collected and cleaned up in the middle of the call.
                GC.KeepAlive(this);
                result = (void*)actualObject;
            }
            return result;
        }
        
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Remove()
        {
            return false;
        }

        /// <summary>
        /// Forces a full collection so finalizers of wrappers release their native objects. Any
        /// exception is handed to HandleElterixException and reported as false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool InvokeGC()
        {
            bool result;
            try
            {
                long fstMemSize;
                fstMemSize = GC.GetTotalMemory(false);
                GC.Collect();
                long sndMemSize;
                sndMemSize = GC.GetTotalMemory(true);
                result = true;
            }
            catch (Exception exception)
            {
                Module1.HandleElterixException(exception);
                result = false;
            }
            return result;
        }
        
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyObject();
            }
            else
            {
                this.ReleaseObject();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Resolved once when the class is initialized. Type.GetType with these full names yields
        /// the core types, the same objects as typeof(string), typeof(double), typeof(short) and
        /// typeof(int).
        /// </summary>
        public static Type stringType = Type.GetType("System.String");

        public static Type doubleType = Type.GetType("System.Double");

        public static Type int16Type = Type.GetType("System.Int16");

        public static Type int32Type = Type.GetType("System.Int32");
    }
}
