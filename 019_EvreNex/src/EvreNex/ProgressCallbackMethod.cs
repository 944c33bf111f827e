/*
 * Holds one static delegate slot that takes a progress message and a ref cancellation flag.
 */
namespace ElterixAPI
{
    using System.Runtime.CompilerServices;

    public class ProgressCallbackMethod
    {
        public delegate void MethodStruct(string progressMsg, ref bool isCanceled);

        public static MethodStruct CallbackMethod;
    }
}
