// Stands in for the host's destructor of NXIClrMethodInfo (a 16-byte record of a managed method the
// host calls); its memory stays with the host heap. Compiled into DxAPI.
internal static unsafe partial class Module1
{
    internal static void Destruct(NXIClrMethodInfo* info)
    {
        for (int i = 0; i < 16; i++) ((byte*)info)[i] = 0;
    }
}
