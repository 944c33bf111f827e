/*
 * Favorites search criteria that add only their own dispose chain to ProjectSearchCriteria. An
 * explicit dispose goes straight to the base Dispose(true). When disposing is false, it first
 * calls its private ReleaseObject, which disposes through IDisposable, and then calls base
 * Dispose(false) in a finally block.
 */
namespace ElterixAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class FavoritesSearchCriteria: ProjectSearchCriteria
    {
        private void ReleaseObject()
        {
            ((IDisposable)this).Dispose();
        }

       
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {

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
