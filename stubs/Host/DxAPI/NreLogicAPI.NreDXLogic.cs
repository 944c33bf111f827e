// Stands in for the host's NreDXLogic (NreLogicAPI), the DX logic of an open project that apply-
// services and CCW runs work through, and the functions DxAPI calls on it: its reference count and
// the holder of its managed context. A pointer to it names a NreLogicAPI.HostDXLogic. Compiled into DxAPI.
using System.Collections.Generic;
using Host;

public unsafe struct NreDXLogic
{
    public static void addRefNative(NreDXLogic* logic)
    {
        NreLogicAPI.HostDXLogic l = NativeHeap.Get<NreLogicAPI.HostDXLogic>(logic);
        if (l != null) l.References++;
    }

    /// <summary>Keeps the holder of the logic's managed context.</summary>
    public static void registerHolderNative(NreDXLogic* logic, CObject* holder)
    {
        NreLogicAPI.HostDXLogic l = NativeHeap.Get<NreLogicAPI.HostDXLogic>(logic);
        if (l != null) l.Holder = holder;
    }

    /// <summary>The holder registered for the logic, or null.</summary>
    public static CObject* getHolderNative(NreDXLogic* logic)
    {
        NreLogicAPI.HostDXLogic l = NativeHeap.Get<NreLogicAPI.HostDXLogic>(logic);
        return l == null ? null : l.Holder;
    }
}

namespace NreLogicAPI
{
    /// <summary>The DX logic of a project: its references and the holder of its managed context.</summary>
    internal unsafe class HostDXLogic
    {
        private static readonly Dictionary<HostProject, HostDXLogic> logics = new Dictionary<HostProject, HostDXLogic>();

        public HostProject Project;
        public int References;
        public CObject* Holder;

        public static HostDXLogic Of(HostProject project)
        {
            if (project == null) return null;
            HostDXLogic l;
            if (!logics.TryGetValue(project, out l)) logics[project] = l = new HostDXLogic { Project = project };
            return l;
        }
    }
}

internal static unsafe partial class Module1
{
    /// <summary>The DX logic of the open project, or null when none is open.</summary>
    internal static NreDXLogic* NreDXLogic_GetActive()
    {
        return (NreDXLogic*)DxClasses.Of(NreLogicAPI.HostDXLogic.Of(NativeHost.Project));
    }
}
