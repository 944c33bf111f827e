/*
 * Declares one abstract write hook that takes the module, class, method, message and level as
 * strings.
 */
namespace Solbetia.Foundation.Logger.Log4Net
{
    internal abstract class CppLoggerBase
    {
        internal abstract void WriteMessageFromCppCode(string moduleName, string className, string methodName, string message, string level);
    }
}
