// Calls AppStreamBridge.SaveDxData ("save") or LoadDxData ("load"), the entries the host calls.
using Solbetia.AppStream;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 1 && args[0] == "save")
            AppStreamBridge.SaveDxData();
        else if (args.Length == 1 && args[0] == "load")
            AppStreamBridge.LoadDxData(out _);
        else
            return 2;
        return 0;
    }
}
