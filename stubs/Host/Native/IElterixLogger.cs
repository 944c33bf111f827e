// Stands in for the native host's logger interface (IElterixLogger): the host writes its log through
// the object the managed API hands it (CppElterixLogger, see EvreNexBridge.InitLogger).
public abstract class IElterixLogger
{
    public abstract void WriteFatal(string msg);
    public abstract void WriteFatal(string msg, string assemblyName, string className, string methodName);
    public abstract void WriteError(string msg);
    public abstract void WriteError(string msg, string assemblyName, string className, string methodName);
    public abstract void WriteWarning(string msg);
    public abstract void WriteWarning(string msg, string assemblyName, string className, string methodName);
    public abstract void WriteInfo(string msg);
    public abstract void WriteInfo(string msg, string assemblyName, string className, string methodName);
    public abstract void WriteDebug(string msg);
    public abstract void WriteDebug(string msg, string assemblyName, string className, string methodName);
    public abstract void LogMessage(string prefix, string msg);
}
