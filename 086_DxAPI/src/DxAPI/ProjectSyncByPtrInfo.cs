using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace DxAPI
{
    /// <summary>
    /// A class to return SyncBySafePtr Data to the user
    /// </summary>
    public partial class ProjectSyncByPtrInfo : IDisposable
    {
        
        /// <summary>
        /// Whether the sync needs to override deletion checks and force the deletion.  
        /// Useful for debugging or emergency cases.
        /// </summary>
        public bool ForceDeleteProjectItems;

        internal Dictionary<string, int> m_UIDToNObjID;

        internal unsafe dx* m_pNIdToUIDCPP;

        internal Dictionary<string, int> m_ServerIDToNObjID;

        /// <summary>
        /// This is a dictionary associating device UIDs to
        /// the NObjIds.
        /// </summary>
        public Dictionary<string, int> UIDToNObjID
        {
            get { return m_UIDToNObjID; }
        }

        /// <summary>
        /// This is a dictionary associating device server IDs
        /// to the NObjIds.
        /// </summary>
        public Dictionary<string, int> ServerIDToNObjID
        {
            get { return m_ServerIDToNObjID; }
        }



        /// <summary>
        /// The constructor.  Needs nothing and initializes
        /// everything to proper defaults.
        /// </summary>
        internal unsafe ProjectSyncByPtrInfo()
        {
            // The native map pointer starts null, and the server ID map stays null until something
            // assigns it.
            m_pNIdToUIDCPP = null;
            m_ServerIDToNObjID = null;
            ForceDeleteProjectItems = false;
        }

        private void OnDispose()
        {
            this.OnFinalize();
        }

        /// <summary>
        /// Both the disposing and finalizing paths run the same OnFinalize cleanup.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.OnFinalize();
            }
            else
            {
                this.OnFinalize();
            }
        }
        // Summary:
        //     Releases all resources used by this ProjectSyncByPtrInfo object.
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
