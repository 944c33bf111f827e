/*
 * Provides a shared RuleEngine that is created lazily by Instance. The public constructor still
 * allows separate instances, and Dispose does no work.
 */
namespace GuiAPI
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    public class RuleEngine: IDisposable
    {
        private static RuleEngine s_RuleEngine = null;

        public RuleEngine(): base()
        {
        }

        /// <summary>
        /// The first call creates and stores the instance, and later calls return that same object.
        /// Disposing it does not clear the stored reference.
        /// </summary>
        public static RuleEngine Instance()
        {
            RuleEngine result;
            if (s_RuleEngine != null)
            {
                result = s_RuleEngine;
            }
            else
            {
                s_RuleEngine = new RuleEngine();
                result = s_RuleEngine;
            }
            return result;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
