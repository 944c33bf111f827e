// Stands in for the native engine's application flags behind NreAPI's ApplicationUtils that the CCW
// mediator (020) calls: the "avoid parse/attach errors" switch held while a CCW sync attaches devices,
// and the host setting that asks CORE for an initial bundle (off in the host stand-in's settings).
internal static class NativeApplicationFlags
{
    internal static bool AvoidParseAttachErrors;

    internal static bool GenerateInitialCCWBundle;
}
